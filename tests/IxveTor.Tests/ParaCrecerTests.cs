/*
 * Tests the Para Crecer reader on a sample book from the portal server's default data folder. Open
 * deserializes the chosen edition's BookMetadata.xml, copies the book files to each needed folder
 * and enters a profile holding that metadata with the given user type. It then opens a topic of
 * chapter 1. Shown, Text, Texts, Items and Picture reduce the screen to plain values for
 * assertions. The edition and the user type decide whether the guide layer and its sections
 * appear.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Android.App;
using Android.Content;
using Android.Host;
using Android.Views;
using Android.Widget;
using IxveTor.Activities;
using LorraRio.Models;
using Xunit;

namespace IxveTor.Tests
{
	/// <summary>The Para Crecer reader on the service stand-in's sample book, opened from the home
	/// screen and the chapter list of a saved profile.</summary>
	public sealed class ParaCrecerTests : IDisposable
	{
		readonly Phone phone = new Phone();

		public void Dispose() { phone.Dispose(); }

		/// <summary>Puts the sample book (or its teacher's edition) on the phone as the download does,
		/// saves a profile holding it and opens chapter 1's topic from the chapter list.</summary>
		void Open(int topic, string folder = "paracrecer5", string userType = "Estudiante")
		{
			string books = Path.Combine(PortalServer.Server.DefaultDataFolder, "books");
			BookMetadata book;
			using (var reader = new StreamReader(Path.Combine(books, folder, "BookMetadata.xml")))
				book = (BookMetadata)new XmlSerializer(typeof(BookMetadata)).Deserialize(reader);
			foreach (string location in new[] { "Para Crecer/Esp/G5/Texto/Libro", book.BookLocation.Replace("ms-appdata:///local/Books/XML/", "").TrimEnd('/') }.Distinct())
				phone.PutBook("paracrecer5", "Books/XML/" + location);
			var profile = new Profile { Id = 7, UserName = "ana", FullName = "Ana", LastName = "Ruiz", Avatar = "3", Grade = 5, UserType = userType };
			profile.lstMyBookMetadata.Add(book);
			phone.Enter(profile);
			phone.OpenBook();
			phone.OpenTopic<ReadParaCrecer>(0, topic);
		}

		bool Shown(string id) { return DeviceHost.Find(id) != null; }

		string Text(string id) { return phone.View<TextView>(id).Text; }

		/// <summary>The texts on screen under a view, its own excluded.</summary>
		string[] Texts(string id)
		{
			// Skip(1) drops the view itself, which Visible lists first. Texts are trimmed, but
			// empty ones are kept, so a blank answer field shows as "".
			return DeviceHost.Visible(phone.View<View>(id)).Skip(1).OfType<TextView>().Select(t => t.Text.Trim()).ToArray();
		}

		static string[] Items(Spinner spinner)
		{
			// Each adapter position is read and turned into a string, including a blank first
			// entry when the adapter has one.
			return Enumerable.Range(0, spinner.Adapter.Count).Select(i => spinner.Adapter.GetItem(i).ToString()).ToArray();
		}

		/// <summary>The file name of the picture an image view shows.</summary>
		static string Picture(View view) { return Path.GetFileName(((ImageView)view).ImageBitmap?.Path); }

		[Fact]
		public void PagesTurnThroughTheChapterAndIntoTheNextChapterFile()
		{
			Open(0);
			Assert.Equal("Mi familia", Text("paracrecer_TextViewTitle"));
			Assert.Equal("Convivencia", Text("paracrecer_TextViewInnerTitle"));
			Assert.Equal("1.png", Picture(phone.View<ImageView>("imageviewcover")));

			phone.Tap("btnRight");
			Assert.Equal("La casa de Rosa", Text("paracrecer_TextViewTitle"));
			Assert.Equal("1.png", Picture(phone.View<ImageView>("mypicture")));
			Assert.Equal(new[] { "casa.png", "abuela.png" }, new[] { "myFEimagenle", "myFEimagenLe2" }.Select(i => Picture(phone.View<ImageView>(i))));
			Assert.Equal(new[] { "Leo y aprendo", "Rosa vive en una casa con su abuela." }, Texts("figurartemas5"));

			// Two more turns reach "Repaso", a page without Mainscroll.
			phone.Tap("btnRight");
			phone.Tap("btnRight");
			Assert.Equal("Repaso", Text("paracrecer_TextViewTitle"));
			Assert.False(Shown("Mainscroll"));
			phone.Tap("btnRight");
			// The fifth page is chapter 2's first page. Right there leaves it unchanged, and Left
			// returns to chapter 1's last page.
			Assert.Equal("Mi escuela", Text("paracrecer_TextViewTitle"));
			Assert.Equal(new[] { "En la escuela aprendo y juego." }, Texts("figurasconsignia3"));
			phone.Tap("btnRight");
			Assert.Equal("Mi escuela", Text("paracrecer_TextViewTitle"));

			phone.Tap("btnLeft");
			Assert.Equal("Repaso", Text("paracrecer_TextViewTitle"));
		}

		[Fact]
		public void TheFirstPageOfTheBookHasNoPreviousPage()
		{
			Open(0);

			// Left on the book's first page leaves it shown.
			phone.Tap("btnLeft");

			Assert.Equal("Mi familia", Text("paracrecer_TextViewTitle"));
		}

		[Fact]
		public void TheTopicButtonsShowTheExercisesOfThePageByKind()
		{
			Open(2);
			Assert.Equal(new[] { "Pareo", "Escoge", "Llena el blanco", "Contesta" }, Texts("SelectLayout"));
			var shown = new List<string[]>();
			// Each topic's container is read before and after one Next arrow, giving eight entries
			// in order. The third topic's first view has no texts, hence the empty array.
			foreach (string topic in new[] { "ButtonTopic1", "ButtonTopic2", "ButtonTopic3", "ButtonTopic4" })
			{
				phone.Tap(topic);
				shown.Add(Texts("ContainerBackgroundExercises"));
				phone.Tap("NextExcersiseArrow");
				shown.Add(Texts("ContainerBackgroundExercises"));
				if (topic == "ButtonTopic3")
					Assert.Equal(new[] { " ", "Cierto", "Falso" }, Items(DeviceHost.Visible(phone.View<View>("CiertoFalsButtns")).OfType<Spinner>().Last()));
			}

			Assert.Equal(new[]
			{
				new[] { "1. abuela", "2. hermano", "a. madre de mi madre", "b. hijo de mis padres" },
				new[] { "R", "Recuerda", "Una familia se cuida." },
				new[] { "Escoge", "¿Quién cuida a Rosa?", "La abuela", "El perro" },
				new[] { "Escoge", "¿Quién cuida a Rosa?" },
				new string[0],
				new[] { "Cierto o falso", "1. Rosa vive sola.", "2. La abuela cocina." },
				new[] { "Contesta", "Piensa en tu casa.", "1. ¿Dónde vives?", "" },
				new[] { "Preguntas", "Comenta con tu clase.", "1. ¿Qué aprendiste hoy?", "2. ¿Qué te gustó?" },
			}, shown);

			// Previous from the last topic's second exercise goes back to its first one,
			// "Contesta".
			phone.Tap("PreviousExcersiesArrow");
			Assert.Equal("Contesta", Text("EscojeTitle"));
		}

		[Fact]
		public void AnImageChoiceIsMarkedAndUnmarkedByTaps()
		{
			Open(2);
			phone.Tap("ButtonTopic2");
			phone.Tap("NextExcersiseArrow");
			ImageView[] tiles = DeviceHost.Visible(phone.View<View>("EscojeOptions")).OfType<ImageView>().ToArray();
			Assert.Equal(new[] { "casa.png", "abuela.png" }, tiles.Select(Picture));
			// All tiles start unmarked. A tap on tile 0 marks that tile only, and a second tap
			// unmarks it.
			Assert.All(tiles, t => Assert.Equal(Resource.Mipmap.CheckMarkOfNon, t.BackgroundResource));

			Assert.True(DeviceHost.Tap(tiles[0]));
			Assert.Equal(Resource.Mipmap.CheckMarkOfDone, tiles[0].BackgroundResource);
			Assert.Equal(Resource.Mipmap.CheckMarkOfNon, tiles[1].BackgroundResource);
			Assert.True(DeviceHost.Tap(tiles[0]));
			Assert.Equal(Resource.Mipmap.CheckMarkOfNon, tiles[0].BackgroundResource);
		}

		[Fact]
		public void TheRepasoArrowsStepThroughThePagesExercisesBothWays()
		{
			Open(3);
			Assert.Equal(new[] { "Lo que aprendí", "1", "Repasa la lectura." }, Texts("ContenidosLayout"));
			// The first repaso exercise has no previous arrow, and after three Next taps the last
			// one has no next arrow.
			Assert.False(Shown("PreviousRepasoArrow"));

			phone.Tap("NextRepasoArrow");
			Assert.Equal(new[] { "Cierto o falso", "1. Rosa tiene una abuela." }, Texts("ContainerBackgroundExercises"));
			// Unlike the topic exercise, this spinner has no blank first item.
			Assert.Equal(new[] { "Cierto", "Falso" }, Items(DeviceHost.Visible(phone.View<View>("CuestionarioDropDown")).OfType<Spinner>().Single()));
			phone.Tap("NextRepasoArrow");
			Assert.Equal(new[] { "Contesta", "1. ¿Cómo se llama la niña?", "" }, Texts("ContainerBackgroundExercises"));
			phone.Tap("NextRepasoArrow");
			Assert.Equal(new[] { "Instrucciones", "Lee y comenta.", "1. Cuenta la historia." }, Texts("ContainerBackgroundExercises"));
			Assert.False(Shown("NextRepasoArrow"));

			phone.Tap("PreviousRepasoArrow");
			Assert.Equal("Contesta", Text("TituloItem"));
			Assert.True(Shown("NextRepasoArrow"));
		}

		[Fact]
		public void TheAperturaButtonsOpenTheirPopUpsAndTheCloseButtonBringsThemBack()
		{
			Open(0);
			// The apertura area shows a title, two labels and an empty text, and there is no third
			// button.
			Assert.Equal(new[] { "Mi familia", "Para pensar", "Conversemos", "" }, Texts("popUpLayout"));
			Assert.False(Shown("myApertura3btn"));

			phone.Tap("myApertura1btn");
			// Opening a pop-up hides popUpLayout. Closing it removes POPUPContainer and shows
			// popUpLayout again.
			Assert.False(Shown("popUpLayout"));
			Assert.Equal("Para pensar", Text("dialogtitle02"));
			Assert.Equal("Mira la ilustración con tu familia.", Text("especialparagraph"));
			phone.Tap("paracrecer_buttonclose");
			Assert.False(Shown("POPUPContainer"));
			Assert.True(Shown("popUpLayout"));

			phone.Tap("myApertura2btn");
			Assert.Equal(new[] { "1. ¿Quiénes forman tu familia?", "", "2. ¿Qué hacen juntos?", "" }, Texts("contestalayout"));
			// After Skip(1), each odd position under contestalayout is an EditText, so every
			// question is followed by its answer field.
			Assert.All(DeviceHost.Visible(phone.View<View>("contestalayout")).Skip(1).Where((v, i) => i % 2 == 1), v => Assert.IsType<EditText>(v));
		}

		[Fact]
		public void TheVocabularyListsThePagesWordsWithTheirDefinitionsAndPictures()
		{
			Open(0);
			// The vocabulary button is absent on the first page and appears on the second.
			Assert.False(Shown("accobtnvocabulario"));
			phone.Tap("btnRight");

			phone.Tap("accobtnvocabulario");

			Assert.Equal("Vocabulario", Text("GlosaryHeader"));
			Assert.Equal(new[] { "abuela : Madre del padre o de la madre.", "hogar : Casa donde vive una familia." }, Texts("GloosaryLinearLayout"));
			// One definition has a picture, so exactly one ImageView is found under the list.
			Assert.Equal("hogar.png", Picture(DeviceHost.Visible(phone.View<View>("GloosaryLinearLayout")).OfType<ImageView>().Single()));
		}

		[Fact]
		public void TheGalleryShowsTheTappedPictureAndStepsThroughThePagesPictures()
		{
			Open(1);

			phone.Tap("myFEimagenLe2");
			// Opening the gallery hides the page arrows, and closing it brings them back.
			Assert.False(Shown("arrows"));
			Assert.Equal("abuela.png", Picture(phone.View<ImageView>("GalleryImageView")));
			Assert.Equal("La abuela", Text("CalceGallery"));
			phone.Tap("btnNextImgGallery");
			Assert.Equal("La casa de Rosa", Text("CalceGallery"));
			phone.Tap("btnBackImgGallery");
			Assert.Equal("abuela.png", Picture(phone.View<ImageView>("GalleryImageView")));
			// Choosing row 0 of the gallery list shows the first picture.
			phone.Item("GalleryList", 0);
			Assert.Equal("casa.png", Picture(phone.View<ImageView>("GalleryImageView")));

			phone.Tap("closeGallery");
			Assert.False(Shown("GalleryLayout"));
			Assert.True(Shown("arrows"));
		}

		[Fact]
		public void BellasArtesShowsThePagesSpecialSection()
		{
			Open(1);
			Assert.Equal("Bellas artes", Text("txtAccordion2Title"));

			phone.Tap("accobtnbellasartes");

			Assert.Equal("Bellas artes", Text("dialogtitle02"));
			Assert.Equal(new[] { "El retrato", "Dibuja a tu familia." }, Texts("layoutpopuparte"));
			Assert.Equal("retrato.png", Picture(phone.View<ImageView>("specialContentImage01")));
		}

		[Fact]
		public void TheFlyOutLeavesMailsAndAnswersComingSoon()
		{
			Open(1);
			((Button)phone.Current.FindViewById(Resource.Id.btnCancelar)).PerformClick();
			Assert.IsType<ReadParaCrecer>(phone.Current);

			DeviceHost.Home();
			phone.Tap("btnInfo");
			Assert.Equal("Coming Soon", DeviceHost.Toasts.Last());
			phone.Tap("btnRight");
			// After a page turn btnMail is hidden until Home opens the flyout again.
			Assert.False(Shown("btnMail"));

			DeviceHost.Home();
			phone.Tap("btnMail");
			Intent mail = DeviceHost.SentIntents.Last();
			Assert.Equal("android.intent.action.SEND", mail.Action);
			Assert.Equal("message/rfc822", mail.Type);
			// Mailing leaves the reader on the page it was showing.
			Assert.Equal("La casa de Rosa", Text("paracrecer_TextViewTitle"));

			DeviceHost.Home();
			phone.Tap("btnCancelar");
			Assert.IsType<ChapterListActivity>(phone.Current);
		}

		[Fact]
		public void TheTeachersEditionShowsItsGuideToAUserOfType1()
		{
			// The teacher's edition with user type "1" shows every guide section. Type "Maestro"
			// shows only the header, and the student's edition has no layer at all.
			Open(1, "paracrecer5-docente", "1");
			Assert.False(Shown("GuiaMaestro"));

			phone.Tap("TransluscentLayer");
			Assert.Equal(new[] { "Guía de Maestro", "Estándares", "Conceptos", "Inicio", "Desarrollo", "Cierre", "Objetivos", "Destrezas", "Información",
				"Errores comunes", "Recursos", "Diversidad", "Respuestas" }, Texts("GuiaMaestro"));
			phone.Tap("ContextoConceptualBtn");
			Assert.Equal("Conceptos, página 2.", Text("Context"));
			// A second tap on a section button hides its text.
			phone.Tap("ContextoConceptualBtn");
			Assert.False(Shown("Context"));

			phone.Tap("CerrarGuiaMaestro");
			Assert.False(Shown("GuiaMaestro"));
			// Closing the guide leaves the translucent layer, so the guide can be opened again.
			Assert.True(Shown("TransluscentLayer"));
		}

		[Fact]
		public void TheGuideShowsNoSectionsToAnotherUserType()
		{
			Open(1, "paracrecer5-docente", "Maestro");

			phone.Tap("TransluscentLayer");

			Assert.Equal(new[] { "Guía de Maestro" }, Texts("GuiaMaestro"));
		}

		[Fact]
		public void APopUpShowsNoViewOfTheOneBeforeAndTheGuideFollowsTheChapter()
		{
			Open(0, "paracrecer5-docente", "1");
			phone.Tap("myApertura1btn");
			phone.Tap("paracrecer_buttonclose");
			phone.Tap("myApertura2btn");
			// Each pop-up is rebuilt: the second apertura pop-up holds none of the first one's
			// text.
			Assert.DoesNotContain("Mira la ilustración con tu familia.", Texts("POPUPContainer"));
			phone.Tap("paracrecer_buttonclose");
			phone.Tap("btnRight");
			phone.Tap("accobtnvocabulario");
			phone.Tap("paracrecer_buttonclose");
			phone.Tap("accobtnbellasartes");
			// Bellas artes opened after the vocabulary shows only its own three texts.
			Assert.Equal(new[] { "Bellas artes", "El retrato", "Dibuja a tu familia." }, Texts("POPUPContainer"));
			phone.Tap("paracrecer_buttonclose");
			phone.Tap("btnLeft");
			phone.Tap("myApertura1btn");
			// Back on page 1, the first pop-up shows its own text again.
			Assert.Equal(new[] { "Para pensar", "Mira la ilustración con tu familia." }, Texts("POPUPContainer"));

			phone.Tap("paracrecer_buttonclose");
			// Four Right taps from page 1 reach page 5, chapter 2's first page, and the guide's
			// standards text names page 5, so the guide follows the page.
			for (int page = 0; page < 4; page++)
				phone.Tap("btnRight");
			phone.Tap("TransluscentLayer");
			phone.Tap("AspectosEstandaresBtn");
			Assert.Equal("Estándares, página 5.", Text("Standard"));
		}

		[Fact]
		public void TheStudentsEditionHasNoGuide()
		{
			Open(1, "paracrecer5", "1");

			Assert.False(Shown("TransluscentLayer"));
			Assert.False(Shown("GuiaMaestro"));
		}
	}
}
