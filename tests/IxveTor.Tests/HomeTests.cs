/*
 * Builds a profile in memory with two books, an agenda entry, an assignment and a note. It puts
 * files on disk for the second book only, then enters the profile and checks the home screen.
 * Downloaded is both the location stored on the second book and the folder created under the app
 * folder, so the book-count and missing-folder tests depend on the two matching. Rows turns each
 * list row into its visible texts joined by " | ", the form the expected strings use.
 */
using System;
using System.IO;
using System.Linq;
using Android.Host;
using Android.Widget;
using IxveTor.Activities;
using LorraRio.Models;
using Xunit;

namespace IxveTor.Tests
{
	/// <summary>The home screen of a saved profile with one downloaded book and one that is not.</summary>
	public sealed class HomeTests : IDisposable
	{
		const string Downloaded = "Books/XML/Ciencias/G5/Esp/Texto/Libro/";
		readonly Phone phone = new Phone();

		public HomeTests()
		{
			var profile = new Profile { Id = 7, UserName = "ana", FullName = "Ana", LastName = "Ruiz", Avatar = "3", Grade = 5, ParentType = 1, SchoolCity = 1, Gender = "F" };
			profile.lstMyBookMetadata.Add(Phone.Book(1, "Matemáticas 5", "Ciencias", "Books/XML/Matematicas/G5/Esp/Texto/Libro/", "Los seres vivos", "La célula"));
			profile.lstMyBookMetadata.Add(Phone.Book(2, "Ciencias 5", "Ciencias", Downloaded, "Los seres vivos", "La célula"));
			profile.lstMyAgenda.Add(new Agenda(0, "Examen", "Capítulo 1", "Ciencias", "3/10/2026 8:00:00 AM", "3/10/2026 9:00:00 AM", "Salón 4", false));
			profile.lstMyAssignments.Add(new Assignment(0, "Ensayo", "Ensayo", "Mi familia", "Espanol", "3/12/2026 8:00:00 AM", "Media"));
			profile.lstMyAnnotations.Add(new Annotation(0, "Las células forman tejidos", "Repaso", "Ciencias 5", "978-1", 1, 2, "", "La célula"));
			// The book folder gets a chapter file copied in. A matching assets folder is made by
			// swapping "/XML/" for "/Assets/": "Books/XML/Ciencias/G5/Esp/Texto/Libro/" becomes
			// "Books/Assets/Ciencias/G5/Esp/Texto/Libro/" plus "1".
			string book = Path.Combine(phone.ValreTra, Downloaded);
			Directory.CreateDirectory(book);
			File.Copy(Path.Combine(AppContext.BaseDirectory, "Data", "01.xml"), Path.Combine(book, "01.xml"));
			Directory.CreateDirectory(Path.Combine(phone.ValreTra, Downloaded.Replace("/XML/", "/Assets/"), "1"));
			phone.Enter(profile);
		}

		public void Dispose() { phone.Dispose(); }

		static string[] Rows(ListView list)
		{
			return list.Rows().Select(r => string.Join(" | ", DeviceHost.Visible(r).OfType<TextView>().Select(t => t.Text))).ToArray();
		}

		[Fact]
		public void TheDashboardListsTheProfilesItemsAndOnlyItsDownloadedBooks()
		{
			Assert.IsType<MyCustomListViewActivity>(phone.Current);
			Assert.Equal(Resource.Drawable.head3, phone.View<ImageView>("EditarPerfil").ImageResource);
			// Only the second book has its folder on disk, so the book list shows one row.
			Assert.Equal(new[] { "Ciencias 5 | Ciencias" }, Rows(phone.View<ListView>("ListaLibros")));
			Assert.Equal(new[] { "Examen | 3/10/2026 8:00:00 AM" }, Rows(phone.View<ListView>("listView2")));
			Assert.Equal(new[] { "Ensayo | 3/12/2026 8:00:00 AM" }, Rows(phone.View<ListView>("listView3")));
			Assert.Equal(new[] { "Repaso | Ciencias 5 | Las células forman tejidos" }, Rows(phone.View<ListView>("listView4")));
		}

