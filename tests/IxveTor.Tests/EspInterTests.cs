/*
 * These tests drive the Spanish reader, EspInter, on the sample book espanol5 and its teacher
 * edition without any service. Open copies the book's files into place, saves a profile that lists
 * the book, enters the profile and opens a topic from the chapter list. The tests then tap views
 * by id and compare the shown texts. Buttons reads the labels of the five section buttons.
 */
using System.Linq;
using Android.Content;
using Android.Host;
using Android.Views;
using Android.Widget;
using IxveTor.Activities;
using LorraRio.Models;
using Xunit;

namespace IxveTor.Tests
{
	/// <summary>The Spanish reader on the service stand-in's sample book espanol5 (and its teacher's
	/// edition), put on a saved profile and opened from the home screen's book list and the chapter list.</summary>
	public sealed class EspInterTests : System.IDisposable
	{
		/// <summary>
		/// The student and teacher books sit under different trees below .ValreTra, and each test
		/// places one of them with Open.
		/// </summary>
		const string Student = "Books/XML/Espanol/G5/Esp/Texto/Libro/";
		const string Teacher = "Books/XML/Recursos para el docente/Espanol/G5/Esp/Libro/";
		readonly Phone phone = new Phone();

		public void Dispose() { phone.Dispose(); }

		/// <summary>Puts the sample book's files at its location, saves a profile holding it, enters the
		/// profile and opens the topic from the chapter list.</summary>
		void Open(string folder, string location, int chapter, int topic)
		{
			// PutBook lays out the XML and the per-chapter assets as a download would. The chapter
			// list comes from the sample's BookMetadata.xml, so the chapter and topic indices used
			// in the tests follow that file's order.
			phone.PutBook(folder, location);
			var profile = new Profile { Id = 7, UserName = "ana", FullName = "Ana", Avatar = "3", Grade = 5, ParentType = 1, SchoolCity = 1, Gender = "F" };
			profile.lstMyBookMetadata.Add(new BookMetadata("978-5", "Español 5", "", "Español", "ms-appdata:///local/" + location, "", Phone.SampleChapters(folder), 5, "Libro"));
			phone.Enter(profile);
			// The profile holds a single book, so the home list's first row is this one.
			phone.OpenBook();
			phone.OpenTopic<EspInter>(chapter, topic);
		}

		string[] Buttons()
		{
			// View yields null for an absent id and ?. turns that into a null label, so the result
			// always has five entries, e.g. { "Escucho", "Hablo", null, null, null }.
			return new[] { "btn1", "btn2", "btn3", "btn4", "btn5" }.Select(b => phone.View<Button>(b)?.Text).ToArray();
		}

		[Fact]
		public void PagingShowsOnlyTheNewPagesStyleAndGoesOnAcrossChapters()
		{
			Open("espanol5", Student, 0, 0);
			Assert.Equal("Cuentos de la isla", phone.View<TextView>("txtPageTitle").Text);
			// The student edition must not offer the teacher's guide button.
			Assert.Null(phone.View<View>("BtnMaestroEsp"));

			phone.Tap("btnNext");
			Assert.Contains("Next 2", DeviceHost.Toasts);
			Assert.Equal("A. La leyenda del coquí", phone.View<TextView>("textview2").Text);
			Assert.Null(phone.View<View>("rl1"));
			phone.Tap("btnBack");
			Assert.Equal("Cuentos de la isla", phone.View<TextView>("txtPageTitle").Text);
			Assert.Null(phone.View<View>("leotextla"));

			DeviceHost.Back();
			// Row 10 is the first chapter's "J. Repaso". The Next that follows leaves that
			// chapter, and a second Next still shows the "Antes de empezar" title.
			phone.Item("TopicListView", 10);
			Assert.Equal("J. Repaso", phone.View<TextView>("txtTituloLetter").Text);
			phone.Tap("btnNext");
			Assert.Equal("Antes de empezar", phone.View<TextView>("txt_EquipBoxTitle").Text);
			Assert.Null(phone.View<View>("layoutActivities"));
			phone.Tap("btnNext");
			Assert.Equal("Antes de empezar", phone.View<TextView>("txt_EquipBoxTitle").Text);
			phone.Tap("btnBack");
			Assert.Equal("J. Repaso", phone.View<TextView>("txtTituloLetter").Text);
			Assert.Null(phone.View<View>("idLayoutContenido"));
		}

