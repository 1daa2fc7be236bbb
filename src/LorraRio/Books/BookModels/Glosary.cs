namespace LorraRio.Books.BookModels
{
	/// <summary>
	/// One glossary entry as read from a chapter XML file. Every field is kept as the raw element
	/// text, and page numbers are strings, not parsed numbers.
	/// </summary>
	public class Glosary
	{
		public string GlosaryWord
		{
			get;
			set;
		}

		public string Definition
		{
			get;
			set;
		}

		public string TextBookPageNumber
		{
			get;
			set;
		}

		public string DigitalBookPageNumber
		{
			get;
			set;
		}

		public string Id
		{
			get;
			set;
		}

		public string Course
		{
			get;
			set;
		}

		/// <summary>
		/// Path of the entry's picture (Math glossary); null when the constructor takes none.
		/// </summary>
		public string MathImgUri
		{
			get;
			set;
		}

		/// <summary>
		/// Screen density the picture is scaled by; 0 when the constructor takes none.
		/// </summary>
		public float Density
		{
			get;
			set;
		}

		public Glosary()
		{
		}

		/// <summary>
		/// Takes the values in the same order as the glossary loader reads them from the XML: word,
		/// definition, textbook page, digital page.
		/// </summary>
		public Glosary(string glosaryWord, string definition, string textBookPageNumber, string digitalBookPageNumber)
		{
			GlosaryWord = glosaryWord;
			Definition = definition;
			TextBookPageNumber = textBookPageNumber;
			DigitalBookPageNumber = digitalBookPageNumber;
		}

		/// <summary>
		/// The same values with the entry's id first.
		/// </summary>
		public Glosary(string id, string glosaryWord, string definition, string textBookPageNumber, string digitalBookPageNumber)
			: this(glosaryWord, definition, textBookPageNumber, digitalBookPageNumber)
		{
			Id = id;
		}

		/// <summary>
		/// Adds the book's course and the screen density; MathImgUri stays null.
		/// </summary>
		public Glosary(string id, string glosaryWord, string definition, string textBookPageNumber, string digitalBookPageNumber, string course, float density)
			: this(id, glosaryWord, definition, textBookPageNumber, digitalBookPageNumber)
		{
			Course = course;
			Density = density;
		}

		/// <summary>
		/// Adds the course, the path of the entry's picture and the screen density.
		/// </summary>
		public Glosary(string id, string glosaryWord, string definition, string textBookPageNumber, string digitalBookPageNumber, string course, string mathImgUri, float density)
			: this(id, glosaryWord, definition, textBookPageNumber, digitalBookPageNumber, course, density)
		{
			MathImgUri = mathImgUri;
		}
	}
}