		[Fact]
		public void OpeningABookPassesItsPlaceInTheWholeList()
		{
			phone.Item("ListaLibros", 0);

			var chapters = Assert.IsType<ChapterListActivity>(phone.Current);
			// The tapped row is row 0 of the shown list, but the book sits at index 1 of the
			// profile's full book list, and that index is what the extra carries.
			Assert.Equal("1", chapters.Intent.GetStringExtra("selectedBook"));
		}

		[Fact]
		public void ABookWhoseFolderIsGoneIsNotOpened()
		{
			// The folder is removed after the profile has been entered, so the row is still listed
			// but opening it must fail.
			Directory.Delete(Path.Combine(phone.ValreTra, Downloaded), true);

			phone.View<ListView>("ListaLibros").PerformItemClick(0);

			Assert.Equal("Libro no descargado", phone.Dialog.Message);
			Assert.IsType<MyCustomListViewActivity>(phone.Current);
		}

		[Fact]
		public void TheShortcutsOpenTheirScreensWithTheRowsExtras()
		{
			phone.Item("listView2", 0);
			var agenda = Assert.IsType<AgendaViewActivity>(phone.Current);
			Assert.Equal("Examen", agenda.Intent.GetStringExtra("TituloEvento"));
			Assert.Equal("Salón 4", agenda.Intent.GetStringExtra("place"));

			DeviceHost.Back();
			phone.Item("listView4", 0);
			var notes = Assert.IsType<NotePageActivity>(phone.Current);
			Assert.Equal("Repaso", notes.Intent.GetStringExtra("tituloNota"));

			DeviceHost.Back();
			phone.Tap("bttnTasks");
			Assert.IsType<TareaActivity>(phone.Current);
			DeviceHost.Back();
			phone.Tap("imgReview");
			Assert.IsType<BookDownloadManager>(phone.Current);
			DeviceHost.Back();
			Assert.IsType<MyCustomListViewActivity>(phone.Current);
		}

		[Fact]
		public void EditingTheProfileSavesTheNewAvatar()
		{
			phone.Tap("EditarPerfil");
			Assert.Equal("Ruiz", phone.View<EditText>("editTxtApellido").Text);
			phone.Tap("imgAvatarPerfil");
			// The test expects grid position 4 to save avatar "5" and show drawable head5.
			phone.View<GridView>("gridView").PerformItemClick(4);
			phone.Type("editTxtEdad", "11");
			phone.Tap("btnGuardar");

			Assert.IsType<MyCustomListViewActivity>(phone.Current);
			Assert.Equal(Resource.Drawable.head5, phone.View<ImageView>("EditarPerfil").ImageResource);
			Profile saved = Assert.Single(phone.SavedProfiles());
			Assert.Equal("5", saved.Avatar);
			Assert.Equal(11, saved.Age);
			// Grade keeps its earlier value of 5 although only the age was typed.
			Assert.Equal(5, saved.Grade);
			// Back from the home screen returns to the launcher.
			DeviceHost.Back();
			Assert.IsType<Activity1>(phone.Current);
		}

		[Fact]
		public void MyBooksOpensTheProfileLastEntered()
		{
			// Back leaves for the launcher, whose button2 reopens the home screen with the profile
			// that was entered last.
			DeviceHost.Back();
			phone.Tap("button2");

			Assert.IsType<MyCustomListViewActivity>(phone.Current);
			Assert.Same(Activity1.lstProfiles.Single(), Activity1.ActiveProfile);
		}

		[Fact]
		public void MyBooksDoesNothingBeforeAProfileIsEntered()
		{
			DeviceHost.Back();
			// Deleting the only profile leaves none active, so button2 must keep the launcher
			// current.
			phone.Tap("btnDeletePfl");
			phone.Press("Si");

			phone.Tap("button2");

			Assert.IsType<Activity1>(phone.Current);
		}
	}
}
