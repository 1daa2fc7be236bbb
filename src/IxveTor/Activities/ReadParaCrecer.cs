/*
 * Opens one chapter of a book in landscape and shows it page by page. OnCreate reads the book
 * position, page, library path and chapter number from the Intent extras, picks the book's
 * metadata from the active profile and loads the chapter's XML file. It then runs a fixed series
 * of loaders that fill the per-page lists, wires the back and next buttons, and shows or hides the
 * teacher's guide panel depending on the library path. UpdateCurrentPage runs last, once every
 * list and view field is set. The many boolean fields start false and appear to record which pages
 * or buttons have already been set up.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Collections;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Net;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Content;
using Android.Provider;
using Android.Text.Method;
using Android.Text.Style;
using Android.Text.Util;
using Android.Text;
using Android.Util;
using LorraRio.Books.BookModels;
using LorraRio.Models;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using IxveTor.Classes;
using Android.Content.PM;
using Android.Media;

namespace IxveTor.Activities
{
	[Activity (Label = "My Activity", Theme="@style/myTheme", ScreenOrientation=ScreenOrientation.SensorLandscape)]	
	public partial class ReadParaCrecer : Activity,Android.Text.Html.IImageGetter
	{

		#region Class Level Variables

		/// <summary>
		/// Chosen in OnCreate by index from Activity1.ActiveProfile.lstMyBookMetadata; its
		/// NumberOfChapters is copied into NumberBookChapters.
		/// </summary>
		public BookMetadata MyBookMetadata;

		/// <summary>
		/// Parsed from the "SelectedPage" extra. It is assigned only after the page settings and
		/// content box loaders run and before LoadGlossaryFromXML, so any earlier loader that reads
		/// it sees the default of zero.
		/// </summary>
		private int currentPageNumber;
		private XDocument xdoc;

		private List<EditText> lstContestaAnswers = new List<EditText>();
		private Bitmap bmp;
		private Bitmap bmp1;
		private Bitmap bmp2;
		private Bitmap bmp3;
		private Bitmap bmp4;
		private Bitmap tmpBmp;
		private Bitmap bmpHeader;
		private IEnumerable<ContestaExercise> currentContestaExercise;
		private int pageCount;
		private ObservableCollection<BookExercises> lstCurrentPageLeftButton1Excersices = new ObservableCollection<BookExercises>();
		private ObservableCollection<BookExercises> lstCurrentPageLeftButton2Excersices = new ObservableCollection<BookExercises>();
		private ObservableCollection<BookExercises> lstCurrentPageLeftButton3Excersices = new ObservableCollection<BookExercises>();
		private ObservableCollection<BookExercises> lstCurrentPageLeftButton4Excersices = new ObservableCollection<BookExercises>();
		private ObservableCollection<BookExercises> lstRepasoSpecialSection = new ObservableCollection<BookExercises>();
		private ObservableCollection<BookExercises> lstRepasoExercises = new ObservableCollection<BookExercises>();
		/// <summary>
		/// Two answer options in a fixed order, so index 0 is "Cierto" and index 1 is "Falso".
		/// </summary>
		private List<string> TrueFalseArray = new List<string> { "Cierto", "Falso" };
		private IEnumerable<BookSettings> lstCurrentPageSettings;
		private IEnumerable<ContentText> lstCurrentPageContentText;
		private IEnumerable<Glosary> lstCurrentPageGlosary;
		private IEnumerable<ImageContent> lstCurrentPageImages;
		private IEnumerable<MultimediaElement> lstCurrentPageMultimedia;
		/// <summary>
		/// These three are created with the instance, so they are never null, even before any page
		/// has loaded.
		/// </summary>
		private BookSettings currentPageSettings = new BookSettings();
		private ActivitiesColumnParaCrecer currentPageActivities = new ActivitiesColumnParaCrecer();
		private BookStyleAssets currentPageStyleAssets = new BookStyleAssets();
		private ObservableCollection<BookExercises> lstCurrentPageBookExercises = new ObservableCollection<BookExercises>();
		/// <summary>
		/// Their Click handlers are attached once, in OnCreate, and call LoadPreviousPage and
		/// LoadNextPage.
		/// </summary>
		private ImageButton btnBack, btnNext; //Buttons To Navigate Book


		//Book Location Lists
		private ObservableCollection<BookSettings> lstFilePageSettings = new ObservableCollection<BookSettings>();
		/// <summary>
		/// Each element of these collections is itself a sequence of items rather than a single
		/// item.
		/// </summary>
		private ObservableCollection<IEnumerable<ContentText>> lstFileContentText = new ObservableCollection<IEnumerable<ContentText>> ();
		private ObservableCollection<IEnumerable<RegContentBox>> lstFileRegContentBoxes = new ObservableCollection<IEnumerable<RegContentBox>> ();
		private ObservableCollection<IEnumerable<SpContentBox>> lstFileSpContentBoxes = new ObservableCollection<IEnumerable<SpContentBox>> ();
		private ObservableCollection<IEnumerable<ImageContent>> lstFileImages = new ObservableCollection<IEnumerable<ImageContent>> ();
		private ObservableCollection<IEnumerable<Glosary>> lstFileGlosary = new ObservableCollection<IEnumerable<Glosary>> ();
		private ObservableCollection<IEnumerable<MultimediaElement>> lstFileMultimediaElements = new ObservableCollection<IEnumerable<MultimediaElement>> ();
		private ObservableCollection<ObservableCollection<BookExercises>> lstFileBookExcersises = new ObservableCollection<ObservableCollection<BookExercises>> ();
		private IEnumerable<BookStyleAssets> lstFilePageStyleAssets;
		private IEnumerable<TeacherContent> lstTeacherContent;

		/// <summary>
		/// currentChapterNumber comes from the "ChapterNumber" extra and is appended to the library
		/// path to form the XML file name.
		/// </summary>
		private int currentChapterNumber, NumberBookChapters;
		private int imgAperIndex, 
		img1SP7index, img2SP7index,
		img1st2index, img2st2index, img3st2index,
		img1st3index,img2st3index,img3st3index,img4st3index,
		img1st6index, img2st6index, img3st6index, img4st6index,
		img1st5index, img2st5index,
		img1st7index, img2st7index, img3st7index, img4st7index, img5st7index, img6st7index, img7st7index, img8st7index,img9st7index,
		img1SP4index, img2SP4index, img3SP4index, img4SP4index;
		/// <summary>
		/// BtnMaestroEsp is bound to the TransluscentLayer view and BtnMaestroIng to
		/// GuiaMaestroIng. Only the one matching the language of the library path is made visible
		/// and given a Click handler.
		/// </summary>
		private ImageView BtnMaestroEsp;
		private ImageView BtnMaestroIng;
		private RelativeLayout GuiasMaestro;
		/// <summary>
		/// All of these except CerrarGuia have their background drawable cleared in OnCreate.
		/// CerrarGuia instead gets its text set to the guide title in the chosen language.
		/// </summary>
		private Button 
		CerrarGuia, StandardBtn, ConceptBtn, 
		InitialBtn, DevelopBtn, FinalBtn, 
		objectivesBtn, ThinkBtn, TeacherInfoBtn, 
		ErrorsBtn, DiversityBtn, ResSecBtn, AnswerBtn;

		/// <summary>
		/// Found by id in OnCreate, one per section of the teacher's guide panel.
		/// </summary>
		private TextView 
		StandardTxt, ConceptTxt, 
		InitialTxt, DevelopTxt, FinalTxt, 
		objectivesTxt, ThinkTxt,TeacherInfoTxt, 
		ErrorsTxt, DiversityTxt, ResSecTxt, AnswerTxt;

		private View 
		Linea1, Linea2, Linea3, 
		Linea4, Linea5, Linea6, 
		Linea7, Linea8,Linea9, 
		Linea10 ,Linea11;

		private int img1S5index;

		/// <summary>
		/// Created with the activity, so it already exists when OnCreate starts.
		/// </summary>
		private IxveTor.Classes.myParser parser = new IxveTor.Classes.myParser();

		/// <summary>
		/// Loaded from the app's assets in OnCreate before any view is built.
		/// </summary>
		private Typeface RegularFont;
		#endregion    

		/// <summary>
		/// The steps must stay in order. The XML file is loaded before the loaders, every loader
		/// runs before pageCount is computed, and all views are found before UpdateCurrentPage
		/// draws the first page.
		/// </summary>
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			//Set The View From The Main Axml File
			SetContentView (Resource.Layout.ReadParaCrecer);

			RegularFont = Typeface.CreateFromAsset(this.Assets,"Programa Tutorias Regular.ttf");

			//Parse Extras passed from previews Activity
			string BookDirectoryPosition = Intent.GetStringExtra("BookPosition") ?? "Data not available";
			// A missing extra falls back to a text such as "Data not available". For BookPosition,
			// SelectedPage and ChapterNumber that text later reaches short.Parse or int.Parse,
			// which throws FormatException.
			string Pg = Intent.GetStringExtra("SelectedPage") ?? "Data not available";
			string Library = Intent.GetStringExtra ("BookLocation") ?? "Data Not Avalible";
			string CN = (Intent.GetStringExtra ("ChapterNumber") ?? "Data Not Avalible");
			DisplayMetrics metrics = Resources.DisplayMetrics;

			RelativeLayout rl = (RelativeLayout)FindViewById(Resource.Id.TheMainLayout);
			// Only densities of exactly 2 and 1.5 get extra top padding, 150 and 100 pixels
			// respectively. Any other density keeps the layout's own padding. 1.5 is exact in
			// floating point, so the equality test can match.
			if (metrics.Density == 2)
			{
				rl.SetPadding (0,150,0,0);
			}
			else if (metrics.Density == 1.5)
			{
				rl.SetPadding (0,100,0,0);
			}
			//Find Book By Its Position In The Active Profile
			MyBookMetadata = Activity1.ActiveProfile.lstMyBookMetadata[short.Parse(BookDirectoryPosition)];

			currentChapterNumber  = int.Parse(CN);
			NumberBookChapters = MyBookMetadata.NumberOfChapters;
			// The path is the library string followed by the chapter number and ".xml". For
			// example, library "Libro/Esp/cap" with chapter 3 gives "Libro/Esp/cap3.xml".
			LoadXMLFile (Library + currentChapterNumber.ToString () + ".xml");
			LoadPageSettingsFromXML ();
			LoadRegularContentBoxesFromXML ();
			LoadRegularContentBoxesFromXML ();
			currentPageNumber = int.Parse (Pg);
			LoadGlossaryFromXML ();
			LoadMultimediaElementsFromXML ();
			LoadTeacherFromXML ();
			LoadContentTextFromXML ();
			LoadImagesFromXML ();
			LoadSpecialContextBoxesFromXML ();
			LoadBookExcersicesFromXML ();
			LoadPageStyleAssetsFromXML ();
			// The same "/Esp/" test on the library path decides the guide language further down,
			// so the accordion and the guide always agree.
			LoadAccordionByLanguage (Library.Contains("/Esp/"));

			// This looks up the same view id as rl above and makes the main layout visible once
			// loading is done.
			RelativeLayout MainLayout = (RelativeLayout)FindViewById(Resource.Id.TheMainLayout);
			MainLayout.Visibility = ViewStates.Visible;

			//Get the Number Of Pages In The Book
			pageCount = lstCurrentPageSettings.Count ();

			//Find the navigation buttons from the axml Layout
			btnBack = (ImageButton)FindViewById(Resource.Id.btnLeft);
			btnNext = (ImageButton)FindViewById(Resource.Id.btnRight);

			//Navigation Methods
			btnBack.Click += delegate {
				//Load The Previous Page In The Book
				LoadPreviousPage();
			};
			// The anonymous delegates cannot be removed later. OnCreate runs once per activity
			// instance, so each button gets exactly one handler.
			btnNext.Click += delegate {
				//Load The Next Page In The Book
				LoadNextPage();
			};

			AddMenuFunctionality ();

			// These guide views are found even when the library is not a teacher resource, because
			// the else branch below still needs them in order to hide them.
			GuiasMaestro = FindViewById<RelativeLayout> (Resource.Id.GuiaMaestro);
			BtnMaestroEsp = FindViewById<ImageView> (Resource.Id.TransluscentLayer);
			BtnMaestroIng = FindViewById<ImageView> (Resource.Id.GuiaMaestroIng);
			CerrarGuia = FindViewById<Button> (Resource.Id.CerrarGuiaMaestro);
			Linea1 = FindViewById<View> (Resource.Id.aspectosEstandares);
			Linea2 = FindViewById<View> (Resource.Id.ContextoConceptual);
			Linea3 = FindViewById<View> (Resource.Id.ActIniciacion);
			Linea4 = FindViewById<View> (Resource.Id.ActDesarrollo);
			Linea5 = FindViewById<View> (Resource.Id.ActFinal);
			Linea6 = FindViewById<View> (Resource.Id.ObjetivosDesempeño);
			Linea7 = FindViewById<View> (Resource.Id.PiensaDiferente);
			Linea8 = FindViewById<View> (Resource.Id.InformacionDocente);
			Linea9 = FindViewById<View> (Resource.Id.Recomendaciones);
			Linea10 = FindViewById<View> (Resource.Id.DiversidadPersonas);
			Linea11 = FindViewById<View> (Resource.Id.SeccionRepaso);

			StandardBtn= FindViewById<Button> (Resource.Id.AspectosEstandaresBtn);
			ConceptBtn= FindViewById<Button> (Resource.Id.ContextoConceptualBtn);
			InitialBtn= FindViewById<Button> (Resource.Id.ActividadesIniciacionBtn);
			DevelopBtn= FindViewById<Button> (Resource.Id.ActividadesDesarrolloBtn);
			FinalBtn= FindViewById<Button> (Resource.Id.ActividadesCierreBtn);
			objectivesBtn= FindViewById<Button> (Resource.Id.ObjetivosDesempeñoBtn);
			ThinkBtn= FindViewById<Button> (Resource.Id.PiensaDiferenteBtn);
			TeacherInfoBtn= FindViewById<Button> (Resource.Id.InformacionDocenteBtn);
			ErrorsBtn= FindViewById<Button> (Resource.Id.RecomendacionesBtn);
			DiversityBtn= FindViewById<Button> (Resource.Id.DiversidadPersonasBtn);
			ResSecBtn= FindViewById<Button> (Resource.Id.SeccionRepasoBtn);
			AnswerBtn = FindViewById<Button> (Resource.Id.RespuestasAbiertasBtn);

			StandardTxt = FindViewById<TextView> (Resource.Id.Standard);
			ConceptTxt = FindViewById<TextView> (Resource.Id.Context);
			InitialTxt = FindViewById<TextView> (Resource.Id.Initial);
			DevelopTxt=FindViewById<TextView> (Resource.Id.Develop);
			FinalTxt = FindViewById<TextView> (Resource.Id.Final);
			objectivesTxt = FindViewById<TextView> (Resource.Id.Objectives);
			ThinkTxt = FindViewById<TextView> (Resource.Id.Think);
			TeacherInfoTxt = FindViewById<TextView> (Resource.Id.InfoTeacher);
			ErrorsTxt = FindViewById<TextView> (Resource.Id.Errors);
			DiversityTxt = FindViewById<TextView> (Resource.Id.Diversity);
			ResSecTxt = FindViewById<TextView> (Resource.Id.ResSection);
			AnswerTxt = FindViewById<TextView> (Resource.Id.AnswerTxt);

			// Clearing the background leaves only the text of each section button visible.
			// CerrarGuia is not cleared.
			StandardBtn.SetBackgroundDrawable (null);
			ConceptBtn.SetBackgroundDrawable (null);
			InitialBtn.SetBackgroundDrawable (null);
			DevelopBtn.SetBackgroundDrawable (null);
			FinalBtn.SetBackgroundDrawable (null);
			objectivesBtn.SetBackgroundDrawable (null);
			ThinkBtn.SetBackgroundDrawable (null);
			TeacherInfoBtn.SetBackgroundDrawable (null);
			ErrorsBtn.SetBackgroundDrawable (null);
			DiversityBtn.SetBackgroundDrawable (null);
			ResSecBtn.SetBackgroundDrawable (null);
			AnswerBtn.SetBackgroundDrawable (null);

			// GUIA MAESTRO
			if (Library.Contains ("/Recursos para el docente/")) {
				// Spanish is chosen only when the path contains "/Esp/". Every other path falls to
				// the English branch.
				if (Library.Contains ("/Esp/")) {
					CerrarGuia.Text = "Guía de Maestro";
					BtnMaestroEsp.Visibility = ViewStates.Visible;
					BtnMaestroIng.Visibility = ViewStates.Gone;
					BtnMaestroEsp.Click += BtnMaestro_Click;
				} else {
					CerrarGuia.Text = "Teacher's Guide";
					BtnMaestroIng.Visibility = ViewStates.Visible;
					BtnMaestroEsp.Visibility = ViewStates.Gone;
					BtnMaestroIng.Click += BtnMaestro_Click;
				}
				// This is attached only in the teacher-resource branch, so CerrarGuia has no
				// handler for other libraries.
				CerrarGuia.Click += CerrarGuia_Click;
				// Called only after the guide handlers above are attached.
				maestroBtncontrol ();
			} else {
				// For non-teacher libraries the panel and both guide buttons are hidden, and no
				// click handlers are attached to them.
				GuiasMaestro.Visibility = ViewStates.Gone;
				BtnMaestroIng.Visibility = ViewStates.Gone;
				BtnMaestroEsp.Visibility = ViewStates.Gone;
			}
			
			// Draws the page chosen by currentPageNumber, using the lists filled by the loaders
			// above.
			UpdateCurrentPage();
		}

		/// <summary>
		/// Hides the guide panel and shows BtnMaestroEsp again. It is the reverse of
		/// BtnMaestro_Click, so the two handlers toggle between the panel and its button.
		/// </summary>
		private void CerrarGuia_Click (object sender, EventArgs e)
		{
			BtnMaestroEsp.Visibility = ViewStates.Visible;
			GuiasMaestro.Visibility = ViewStates.Gone;
		}

		/// <summary>
		/// Shows the guide panel and hides BtnMaestroEsp, so the panel replaces its button on
		/// screen.
		/// </summary>
		private void BtnMaestro_Click(object sender, EventArgs e)
		{
			BtnMaestroEsp.Visibility = ViewStates.Gone;
			GuiasMaestro.Visibility = ViewStates.Visible;
		}


		//inflate Galery
		private bool gal=false;
		/// <summary>
		/// These views hold the gallery overlay. gal is its flag and starts false.
		/// </summary>
		private RelativeLayout GalleryLayout;
		private RelativeLayout Arrows;
		private ImageView GalleryImageView;
		private TextView CalceGallery;
		private ImageButton btnNextGallery, btnBackGallery;


		/// <summary>
		/// Page-specific flags, all false when the activity is created.
		/// </summary>
		private bool SP6 = false;
		private bool SP4 = false;
		private bool UC16 = false;
		private bool UC17 = false;
		private bool UC18 = false;
		private bool UC23 = false;
		private bool UC20 = false;
		private bool UC13 = false;
		private bool UC15 = false;
		private bool UC6 = false;
		private bool UC24 = false;
		private bool UC11 = false;
		private bool UC12 = false;
		private bool UC9a = false;
		private bool UC9b = false;
		private bool UC1a = false;
		// The picture views that already carry a gallery handler. The page routines that fill the
		// same contenido15, contenido24 or contenido12 views each have their own flag, so a view
		// they share takes a handler from the first of them only.
		private HashSet<View> galleryViews = new HashSet<View>();
		private bool UC22a = false;
		private bool UC22b = false;
		private bool UC22c = false;
		private bool UC22d = false;
		private bool UC2a = false;
		private bool UC19b = false;
		private bool UC8 = false;
		private bool UC14 = false;

		/// <summary>
		/// These flags start false and, going by their names, mark handlers already attached, so
		/// that repeated page loads do not attach the same handler twice.
		/// </summary>
		private bool imagebuttonAccordionBinded;
		private bool vocabbuttonBinded;
		private bool Cuernobuttonbinded;
		private bool buttonclosedbinded;
		private bool bellasartesbinded;


		//Close  Menu Functions
		private RelativeLayout ExerciseMenu;
		/// <summary>
		/// Part of the exercise menu, together with the two exercise arrow images below.
		/// </summary>
		private RelativeLayout ArrowBlocker1;
		private RelativeLayout ArrowBlocker2;
		private ImageView PreviousExcersise;
		private ImageView NextExcersise;
		/// <summary>
		/// width starts at 80. width1 has no initializer, so it starts at zero.
		/// </summary>
		int width = 80;


		private bool isFirstTime;


		//buttons Binded
		private bool NextRepasoArrowBinded;
		private bool PreviousRepasoArrowBinded;

		private bool isSpecial2;
		int width1;

		/// <summary>
		/// One flag for each of the four left buttons, matching the four lstCurrentPageLeftButton
		/// collections.
		/// </summary>
		private bool Button1Binded;
		private bool Button2Binded;
		private bool Button3Binded;
		private bool Button4Binded;

		private bool nextExerciseBinded;
		private bool previousExersiseBinded;

		/// <summary>
		/// Further page flags, each starting false.
		/// </summary>
		private bool UE5= false;
		private bool UE7= false;
		private bool UC7= false;

		private bool UC5a=false;


		//first time variables
		private bool aper=false;
		/// <summary>
		/// These default to false at creation and, per the comment above, mark the first time each
		/// opening view or button is used.
		/// </summary>
		private bool btn1=false;
		private bool btn2=false;
		private bool btn3=false;
		private bool aper3=false;
		private bool aper3btn1=false;
		private bool aper3btn2=false;
		private bool aper3btn3=false;

		//Check the last button pressed
		private int specialbtnIndex = 0;
		/// <summary>
		/// repasobtnIndex and specialbtnId both start at zero, as specialbtnIndex does.
		/// </summary>
		private int repasobtnIndex = 0;
		private int specialbtnId = 0;
	}



}
