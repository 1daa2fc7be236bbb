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
	}
}