		[Fact]
		public void TheSectionButtonsShowTheirSectionsAsThePageStyleSays()
		{
			Open("espanol5", Student, 0, 2);
			// Topic 2's page style gives five sections. Each button fills paginaDer with the
			// section heading followed by its question.
			Assert.Equal(new[] { "Recuerdo", "Infiero", "Relaciono", "Imagino", "Opino" }, Buttons());
			phone.Tap("btn2");
			Assert.Equal(new[] { "Infiero", "¿Por qué se quedó en la isla?" }, phone.Texts("paginaDer"));
			phone.Tap("btn5");
			Assert.Equal(new[] { "Opino", "¿Te gustó la leyenda?" }, phone.Texts("paginaDer"));

			DeviceHost.Back();
			phone.Item("TopicListView", 7);
			// Topic 7 has only three sections, so the last two buttons are absent.
			Assert.Equal(new[] { "Mi leyenda", "Reviso", "¿CÓMO LO ESCRIBO?", null, null }, Buttons());
			phone.Tap("btn3");
			Assert.Equal(new[] { "Planifico", "Elige un animal y un lugar." }, phone.Texts("paginaDer"));

			phone.Tap("btnNext");
			Assert.Equal(new[] { "Escucho", "Hablo", null, null, null }, Buttons());
			// Both visible pictures must still hold bitmaps that are not recycled after the page
			// change.
			var pictures = DeviceHost.Visible(phone.View<View>("layoutContenido")).OfType<ImageView>().ToArray();
			Assert.Equal(2, pictures.Length);
			Assert.All(pictures, p => Assert.False(p.ImageBitmap.IsRecycled));
			phone.Tap("btn1");
			Assert.Equal("Escucha la leyenda que cuenta tu compañero.", phone.Texts("paginaDer")[1]);
		}

		[Fact]
		public void ANewPageKeepsNoPanelContentOrSectionButtonOfThePageBefore()
		{
			Open("espanol5", Student, 0, 2);
			phone.Tap("btn5");
			phone.Tap("btnNext");
			// The panel opened with btn5 must not carry over to the next page.
			Assert.Empty(phone.Texts("paginaDer"));
			phone.Tap("btnBack");
			phone.Tap("btnBack");
			Assert.Null(phone.View<View>("workingPlaceholder"));

			DeviceHost.Back();
			phone.Item("TopicListView", 7);
			phone.Tap("btnNext");
			Assert.Null(phone.View<View>("workingPlaceholder"));
			phone.Tap("btnNext");
			phone.Tap("btnNext");
			phone.Tap("btnNext");
			Assert.Equal("Antes de empezar", phone.View<TextView>("txt_EquipBoxTitle").Text);
			Assert.Null(phone.View<View>("workingPlaceholder"));
			// new string[5] is five nulls, meaning no section button is left on this page.
			Assert.Equal(new string[5], Buttons());
		}

