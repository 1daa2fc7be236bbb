using System;
using System.Linq;
using Android.Host;
using Android.Views;
using Android.Widget;
using IxveTor.Activities;
using LorraRio.Models;
using Xunit;

namespace IxveTor.Tests
{
	/// <summary>The Science reader on the sample textbook downloaded from the service stand-in.</summary>
	public sealed class ScienceBookTests : IDisposable
	{
		readonly Phone phone = new Phone();

		public ScienceBookTests()
		{
			phone.StartPortal();
			ChapterListTests.OpenFirstBook(phone, "ana", "secreto");
		}

		public void Dispose() { phone.Dispose(); }

		/// <summary>Opens the fly-out and taps one of its buttons.</summary>
		void Menu(string button)
		{
			DeviceHost.Home();
			phone.Tap(button);
		}

		string Text(string id) { return phone.View<TextView>(id).Text; }

		[Fact]
		public void PagingShowsEachPageInItsStyleAndRollsIntoTheNextChapterAndBack()
		{
			// The layout expected after each Next. The first is checked by its title before the
			// loop, which is why Skip(1) is used, and the last regularlayout is the next chapter's
			// first page.
			string[] pages = { "AperturaPage", "regularlayout", "LabsPage", "ScientificPage", "TrabajoEnEquipo", "Convergente", "PonderPage", "ActividadesFinalesPage", "regularlayout" };
			phone.OpenTopic<ReadScienceBook>(0, 0);
			Assert.Equal("La vida", Text("AperturaPageTitleEditTxt"));

			foreach (string page in pages.Skip(1))
			{
				phone.Tap("btnNextPage");
				Assert.NotNull(phone.View<RelativeLayout>(page));
				if (page == "ScientificPage")
					Assert.Equal(new[] { "3", "Resultados", "Anota lo que ves.", "4", "Conclusión", "Todas tienen células." }, phone.Texts(page).Skip(10).ToArray());
			}
			Assert.Equal("Las plantas", Text("regularpageChapterTitle"));
			// One step back returns across the chapter boundary to the first chapter's last page.
			phone.Tap("btnBackPage");
			Assert.Equal("Actividades finales", Text("ActivityPage_Right_Language"));
		}

		[Fact]
		public void ANoteIsRefusedEmptyThenAddedEditedAndDeletedInTheProfile()
		{
			phone.OpenTopic<ReadScienceBook>(0, 1);
			Menu("makeANoteBtn");
			Assert.Equal("no hay Anotaciones", phone.Dialog.Title);
			phone.Press("Agregar anotacion");
			// A new note's title is prefilled with page 2 and chapter 1 followed by a date, which
			// is why only its start is compared.
			Assert.StartsWith("  Pagina: 2 Capitulo: 1  Fecha: ", phone.View<EditText>("notetitleeditText").Text);
			phone.Press("Grabar");
			// Saving with an empty body is refused.
			Assert.Equal("NO se pueden dejar campor en blancos", phone.Dialog.Message);
			phone.Press("OK");
			phone.Type("noteEditText", "Las células forman tejidos");
			phone.Press("Grabar");
			phone.Press("OK");
			Annotation note = Assert.Single(Assert.Single(phone.SavedProfiles()).lstMyAnnotations);
			// Topic 1 is saved as chapter 1, page 2 of "Ciencias 5".
			Assert.Equal(("Las células forman tejidos", "Ciencias 5", 1, 2), (note.Content, note.BookTitle, note.BookChapter, note.BookPage));

			Menu("makeANoteBtn");
			phone.View<ListView>("mainnotelistview").PerformItemClick(0);
			phone.Press("Editar");
			phone.Type("noteEditText", "Las células forman tejidos y órganos");
			phone.Press("Grabar");
			Assert.Equal("anotacion editada", phone.Dialog.Message);
			phone.Press("OK");
			Assert.Equal("Las células forman tejidos y órganos", Assert.Single(phone.SavedProfiles()[0].lstMyAnnotations).Content);

			phone.View<ListView>("mainnotelistview").PerformItemClick(0);
			phone.Press("Borrar");
			// After the deletion is confirmed the profile holds no note, and the dialog falls back
			// to its empty-list title.
			phone.Press("Si");
			Assert.Empty(phone.SavedProfiles()[0].lstMyAnnotations);
			Assert.Equal("no hay Anotaciones", phone.Dialog.Title);
		}

		[Fact]
		public void ABookmarkTogglesOnAndOffAndItsListRowReopensItsPage()
		{
			phone.OpenTopic<ReadScienceBook>(0, 2);
			phone.Tap("imageBookMarkadd");
			Assert.Equal("Bookmark agregado", DeviceHost.Toasts.Last());
			Bookmarks mark = Assert.Single(phone.SavedProfiles()[0].lstMyBookmarks);
			// Topic 2 is bookmarked as page 3 of chapter 1.
			Assert.Equal(("Ciencias 5", 3, 1), (mark.Book, mark.PageNumber, mark.ChapterNumber));
			phone.Tap("imageBookMarked");
			Assert.Equal("Bookmark Borrado", DeviceHost.Toasts.Last());
			Assert.Empty(phone.SavedProfiles()[0].lstMyBookmarks);

			phone.Tap("imageBookMarkadd");
			phone.Tap("btnNextPage");
			Menu("createBkBtn");
			// The bookmark was left set on topic 2 before paging on, so its row must reopen that
			// page with the marked icon showing.
			phone.Item("mainbookmarklistview", 0);
			Assert.Equal("Observa células", Text("LabLetter"));
			Assert.NotNull(phone.View<ImageView>("imageBookMarked"));
		}

		[Fact]
		public void TheFontSizeCyclesAndTheReaderReopensOnItsPage()
		{
			phone.OpenTopic<ReadScienceBook>(0, 1);
			// Starting from the 17 that Phone's constructor sets, each tap moves the size 17 → 19
			// → 21 → 17. Every change reopens the reader as a new activity on the same page.
			foreach (int size in new[] { 19, 21, 17 })
			{
				var reader = phone.Current;
				Menu("TextSzBtn");
				Assert.NotSame(reader, phone.Current);
				Assert.Equal(size, phone.View<TextView>("bookTextView").TextSize);
				Assert.Equal("Los seres vivos", Text("regularpageChapterTitle"));
			}
		}

		[Fact]
		public void TheFullScreenGalleryStepsOnFromTheImageTapped()
		{
			phone.OpenTopic<ReadScienceBook>(0, 1);
			phone.Tap("imgrighttop");
			// Lets the gallery start before it is checked.
			DeviceHost.RunPending();
			Assert.IsType<GalleryActivity>(phone.Current);
			Assert.Equal("Células de cebolla", Text("CalceEspInter"));

			// The gallery steps on from the image that was tapped to the next picture.
			phone.Tap("btnNextGallery");

			Assert.Equal("Un paramecio", Text("CalceEspInter"));
		}
	}
}
