using System;
using System.Linq;
using Android.App;
using Android.Host;
using Android.Widget;
using IxveTor.Activities;
using Xunit;

namespace IxveTor.Tests
{
	/// <summary>The chapter list of a book downloaded from the service stand-in.</summary>
	public sealed class ChapterListTests : IDisposable
	{
		readonly Phone phone = new Phone();

		/// <summary>
		/// xUnit builds a new instance for every test, so each test gets its own Phone and a
		/// running portal, and nothing carries over.
		/// </summary>
		public ChapterListTests()
		{
			phone.StartPortal();
		}

		public void Dispose() { phone.Dispose(); }

		/// <summary>Looks up the account, downloads its first book and opens it from the home screen.</summary>
		internal static void OpenFirstBook(Phone phone, string user, string password)
		{
			phone.LookUpAndDownload(user, password, 0);
			phone.OpenBook();
		}

		/// <summary>
		/// Flattens each row into its visible texts and picture file names, joined by " | ". Images
		/// without a bitmap and other views drop out, so an icon, number and title read as "1.png |
		/// 1 | Capítulo 1: La vida".
		/// </summary>
		internal static string[] Rows(Phone phone, string list)
		{
			return phone.View<ListView>(list).Rows()
				.Select(r => string.Join(" | ", DeviceHost.Visible(r).Select(v => v is TextView t ? t.Text : v is ImageView i && i.ImageBitmap != null ? System.IO.Path.GetFileName(i.ImageBitmap.Path) : null).Where(s => s != null)))
				.ToArray();
		}

		[Fact]
		public void TheIndexListsTheChaptersAndTheirTopicsFromTheChapterFiles()
		{
			OpenFirstBook(phone, "ana", "secreto");

			Assert.Equal(new[] { "1.png | 1 | Capítulo 1: La vida", "2.png | 2 | Capítulo 2: Las plantas" }, Rows(phone, "listView"));
			// Item 1 is the second chapter, so the topic list shows that chapter's topics.
			phone.View<ListView>("listView").PerformItemClick(1);
			Assert.Equal(new[] { "Las plantas | Pagina Digital 9 | Pagina Impresa 18", "La fotosíntesis | Pagina Digital 10 | Pagina Impresa 19" }, Rows(phone, "TopicListView"));
		}

		/// <summary>
		/// A Cuaderno type or the Para Crecer series decides before the course does. With neither,
		/// the course picks the reader, and Arte starts none.
		/// </summary>
		[Theory]
		[InlineData("Cuaderno", "Para Crecer", "Ciencias", typeof(CuadernosActivity))]
		[InlineData("Libro", "Para Crecer", "Espanol", typeof(ReadParaCrecer))]
		[InlineData("Libro", "", "Ciencias", typeof(ReadScienceBook))]
		[InlineData("Libro", "", "Matemáticas", typeof(ReadMathActivity))]
		[InlineData("Libro", "", "Historia", typeof(SocialesBook))]
		[InlineData("Libro", "", "Español", typeof(EspInter))]
		[InlineData("Libro", "", "English", typeof(Ingles))]
		[InlineData("Libro", "", "Arte", typeof(ChapterListActivity))]
		public void ATopicStartsTheReaderThatItsBooksTypeSeriesOrCourseNames(string type, string series, string course, Type reader)
		{
			OpenFirstBook(phone, "ana", "secreto");
			// The metadata is changed after the book is open but before a topic is tapped, so the
			// reader must be chosen at tap time.
			var book = Activity1.ActiveProfile.lstMyBookMetadata[0];
			book.Type = type;
			book.Series = series;
			book.Course = course;

			phone.View<ListView>("listView").PerformItemClick(1);
			phone.View<ListView>("TopicListView").PerformItemClick(1);
			// The reader's own screen is not under test here: only which one starts, with what.
			try { DeviceHost.RunPending(); } catch (AppCrashException) { }

			Activity started = DeviceHost.Activities.Last();
			Assert.IsType(reader, started);
			// Only the type is checked when no reader starts: the chapter list is still the last
			// activity.
			if (reader == typeof(ChapterListActivity))
				return;
			// Every reader gets the same extras. Chapter item 1 is sent as ChapterNumber "2",
			// topic item 1 as SelectedPage "1", and the profile's first book as BookPosition "0".
			Assert.Equal(phone.ValreTra + "/Books/XML/Ciencias/G5/Esp/Texto/Libro/", started.Intent.GetStringExtra("BookLocation"));
			Assert.Equal("1", started.Intent.GetStringExtra("SelectedPage"));
			Assert.Equal("2", started.Intent.GetStringExtra("ChapterNumber"));
			Assert.Equal("0", started.Intent.GetStringExtra("BookPosition"));
			Assert.Equal(series, started.Intent.GetStringExtra("BookSeries"));
			Assert.Equal(course, started.Intent.GetStringExtra("BookCourse"));
		}

		[Fact]
		public void TheGlossaryGroupsTheBooksWordsByTheirFirstLetter()
		{
			OpenFirstBook(phone, "ana", "secreto");

			phone.Tap("btnGlossary");
			// Only letters that start a word are listed, in order, so item 0 is C.
			Assert.Equal(new[] { "C", "E", "F", "S" }, Rows(phone, "txtAlphabeticalIndex"));
			phone.View<ListView>("txtAlphabeticalIndex").PerformItemClick(0);

			// A word with a picture shows the file name first. A word without one shows just the
			// word and its meaning.
			Assert.Equal(new[] { "celula.png | célula | Unidad básica de los seres vivos.", "clorofila | Pigmento verde de las plantas." }, Rows(phone, "GlosaryListView"));
		}

		[Fact]
		public void TheMathGlossaryShowsAWordsPicture()
		{
			// Book index 2 of the account is downloaded here instead of the first.
			phone.LookUpAndDownload("ana", "secreto", 2);
			phone.OpenBook();

			phone.Tap("btnGlossary");
			phone.View<ListView>("txtAlphabeticalIndex").PerformItemClick(3);

			// The empty text at the end stays in the row because Rows drops only nulls, not empty
			// strings.
			Assert.Equal(new[] { "triangulo.png | triángulo | " }, Rows(phone, "GlosaryListView"));
		}

		[Fact]
		public void AStudentGetsTheStudentLetter()
		{
			OpenFirstBook(phone, "ana", "secreto");

			phone.Tap("btnTeacherMaterial");

			Assert.Equal("Querido estudiante: este libro te invita a observar y preguntar.", phone.View<TextView>("txtpageContent").Text);
		}

		[Fact]
		public void ATeacherGetsTheGuideFilesAndTheirPages()
		{
			OpenFirstBook(phone, "maestra", "docente");

			phone.Tap("btnTeacherMaterial");
			// The teacher's account gets guide folders instead of the student letter. Item 1 of
			// the opened folder is Evaluación.
			Assert.Equal(new[] { "Planificacion", "Course=Ciencias" }, Rows(phone, "lstViewInternalFiles"));
			phone.View<ListView>("lstViewInternalFiles").PerformItemClick(0);
			Assert.Equal(new[] { "Planificación", "Evaluación" }, Rows(phone, "lstDirectoryFiles"));
			phone.View<ListView>("lstDirectoryFiles").PerformItemClick(1);

			Assert.Equal("Observe si el estudiante distingue seres vivos de objetos.", phone.View<TextView>("txtpageContentTG").Text);
		}
	}
}