		[Fact]
		public void LeoUnTextoTurnsItsTwoPartsSpecialBoxGlossaryAndNotesAlsoWhenShownAgain()
		{
			Open("espanol5", Student, 0, 1);
			Assert.Equal(new[] { "Antes de leer", "Mientras lees", "Después de leer", "Conoce al autor", "Glosario" }, Buttons());
			// previousleotext turns to part 2, shown as "2 de 2".
			phone.Tap("previousleotext");
			Assert.Equal(new[] { "El coquí (parte 2)", "Desde entonces, el coquí canta cada noche." }, phone.Texts("linear21"));
			Assert.Equal("2 de 2", phone.View<TextView>("textleopage").Text);
			// The first btn6 tap replaces the text with the special box. The second brings the
			// text back at part 1, not at part 2.
			phone.Tap("btn6");
			Assert.Equal(new[] { "¿Por qué canta de noche?" }, phone.Texts("linear21"));
			phone.Tap("btn6");
			Assert.Equal("1 de 2", phone.View<TextView>("textleopage").Text);
			Assert.Equal("El coquí (parte 1)", phone.Texts("linear21")[0]);

			// Tapping the same note button twice shows and then hides its note.
			phone.Tap("btn1");
			Assert.Equal("¿Qué sabes del coquí?", phone.View<TextView>("txtSuperiorInterpretoElTexto").Text);
			phone.Tap("btn1");
			Assert.Null(phone.View<View>("txtSuperiorInterpretoElTexto"));

			// Back then Next shows the page again, and the glossary must still toggle on the page
			// shown again.
			phone.Tap("btnBack");
			phone.Tap("btnNext");
			phone.Tap("btn5");
			// Glossary entries are joined by newlines into one text.
			Assert.Equal("coquí: rana pequeña de Puerto Rico\nbosque: lugar con muchos árboles", phone.View<TextView>("textglosario").Text);
			phone.Tap("btn5");
			Assert.Null(phone.View<View>("textglosario"));
		}

		[Fact]
		public void EachNoteButtonOfLeoUnTextoShowsItsNoteAtTheFirstTap()
		{
			Open("espanol5", Student, 0, 1);
			// With btn1's note already open, btn2's note must appear at its first tap, and the two
			// notes then show together.
			phone.Tap("btn1");
			phone.Tap("btn2");
			Assert.Equal("¿Qué sabes del coquí?", phone.View<TextView>("txtSuperiorInterpretoElTexto").Text);
			Assert.Equal("Fíjate en los lugares del cuento.", phone.View<TextView>("txtSuperiorLeoUnTexto").Text);
		}

		[Fact]
		public void TheMenuSendsAnEmailReopeningThePageAndLeavesToTheChapterList()
		{
			Open("espanol5", Student, 0, 0);
			phone.Tap("btnNext");
			// The email button belongs to the fly-out, so it is absent until Home opens it.
			Assert.Null(phone.View<View>("email"));

			DeviceHost.Home();
			phone.Tap("keymessages");
			Assert.Contains("Coming Soon", DeviceHost.Toasts);
			var reader = phone.Current;
			phone.Tap("email");

			// The email is sent as exactly one ACTION_SEND intent of type message/rfc822. The
			// reader then comes back as a new EspInter on the page that was read.
			Intent email = Assert.Single(DeviceHost.SentIntents);
			Assert.Equal(Intent.ActionSend, email.Action);
			Assert.Equal("message/rfc822", email.Type);
			Assert.NotSame(reader, Assert.IsType<EspInter>(phone.Current));
			Assert.Equal("A. La leyenda del coquí", phone.View<TextView>("textview2").Text);

			DeviceHost.Home();
			// The fly-out's back button leaves the reader for the chapter list.
			phone.Tap("back");
			Assert.IsType<ChapterListActivity>(phone.Current);
		}

		[Fact]
		public void TheTeachersEditionShowsTheGuidesSectionsOfThePage()
		{
			Open("espanol5-docente", Teacher, 0, 0);
			// The guide panel stays hidden until BtnMaestroEsp is tapped.
			Assert.Null(phone.View<View>("GuiasMaestro"));

			phone.Tap("BtnMaestroEsp");
			Assert.Equal(new[] { "Guía de Maestro", "Inicio", "Desarrollo" }, phone.Texts("GuiasMaestro"));
			phone.Tap("InitialBtn");
			Assert.Equal("Pregunte qué leyendas conocen.", phone.View<TextView>("InitialTxt").Text);

			phone.Tap("CerrarGuia");
			Assert.Null(phone.View<View>("GuiasMaestro"));
			phone.Tap("btnNext");
			phone.Tap("BtnMaestroEsp");
			// Guide sections depend on the page; the next page adds "Cierre".
			Assert.Equal(new[] { "Guía de Maestro", "Inicio", "Desarrollo", "Cierre" }, phone.Texts("GuiasMaestro"));
		}
	}
}
