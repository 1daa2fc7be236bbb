/*
 * Starts screens directly by intent, the way the system would, instead of navigating to them, and
 * checks what they display. ScreensTests enters a saved profile with two books, one task and one
 * note before each test. AppendixTests copies the sample appendix into chapter 1's asset folder
 * and opens AllApendicesActivity on its XML. It then pages through every appendix style and its
 * buttons. Each test class builds a fresh Phone per test and disposes it afterwards, so no storage
 * or static state carries over.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Host;
using Android.Views;
using Android.Widget;
using IxveTor.Activities;
using IxveTor.Classes;
using LorraRio.Models;
using Xunit;

namespace IxveTor.Tests
{
	/// <summary>The screens no other screen starts, started by the system with their extras, on a
	/// saved profile that has entered.</summary>
	public sealed class ScreensTests : IDisposable
	{
		const string Science = "Books/XML/Ciencias/G5/Esp/Texto/Libro/";
		/// <summary>
		/// xUnit creates a new class instance per test, so every test gets its own storage folder,
		/// which Dispose deletes.
		/// </summary>
		readonly Phone phone = new Phone();

		/// <summary>
		/// Enter writes this profile as the only entry in Profiles.xml, starts the app and enters
		/// it. Every test therefore begins on this profile's home screen.
		/// </summary>
		public ScreensTests()
		{
			var profile = new Profile { Id = 7, UserName = "ana", FullName = "Ana", LastName = "Ruiz", Avatar = "3", Grade = 5 };
			// Book id 1 gets ISBN 978-1, the ISBN the annotation below refers to.
			profile.lstMyBookMetadata.Add(Phone.Book(1, "Ciencias 5", "Ciencias", Science, "Los seres vivos", "La célula"));
			profile.lstMyBookMetadata.Add(Phone.Book(2, "Para Crecer 4", "Espanol", "Books/XML/Para Crecer/Espanol/G4/Esp/Libro/", "Lo que se", "Leo y aprendo"));
			profile.lstMyAssignments.Add(new Assignment(0, "Ensayo", "Ensayo", "Mi familia", "Espanol", "3/ Marzo/ 2030  1:05 PM", "Media"));
			profile.lstMyAnnotations.Add(new Annotation(0, "Las células forman tejidos", "Repaso", "Ciencias 5", "978-1", 1, 2, "", "La célula"));
			phone.Enter(profile);
		}

		public void Dispose() { phone.Dispose(); }

		/// <summary>Starts the activity as the system does, with string extras.</summary>
		void Launch<T>(params string[] extras) where T : Activity
		{
			// The intent is built from the current activity, so the new screen is started on top
			// of whatever is shown.
			var intent = new Intent(phone.Current, typeof(T));
			// Extras are read as key/value pairs. An odd count makes extras[i + 1] throw
			// IndexOutOfRangeException.
			for (int i = 0; i < extras.Length; i += 2)
				intent.PutExtra(extras[i], extras[i + 1]);
			phone.Current.StartActivity(intent);
			// RunPending lets the start take effect before Current is checked.
			DeviceHost.RunPending();
			Assert.IsType<T>(phone.Current);
		}

		/// <summary>The texts and image names shown under a view, in screen order.</summary>
		static string[] Shown(View root)
		{
			// Skip(1) drops the root from the depth-first list. Views with no text or no bitmap
			// path yield null or empty and are filtered out, leaving only labels and image file
			// names.
			return DeviceHost.Visible(root).Skip(1).Select(v => v is TextView t ? t.Text
				: v is ImageView i ? Path.GetFileName(i.ImageBitmap?.Path) : null).Where(s => !string.IsNullOrEmpty(s)).ToArray();
		}

		[Fact]
		public void MainLoadedListsTheBooksAndOpensAScienceBookInItsReader()
		{
			// Only the science book's XML is placed on the phone, at the location its metadata
			// names.
			Phone.Copy(Path.Combine(PortalServer.Server.DefaultDataFolder, "books", "ciencias5", "XML"), Path.Combine(phone.ValreTra, Science));
			Launch<MainLoadedActivity>();
			ListView list = ((ListActivity)phone.Current).ListView;
			// Rows follow the order of the profile's book list.
			Assert.Equal(new[] { "Ciencias 5", "Para Crecer 4" }, list.Rows().Select(r => ((TextView)r).Text));

			// Row 1, Para Crecer 4, leaves MainLoadedActivity in front.
			list.PerformItemClick(1);
			DeviceHost.RunPending();
			Assert.IsType<MainLoadedActivity>(phone.Current);

			list.PerformItemClick(0);
			DeviceHost.RunPending();
			// The last toast shows the book location the reader is opened with.
			Assert.Equal("ms-appdata:///local/" + Science, DeviceHost.Toasts.Last());
			var reader = Assert.IsType<ReadScienceBook>(phone.Current);
			// The reader's extras arrive as strings: book position 0, page 0, chapter 1.
			Assert.Equal(new[] { "0", "0", "1" }, new[] { "BookPosition", "SelectedPage", "ChapterNumber" }.Select(reader.Intent.GetStringExtra));
		}

		[Fact]
		public void SlideOutShowsTheBooksTasksAndNotesWhileItsFlyOutIsOpen()
		{
			// The fly-out starts closed, so its list view is not in the tree. Each Home toggles
			// it.
			Launch<SlideOutTest>();
			Assert.Null(DeviceHost.Find("menuItemsListView"));

			DeviceHost.Home();
			// Each book row shows its title and then its course.
			Assert.Equal(new[] { "Ciencias 5", "Ciencias", "Para Crecer 4", "Espanol" }, Shown(phone.View<ListView>("menuItemsListView")));
			Assert.Equal(new[] { "Ensayo", "3/ Marzo/ 2030  1:05 PM" }, Shown(phone.View<ListView>("menuItemsListView3")));
			Assert.Equal(new[] { "Repaso", "Ciencias 5", "Las células forman tejidos" }, Shown(phone.View<ListView>("menuItemsListView2")));

			DeviceHost.Home();
			Assert.Null(DeviceHost.Find("menuItemsListView"));
		}

		[Fact]
		public void ParaCrecer4PagesThroughTheDemoWithTheBooksTopicsAsHeaders()
		{
			// BookPosition "1" picks the second book in the profile, Para Crecer 4, whose topic
			// names feed the headers.
			Launch<ParaCrecer4Activity>("BookPosition", "1");
			var pages = phone.View<LinearLayout>("allWebView");
			// The opening page: a spacer and its three images, the cover shown in place of the header.
			Assert.Equal(4, pages.Children.Count);
			// The opening page shows the Apertura image and no header image.
			Assert.NotNull(phone.View<ImageView>("Apertura"));
			Assert.Null(phone.View<ImageView>("imgheader"));

			// The second page swaps the cover for the header and shows two images.
			phone.Tap("btnNext");
			Assert.Equal(2, pages.Children.OfType<ImageView>().Count());
			Assert.Equal(new[] { "Leo y aprendo", "Lectura" }, new[] { "tvsubject", "tvsubjectname" }.Select(id => phone.View<TextView>(id).Text));
			Assert.NotNull(phone.View<ImageView>("imgheader"));
			Assert.Null(phone.View<ImageView>("Apertura"));

			// Backing past the opening page still ends with its four children shown.
			phone.Tap("btnBack");
			phone.Tap("btnBack");
			Assert.Equal(4, pages.Children.Count);
		}
	}

	/// <summary>The science book's appendix file, started as the system does with its full path.</summary>
	public sealed class AppendixTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance per test, so every test starts on a fresh phone.
		/// </summary>
		readonly Phone phone = new Phone();

		/// <summary>
		/// No profile is entered here: the app is only started so that an activity exists to launch
		/// from.
		/// </summary>
		public AppendixTests()
		{
			string from = Path.Combine(PortalServer.Server.DefaultDataFolder, "books", "ciencias5", "Assets", "01", "Intro", "PF");
			// The sample's chapter folder is named "01", but it is copied under "1", the same form
			// Phone.PutBook produces with int.Parse.
			string to = Path.Combine(phone.ValreTra, "Books/Assets/Ciencias/G5/Esp/Texto/Libro/1/Intro/PF");
			Phone.Copy(from, to);
			phone.Start();
			// BookLocation carries the full path of Apendices.xml, not a relative book location.
			var intent = new Intent(phone.Current, typeof(AllApendicesActivity)).PutExtra("BookLocation", Path.Combine(to, "Apendices.xml"));
			phone.Current.StartActivity(intent);
			DeviceHost.RunPending();
		}

		public void Dispose() { phone.Dispose(); }

		/// <summary>
		/// Resolves the header image's drawable id back to its resource name, so expectations
		/// compare names rather than numbers.
		/// </summary>
		string Header { get { return DeviceHost.ResourceName("Drawable", phone.View<ImageView>("HeaderDeApendice").ImageResource); } }

		/// <summary>The panels shown below the header and title, each with its texts and image names.</summary>
		string[] Panels()
		{
			// Only top-level RelativeLayout children that are visible count. Each becomes its id
			// name followed by its texts and image file names, with the panel itself skipped by
			// Skip(1).
			var root = (ViewGroup)phone.Current.ContentView;
			return root.Children.Where(v => v is RelativeLayout && v.Visibility == ViewStates.Visible)
				.Select(p => DeviceHost.IdName(p.Id) + ": " + string.Join(", ", DeviceHost.Visible(p).Skip(1)
					.Select(v => v is TextView t ? t.Text : v is ImageView i ? Path.GetFileName(i.ImageBitmap?.Path) : null).Where(s => !string.IsNullOrEmpty(s))))
				.ToArray();
		}

		[Fact]
		public void PagesThroughEveryStyleWithItsHeaderAndPanel()
		{
			var pages = new List<string[]>();
			// The loop runs 13 times over 12 pages. The final next tap on the last page leaves it
			// in place, so the last two entries are identical.
			for (int page = 0; page < 13; page++)
			{
				pages.Add(new[] { Header, phone.View<TextView>("TTtittle").Text }.Concat(Panels()).ToArray());
				phone.Tap("nextButt");
			}
			Assert.Equal(new[]
			{
				new[] { "header_apertura", "1. Apertura", "TTextos: apertura.png" },
				new[] { "header_contenido", "2. Contenido", "TTextos: contenido1.png, contenido2.png" },
				new[] { "apertura_oxford", "3. Oxford", "TTextos: oxford.png" },
				new[] { "header_ref", "4. Referencias", "TTextos: referencias.png" },
				new[] { "header_rae", "5. Diccionario", "TTextos: Célula, Unidad básica de los seres vivos." },
				new[] { "header_conj", "6. Verbos", "TTextos: verbos1.png, verbos2.png" },
				new[] { "header_mas_lecturas_superior", "7. Más lecturas", "RMasLec: El bosque, Los árboles dan sombra., El río, El agua baja de la montaña., lectura1.png, 1 of 2" },
				new[] { "header_student_guide", "8. Handbook", "TTextosIng: Read It, Picture It, Try It Out, Notes, Read It, Cells are alive." },
				new[] { "header_tecnicas", "9. Técnicas de estudio", "TTOR: Aprende a estudiar, Subrayar, Resumir, Subrayar, Marca las ideas principales." },
				new[] { "header_math", "10. Tablas", "AppendixR: tabla1.png, tabla2.png" },
				new[] { "header_bibliografia", "11. Bibliografía", "TTextos: Fuentes, Ruiz, A. Los seres vivos, 2014." },
				new[] { "header_bibliografia", "12. Mapas", "TTextos: mapa.png" },
				new[] { "header_bibliografia", "12. Mapas", "TTextos: mapa.png" },
			}, pages);
			// The maps page holds exactly one child in its picture layout, an ImageViewExt.
			Assert.IsType<ImageViewExt>(phone.View<LinearLayout>("PictureLinearLayout").Children.Single());

			// Twelve back taps from the last page return to the first.
			for (int page = 0; page < 12; page++)
				phone.Tap("backButt");
			Assert.Equal("1. Apertura", phone.View<TextView>("TTtittle").Text);
			// The first toast comes from the first next tap and the last toast from the final back
			// tap.
			Assert.Equal(new[] { "Next 2", "Back 1" }, new[] { DeviceHost.Toasts.First(), DeviceHost.Toasts.Last() });
		}

		[Fact]
		public void EachStylesButtonsSwitchItsContent()
		{
			// Six next taps reach page 7, the Más lecturas reading panel.
			for (int page = 0; page < 6; page++)
				phone.Tap("nextButt");
			// nextLR moves to the second reading, shown as "2 of 2". backLR brings the first one
			// back.
			phone.Tap("nextLR");
			Assert.Equal(new[] { "RMasLec: El bosque, Los árboles dan sombra., La semilla, De una semilla nace una planta., lectura2.png, 2 of 2" }, Panels());
			phone.Tap("backLR");
			Assert.Equal("El río", phone.View<TextView>("Mas1Time").Text);

			// One more next reaches the English handbook, whose tab buttons replace the lower
			// content.
			phone.Tap("nextButt");
			phone.Tap("btnInGuide2");
			Assert.Equal(new[] { "TTextosIng: Read It, Picture It, Try It Out, Notes, Picture It, handbook.png" }, Panels());
			phone.Tap("btnInGuide3");
			Assert.Equal(new[] { "Try It Out", "Draw a cell." }, new[] { "TextSmallTitle", "contentText" }.Select(id => phone.View<TextView>(id).Text));
			phone.Tap("btnInGuide4");
			Assert.Equal(new[] { "TTextosIng: Read It, Picture It, Try It Out, Notes, My notes, Write what you learned., notes.png" }, Panels());

			// Page 9, Técnicas de estudio: T2 and T1 switch the part title and its text.
			phone.Tap("nextButt");
			phone.Tap("T2");
			Assert.Equal(new[] { "Resumir", "Escribe las ideas con tus palabras." }, new[] { "TTOPARTE", "TTOlatin" }.Select(id => phone.View<TextView>(id).Text));
			phone.Tap("T1");
			Assert.Equal("Marca las ideas principales.", phone.View<TextView>("TTOlatin").Text);
		}
	}
}
