/*
 * Shows one chapter of a textbook as an Android activity, one page at a time, reading the chapter
 * from an XML file on external storage. OnCreate resolves the book and chapter, loads the chapter
 * XML into xdoc, and the Load*FromXML methods turn each page element into per-page lists (text,
 * boxes, images, glossary, teacher guide), indexed by zero-based page number. UpdateCurrentPage
 * takes the current page's slice from every list, hides all page templates, and dispatches on the
 * page's PageStyle to one Update* method that fills its layout; unknown styles fall back to the
 * regular page. The back and next buttons move within the chapter or load the adjacent chapter's
 * file, clearing and rebuilding the lists before a page is shown. A teacher-guide panel is offered
 * only for books under the teacher-resources folder. GetDrawable sizes images embedded in HTML
 * text according to screen density.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using LorraRio.Books.BookModels;
using LorraRio.Models;
using IxveTor.Classes;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using Appracatappra.ActionComponents.ActionTray;

namespace IxveTor.Activities
{
    /// <summary>
    /// Locked to sensor landscape. Implementing Html.IImageGetter lets every Html.FromHtml call
    /// that passes this as its image getter route its img tags through GetDrawable.
    /// </summary>
    [Activity(Label = "Estudios Sociales", Theme = "@style/myTheme", ScreenOrientation=Android.Content.PM.ScreenOrientation.SensorLandscape)]
    public class SocialesBook : Activity, Html.IImageGetter
    {
        #region Class Fields
        //Models
        public BookMetadata MyBookMetadata;
        /// <summary>
        /// Filled by ReloadNoteList with the active profile's annotations whose book title and
        /// chapter match; that method clears it first, so repeated calls do not accumulate
        /// duplicates.
        /// </summary>
        ObservableCollection<Annotation> lstAnnotations = new ObservableCollection<Annotation>();
        /// <summary>
        /// Holds whichever page query LoadContentTextFromXML built last; every page's query is also
        /// appended to lstFileContentText, which is what page rendering reads.
        /// </summary>
        private IEnumerable<ContentText> lstPageContentText;
        /// <summary>
        /// Replaced by UpdateCurrentPage with the current page's settings; until the first call it
        /// is the default instance created here.
        /// </summary>
        BookSettings currentPageSettings = new BookSettings();
        //FieldCollections
        ObservableCollection<BookSettings> lstFilePageSettings = new ObservableCollection<BookSettings>();
        /// <summary>
        /// Each entry is one page's deferred LINQ query, appended in document order, so the entry
        /// index equals the zero-based page number. UpdateCurrentPage reads every one of these
        /// lists at currentPageNumber, so each list needs at least currentPageNumber + 1 entries.
        /// Enumerating an entry re-runs its query over that page's XML element and builds new model
        /// objects each time.
        /// </summary>
        ObservableCollection<IEnumerable<ContentText>> lstFileContentText = new ObservableCollection<IEnumerable<ContentText>>();
        ObservableCollection<IEnumerable<RegContentBox>> lstFileRegContentBoxes = new ObservableCollection<IEnumerable<RegContentBox>>();
        /// <summary>
        /// Unlike the other per-page lists, entries here are concrete List instances filled eagerly
        /// by LoadSpecialContentBoxesFromXML, so each box object is built once at load time.
        /// </summary>
        ObservableCollection<IEnumerable<SpContentBox.ExtendedSpecialBox>> lstFileSpContentBoxes = new ObservableCollection<IEnumerable<SpContentBox.ExtendedSpecialBox>>();
        ObservableCollection<IEnumerable<ImageContent>> lstFileImages = new ObservableCollection<IEnumerable<ImageContent>>();
        ObservableCollection<IEnumerable<Glosary>> lstFileGlosary = new ObservableCollection<IEnumerable<Glosary>>();
        /// <summary>
        /// Set by UpdateBookmarksList to whether the active profile has a bookmark on the current
        /// chapter and page.
        /// </summary>
        bool IsBookmarked;
        Typeface Contentfont;
        Typeface EurostileBold;
        UIActionTray TrayApertura;
        /// <summary>
        /// Hold the most recently decoded bitmaps. Most page methods decode into bmp1 one image at
        /// a time, and each decode replaces the previous reference. PlanDeViaje keeps four pictures
        /// in bmp2 to bmp5, and VidasParaLaHistoria uses bmp1 to bmp3.
        /// </summary>
        Bitmap bmp1;
        Bitmap bmp2;
        Bitmap bmp3;
        Bitmap bmp4;
        Bitmap bmp5;
        /// <summary>
        /// Every text and image path shown on a page passes through parser.ParseForSearch before it
        /// reaches Html.FromHtml or BitmapFactory.
        /// </summary>
        myParser parser = new myParser();
        /// <summary>
        /// Shared decode options. Several page methods set InSampleSize on it, and others decode
        /// with whatever value the last one left. After UpdateInvestigacionHistorica sets 2, a
        /// following Nuestro Mundo page decodes its five images at sample size 2, while the same
        /// page reached after a Vidas page decodes at 1.
        /// </summary>
        BitmapFactory.Options option = new BitmapFactory.Options();
        private ImageButton btnNext;
        private ImageButton btnBack;
        /// <summary>
        /// One-based chapter number. It builds the chapter file name and is compared with
        /// NumberBookChapters to stop at the last chapter.
        /// </summary>
        private int currentChapterNumber;
        private int NumberBookChapters;
        IEnumerable<ContentText> lstCurrentPageContentText;
        IEnumerable<RegContentBox> lstCurrentPageRegContentBox;
        IEnumerable<SpContentBox.ExtendedSpecialBox> lstcurrentPageSpContentBox;
        IEnumerable<Glosary> lstCurrentPageGlosary;
        IEnumerable<ImageContent> lstcurrentPageImages;
        /// <summary>
        /// Folder path that chapter file names such as "03.xml" are appended to. It is also tested
        /// for the "/Esp/" and teacher-resources folder segments to pick the guide label and show
        /// the teacher buttons.
        /// </summary>
        private string myBookLocation;
        /// <summary>
        /// Zero-based index into every per-page list. Toasts and bookmark matching add 1 to get the
        /// number shown to the user.
        /// </summary>
        private int currentPageNumber;
        /// <summary>
        /// The chapter document currently loaded; LoadXML replaces it. Queries built before a
        /// replacement keep reading the document they were built on, which is why the loaders are
        /// re-run after each chapter change.
        /// </summary>
        XDocument xdoc = new XDocument();
        /// <summary>
        /// A deferred query over the PageSettings elements. Each Count() or ElementAt() call
        /// re-runs it and constructs new BookSettings objects.
        /// </summary>
        IEnumerable<BookSettings> lstpageSettings;
        /// <summary>
        /// One entry per TeacherGuide element in document order; BtnMaestroEsp_Click reads it at
        /// currentPageNumber, so guides are expected one per page.
        /// </summary>
        IEnumerable<TeacherContent> lstTeacherContent;
        /// <summary>
        /// Number of PageSettings elements in the loaded chapter, refreshed after each chapter
        /// load; it bounds next and back navigation.
        /// </summary>
        private int pageCount;
        //Teacher content
        private ImageView BtnMaestroEsp;
        private ImageView BtnMaestroIng;
        private RelativeLayout GuiasMaestro;
        private Button CerrarGuia;
        private Button StandardBtn;
        private Button ConceptBtn;
        private Button InitialBtn;
        private Button DevelopBtn;
        private Button FinalBtn;
        private Button objectivesBtn;
        private Button ThinkBtn;
        private Button TeacherInfoBtn;
        private Button ErrorsBtn;
        private TextView StandardTxt;
        private TextView ConceptTxt;
        private TextView InitialTxt;
        private TextView DevelopTxt;
        private TextView FinalTxt;
        private TextView objectivesTxt;
        private TextView ThinkTxt;
        private TextView TeacherInfoTxt;
        private TextView ErrorsTxt;
        private View Linea1;
        private View Linea2;
        private View Linea3;
        private View Linea4;
        private View Linea5;
        /// <summary>
        /// Becomes true once maestroBtncontrol has attached the section toggles, so reopening the
        /// guide does not attach a second set.
        /// </summary>
        private bool unavez;
        /// <summary>
        /// Click handler currently attached to each reused page view, keyed by view id.
        /// </summary>
        private Dictionary<int, EventHandler> clickHandlers = new Dictionary<int, EventHandler>();

        #endregion
        /// <summary>
        /// The order of steps is load-bearing: the position must be known before the chapter file
        /// name is built, every loader must have filled its list before UpdateCurrentPage indexes
        /// them, and pageCount needs lstpageSettings. The teacher views are found before
        /// UpdateCurrentPage because it changes BtnMaestroEsp and GuiasMaestro.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Create your application here
            SetContentView(Resource.Layout.EduMaterialBook);
            // Fonts are loaded from assets once per activity. EurostileBold is used for titles and
            // tabs, Contentfont for body text.
            EurostileBold = Typeface.CreateFromAsset(this.Assets, "Impact.ttf");
            Contentfont = Typeface.CreateFromAsset(this.Assets, "frutiger-lt-45-light-1361546693.ttf");
            // Both extras arrive as strings. When a flag below is not set, these fallback texts
            // reach int.Parse and throw FormatException, so the starting intent must carry both
            // values.
            string pageNumber = Intent.GetStringExtra("SelectedPage") ?? "Data not available";
            string chapterNumber = Intent.GetStringExtra("ChapterNumber") ?? "Data Not Avalible";
            AddMenuFunctionality();
            // The email button sets MainLoadedActivity.email before this activity is restarted,
            // and fontSizeChanged is set outside this class. Either flag makes the position come
            // from the static Page and Chapter fields instead of the extras. Both flags are
            // cleared here, so the next OnCreate reads the intent again.
            if (MainLoadedActivity.email == true || MainLoadedActivity.fontSizeChanged == true){
                currentPageNumber = MainLoadedActivity.Page;
                currentChapterNumber = MainLoadedActivity.Chapter;
                MainLoadedActivity.email = false;
                MainLoadedActivity.fontSizeChanged = false;}
            else{
                currentPageNumber = int.Parse(pageNumber);
                currentChapterNumber = int.Parse(chapterNumber);}

            btnBack = this.FindViewById<ImageButton>(Resource.Id.backBtn);
            btnNext = this.FindViewById<ImageButton>(Resource.Id.nextBtn);

            // Both handlers are attached once per activity instance; navigation never re-wires
            // them.
            btnBack.Click += (c, d) =>
            {
                LoadPreviousPage();
            };
            btnNext.Click += (c, d) =>
            {
                LoadNextPage();
            };

            // Index into the active profile's book metadata list, parsed as a short; a missing
            // extra leaves the fallback text, which short.Parse rejects.
            string index = Intent.GetStringExtra("BookPosition") ?? "Data not available";

            string chapterpath = String.Empty;

            myBookLocation = Activity1.ActiveProfile.lstMyBookMetadata[short.Parse(index)].BookLocation;
            // The stored location's prefix is rewritten to a folder under external storage; a
            // location without that prefix passes through unchanged.
            myBookLocation = myBookLocation.Replace("ms-appdata:///local/", Android.OS.Environment.ExternalStorageDirectory.Path + "/.ValreTra/");
            MyBookMetadata = Activity1.ActiveProfile.lstMyBookMetadata[short.Parse(index)];
            NumberBookChapters = MyBookMetadata.NumberOfChapters;
            // Single-digit chapters are zero-padded: chapter 3 becomes "03.xml", chapter 12 stays
            // "12.xml". Next and back navigation build names the same way.
            if (currentChapterNumber <= 9)
            {
                chapterpath = "0" + currentChapterNumber.ToString() + ".xml";
            }
            else
            {
                chapterpath = currentChapterNumber.ToString() + ".xml";
            }
            // LoadXML builds the page settings query and the content text lists; the following
            // loaders append the remaining per-page lists from the same document.
            LoadXML(myBookLocation + chapterpath);
            LoadGlosaryFromXML();
            #region Teacher content
            LoadTeacherFromXML();
            #endregion
            LoadRegularContentBoxesFromXML();
            LoadImagesFromXML();
            // At this point UpdateCurrentPage has not run, so currentPageSettings is still the
            // instance from the field initializer when annotations are filtered by chapter.
            ReloadNoteList();
            LoadSpecialContentBoxesFromXML();
            LoadPageSettingsFromXML();
            // LoadPageSettingsFromXML rebuilds the same query LoadXML already built; Count() then
            // enumerates it, so a PageSettings element missing a child surfaces here as an
            // exception.
            pageCount = lstpageSettings.Count();
            #region Teacher Content Control Variables
            GuiasMaestro = FindViewById<RelativeLayout>(Resource.Id.GuiasMaestro);
            BtnMaestroEsp = FindViewById<ImageView>(Resource.Id.BtnMaestroEsp);
            BtnMaestroIng = FindViewById<ImageView>(Resource.Id.BtnMaestroIng);
            CerrarGuia = FindViewById<Button>(Resource.Id.CerrarTeacherGuide);
            // The guide header text follows the book's language folder: "/Esp/" in the path
            // selects the Spanish label, anything else the English one.
            if (myBookLocation.Contains("/Esp/"))
            {CerrarGuia.Text = "Guía de Maestro";}
            else
            {CerrarGuia.Text = "Teacher's Guide";}

            // Renders the starting page. It needs every per-page list filled above and the teacher
            // views just found.
            UpdateCurrentPage();
            #endregion
            #region Teacher Content Access Only Allowed in Recursos para El Docente(ED Materials)
            // Teacher buttons appear only for books under the teacher-resources folder; the
            // language folder picks which of the two is shown. Other books hide the panel and both
            // buttons.
            if (myBookLocation.Contains("/Recursos para el docente/"))
            {
                if (myBookLocation.Contains("/Esp/"))
                {
                    BtnMaestroEsp.Visibility = ViewStates.Visible;
                    BtnMaestroIng.Visibility = ViewStates.Gone;
                }
                else
                {
                    BtnMaestroIng.Visibility = ViewStates.Visible;
                    BtnMaestroEsp.Visibility = ViewStates.Gone;
                }
            }
            else
            {
                GuiasMaestro.Visibility = ViewStates.Gone;
                BtnMaestroIng.Visibility = ViewStates.Gone;
                BtnMaestroEsp.Visibility = ViewStates.Gone;
            }

            #endregion
            #region Teacher Content Control Views
            //View Location
            Linea1 = FindViewById<View>(Resource.Id.Linea1);
            Linea2 = FindViewById<View>(Resource.Id.Linea2);
            Linea3 = FindViewById<View>(Resource.Id.Linea3);
            Linea4 = FindViewById<View>(Resource.Id.Linea4);
            Linea5 = FindViewById<View>(Resource.Id.Linea5);
            //Button Location
            StandardBtn = FindViewById<Button>(Resource.Id.StandardBtn);
            ConceptBtn = FindViewById<Button>(Resource.Id.ConceptBtn);
            InitialBtn = FindViewById<Button>(Resource.Id.InitialBtn);
            DevelopBtn = FindViewById<Button>(Resource.Id.DevelopBtn);
            FinalBtn = FindViewById<Button>(Resource.Id.FinalBtn);
            objectivesBtn = FindViewById<Button>(Resource.Id.objectivesBtn);
            ThinkBtn = FindViewById<Button>(Resource.Id.ThinkBtn);
            TeacherInfoBtn = FindViewById<Button>(Resource.Id.TeacherInfoBtn);
            ErrorsBtn = FindViewById<Button>(Resource.Id.ErrorsBtn);
            //TextView Location
            StandardTxt = FindViewById<TextView>(Resource.Id.StandardTxt);
            ConceptTxt = FindViewById<TextView>(Resource.Id.ConceptTxt);
            InitialTxt = FindViewById<TextView>(Resource.Id.InitialTxt);
            DevelopTxt = FindViewById<TextView>(Resource.Id.DevelopTxt);
            FinalTxt = FindViewById<TextView>(Resource.Id.FinalTxt);
            objectivesTxt = FindViewById<TextView>(Resource.Id.objectivesTxt);
            ThinkTxt = FindViewById<TextView>(Resource.Id.ThinkTxt);
            TeacherInfoTxt = FindViewById<TextView>(Resource.Id.TeacherInfoTxt);
            ErrorsTxt = FindViewById<TextView>(Resource.Id.ErrorsTxt);
            //Clear Teacher Content Button Background
            StandardBtn.SetBackgroundDrawable(null);
            ConceptBtn.SetBackgroundDrawable(null);
            InitialBtn.SetBackgroundDrawable(null);
            DevelopBtn.SetBackgroundDrawable(null);
            FinalBtn.SetBackgroundDrawable(null);
            objectivesBtn.SetBackgroundDrawable(null);
            ThinkBtn.SetBackgroundDrawable(null);
            TeacherInfoBtn.SetBackgroundDrawable(null);
            ErrorsBtn.SetBackgroundDrawable(null);
            //Threshold Buttons
            CerrarGuia.Click += new EventHandler(CerrarGuia_Click);
            #region Teacher Content Buttons Threshold
            BtnMaestroEsp.Click += new EventHandler(BtnMaestroEsp_Click);
            BtnMaestroIng.Click += new EventHandler(BtnMaestroEsp_Click);
           
            #endregion
            #endregion
        }
         #region OnCreate HelperMethod
        /// <summary>
        /// Hides the guide panel, shows BtnMaestroEsp again, and resets the five section buttons to
        /// the unselected colors the toggles use. The section texts are left as they are; the next
        /// open hides them through btnMaestrogone.
        /// </summary>
        private void CerrarGuia_Click(object sender, EventArgs e)
        {
            BtnMaestroEsp.Visibility = ViewStates.Visible;
            GuiasMaestro.Visibility = ViewStates.Gone;
            //Background colors reset
            StandardBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
            StandardBtn.SetTextColor(Android.Graphics.Color.Black);
            ConceptBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
            ConceptBtn.SetTextColor(Android.Graphics.Color.Black);
            InitialBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
            InitialBtn.SetTextColor(Android.Graphics.Color.Black);
            DevelopBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
            DevelopBtn.SetTextColor(Android.Graphics.Color.Black);
            FinalBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
            FinalBtn.SetTextColor(Android.Graphics.Color.Black);
        }
        /// <summary>
        /// Opens the teacher guide for the current page. It hides every section, attaches the
        /// toggles on first use, shows the panel, sets the section titles, and makes a section's
        /// button and separator line visible only when its paragraph is non-blank after Trim. The
        /// texts themselves stay hidden until their button is toggled.
        /// </summary>
        private void BtnMaestroEsp_Click(object sender, EventArgs e)
        {
            //Elimina los botones del maestro del libro
            btnMaestrogone();
            //Llama a la comprobacion de clicks en los botones del maestro
            if (unavez==false)
            { maestroBtncontrol(); unavez = true; }
            //Vuelve Invisible este boton y visible los demas
            BtnMaestroEsp.Visibility =ViewStates.Gone;
            GuiasMaestro.Visibility = ViewStates.Visible;
            //Background colors reset
            StandardBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
            StandardBtn.SetTextColor(Android.Graphics.Color.Black);
            ConceptBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
            ConceptBtn.SetTextColor(Android.Graphics.Color.Black);
            InitialBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
            InitialBtn.SetTextColor(Android.Graphics.Color.Black);
            DevelopBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
            DevelopBtn.SetTextColor(Android.Graphics.Color.Black);
            FinalBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
            FinalBtn.SetTextColor(Android.Graphics.Color.Black);

            //Carga los textos de la guia para el maestro
            StandardBtn.Text = lstTeacherContent.ElementAt(0).Standards.Title;
            ConceptBtn.Text = lstTeacherContent.ElementAt(0).Concepts.Title;
            InitialBtn.Text = lstTeacherContent.ElementAt(currentPageNumber).InitialText.Title;
            DevelopBtn.Text = lstTeacherContent.ElementAt(currentPageNumber).DevelopText.Title;
            FinalBtn.Text = lstTeacherContent.ElementAt(currentPageNumber).FinalText.Title;

            //Activa y carga la el texto del estandar
            if (lstTeacherContent.ElementAt(currentPageNumber).Standards.ParagraphText.Trim() != string.Empty)
            {
                StandardBtn.Visibility = ViewStates.Visible;
                Linea1.Visibility = ViewStates.Visible;
                // Passing this as the image getter sends any img tag in the guide text to
                // GetDrawable.
                StandardTxt.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstTeacherContent.ElementAt(currentPageNumber).Standards.ParagraphText,"estudios sociales"), this, null);
                
            }

            //Activa y carga el texto del concepto
            if (lstTeacherContent.ElementAt(currentPageNumber).Concepts.ParagraphText.Trim() != string.Empty)
            {
                ConceptBtn.Visibility = ViewStates.Visible;
                Linea2.Visibility = ViewStates.Visible;
                ConceptTxt.TextFormatted =
                    Html.FromHtml(parser.ParseForSearch(lstTeacherContent.ElementAt(currentPageNumber).Concepts.ParagraphText,"estudios sociales"),
                    this, null);
            }

            //Activa y carga el texto del inicio
            if (lstTeacherContent.ElementAt(currentPageNumber).InitialText.ParagraphText.Trim() != string.Empty)
            {
                InitialBtn.Visibility = ViewStates.Visible;
                Linea3.Visibility = ViewStates.Visible;
                InitialTxt.TextFormatted =
                    Html.FromHtml(parser.ParseForSearch(lstTeacherContent.ElementAt(currentPageNumber).InitialText.ParagraphText,"estudios sociales"),
                    this, null);
            }

            //Activa y carga el texto del desarrollo
            if (lstTeacherContent.ElementAt(currentPageNumber).DevelopText.ParagraphText.Trim() != string.Empty)
            {
                DevelopBtn.Visibility = ViewStates.Visible;
                Linea4.Visibility = ViewStates.Visible;
                DevelopTxt.TextFormatted =
                    Html.FromHtml(parser.ParseForSearch(lstTeacherContent.ElementAt(currentPageNumber).DevelopText.ParagraphText,"estudios sociales"),
                    this, null);
            }

            //Activa y carga el texto del cierre
            if (lstTeacherContent.ElementAt(currentPageNumber).FinalText.ParagraphText.Trim() != string.Empty)
            {
                FinalBtn.Visibility = ViewStates.Visible;
                Linea5.Visibility = ViewStates.Visible;
                FinalTxt.TextFormatted =
                    Html.FromHtml(parser.ParseForSearch(lstTeacherContent.ElementAt(currentPageNumber).FinalText.ParagraphText,"estudios sociales"),
                    this, null);
            }
        }
        /// <summary>
        /// Attaches one toggle to each of the five section buttons. Each toggle reads its text
        /// view's visibility as state: Gone means closed, so a click paints the button, whitens its
        /// text and shows the section; any other state hides it again. It must run only once: with
        /// two handlers attached, each click would toggle twice and leave the section unchanged.
        /// </summary>
        public void maestroBtncontrol()
        {
            //Se hace visible el texto Estandar relacionado con el boton que se clickea y se esconde cualquiera de los demas textos 
            StandardBtn.Click += (c, d) =>
            {

                // Only Gone takes the open branch; Invisible or Visible both take the close
                // branch.
                if (StandardTxt.Visibility == ViewStates.Gone)
                {
                    //Estandar
                   
                    StandardBtn.SetBackgroundColor(Android.Graphics.Color.ParseColor("#004A8F"));
                    StandardBtn.SetTextColor(Android.Graphics.Color.White);
                    StandardTxt.Visibility = ViewStates.Visible;
                    
                }
                else
                {
                    StandardBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
                    StandardBtn.SetTextColor(Android.Graphics.Color.Black);
                    StandardTxt.Visibility = ViewStates.Gone;
                }
            };
            //Concepto
            ConceptBtn.Click += (c, d) =>
            {

                if (ConceptTxt.Visibility == ViewStates.Gone)
                {
                    ConceptBtn.SetBackgroundColor(Android.Graphics.Color.ParseColor("#004A8F"));
                    ConceptBtn.SetTextColor(Android.Graphics.Color.White);
                    ConceptTxt.Visibility = ViewStates.Visible;
                    
                }
                else
                {
                    ConceptBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
                    ConceptBtn.SetTextColor(Android.Graphics.Color.Black);
                    ConceptTxt.Visibility = ViewStates.Gone;
                }
            };
            //Inicio
            InitialBtn.Click += (c, d) =>
            {

                if (InitialTxt.Visibility == ViewStates.Gone)
                {
                    InitialBtn.SetBackgroundColor(Android.Graphics.Color.ParseColor("#004A8F"));
                    InitialBtn.SetTextColor(Android.Graphics.Color.White);
                    InitialTxt.Visibility = ViewStates.Visible;

                }
                else
                {
                    InitialBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
                    InitialBtn.SetTextColor(Android.Graphics.Color.Black);
                    InitialTxt.Visibility = ViewStates.Gone;
                }
            };
            //Desafio
            DevelopBtn.Click += (c, d) =>
            {

                if (DevelopTxt.Visibility == ViewStates.Gone)
                {
                    DevelopBtn.SetBackgroundColor(Android.Graphics.Color.ParseColor("#004A8F"));
                    DevelopBtn.SetTextColor(Android.Graphics.Color.White);
                    DevelopTxt.Visibility = ViewStates.Visible;

                }
                else
                {
                    DevelopBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
                    DevelopBtn.SetTextColor(Android.Graphics.Color.Black);
                    DevelopTxt.Visibility = ViewStates.Gone;
                }
            };
            //Cierre
            FinalBtn.Click += (c, d) =>
            {

                if (FinalTxt.Visibility == ViewStates.Gone)
                {
                    FinalBtn.SetBackgroundColor(Android.Graphics.Color.ParseColor("#004A8F"));
                    FinalBtn.SetTextColor(Android.Graphics.Color.White);
                    FinalTxt.Visibility = ViewStates.Visible;

                }
                else
                {
                    FinalBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
                    FinalBtn.SetTextColor(Android.Graphics.Color.Black);
                    FinalTxt.Visibility = ViewStates.Gone;
                }
            };
        }

        //Remueve los botones de los contenidos del panel maestro y los respectivos views
        public void btnMaestrogone()
        {
            StandardBtn.Visibility =  ViewStates.Gone;
            ConceptBtn.Visibility =  ViewStates.Gone;
            InitialBtn.Visibility =  ViewStates.Gone;
            DevelopBtn.Visibility =  ViewStates.Gone;
            FinalBtn.Visibility =  ViewStates.Gone;
            objectivesBtn.Visibility = ViewStates.Gone;
            ThinkBtn.Visibility = ViewStates.Gone;
            TeacherInfoBtn.Visibility =  ViewStates.Gone;
            ErrorsBtn.Visibility =  ViewStates.Gone;
            StandardTxt.Visibility =  ViewStates.Gone;            
            ConceptTxt.Visibility =  ViewStates.Gone;            
            InitialTxt.Visibility =  ViewStates.Gone;            
            DevelopTxt.Visibility =  ViewStates.Gone;            
            FinalTxt.Visibility =  ViewStates.Gone;            
            objectivesTxt.Visibility = ViewStates.Gone;
            ThinkTxt.Visibility = ViewStates.Gone;
            TeacherInfoTxt.Visibility =  ViewStates.Gone;            
            ErrorsTxt.Visibility =  ViewStates.Gone;
            Linea1.Visibility = ViewStates.Gone;
            Linea2.Visibility = ViewStates.Gone;
            Linea3.Visibility = ViewStates.Gone;
            Linea4.Visibility = ViewStates.Gone;
            Linea5.Visibility = ViewStates.Gone;
        }
        #endregion     
        #region No UI Methods

        /// <summary>
        /// Moves one page back, or to the last page of the previous chapter when already on the
        /// first page. On the first page of chapter 1 it does nothing.
        /// </summary>
        private void LoadPreviousPage()
        {
            // A full managed collection is forced on every page turn, before the next page's
            // bitmaps are decoded.
            System.GC.Collect();
            // Runs for indexes 1 through pageCount - 1. From index 3 it moves to 2 and the toast
            // reads "Back 3", the one-based number of the new page. Index 0 falls to the chapter
            // branch.
            if (currentPageNumber < pageCount && currentPageNumber > 0)
            {
                currentPageNumber--;
                var curPN = currentPageNumber + 1;
                Toast.MakeText(this, "Back " + curPN, ToastLength.Short).Show();
                UpdateCurrentPage();
            }
            else if(currentChapterNumber > 1)
            {
                string actualPath = String.Empty;
                // The previous chapter's path starts from myBookLocation passed through
                // ParseForSearch, whereas LoadNextPage appends the file name to myBookLocation
                // directly.
                myParser parse = new myParser();
                currentChapterNumber--;
                if (currentChapterNumber <= 9)
                {
                    actualPath = parse.ParseForSearch(myBookLocation, "Espanol") + "0" + currentChapterNumber.ToString() + ".xml";
                }
                else
                {
                    actualPath = parse.ParseForSearch(myBookLocation, "Espanol") + currentChapterNumber.ToString() + ".xml";
                }

                // The clears run after LoadXML, so the content text LoadXML appended is discarded
                // and loaded again below. lstpageSettings and lstTeacherContent are reassigned
                // rather than appended to, so they need no clearing.
                LoadXML(actualPath);
                lstFileContentText.Clear();
                lstFileGlosary.Clear();
                lstFileImages.Clear();
                lstFilePageSettings.Clear();
                lstFileRegContentBoxes.Clear();
                lstFileSpContentBoxes.Clear();

                currentPageNumber = 0;

                LoadPageSettingsFromXML();
                LoadContentTextFromXML();                
                LoadRegularContentBoxesFromXML();
                LoadSpecialContentBoxesFromXML();
                LoadImagesFromXML();
                LoadGlosaryFromXML();
                LoadTeacherFromXML();
                // Lands on the last page of the previous chapter: a chapter with 12 pages gives
                // index 11, shown to the user as page 12.
                pageCount = lstpageSettings.Count();
                currentPageNumber = pageCount - 1;
                UpdateCurrentPage();
            }
        }
        /// <summary>
        /// Moves one page forward, or to the first page of the next chapter from the last page. On
        /// the last page of the last chapter nothing happens.
        /// </summary>
        private void LoadNextPage()
        {
            System.GC.Collect();
            // With pageCount 10, index 8 moves to 9 and the toast reads "Next 10". At index 9 the
            // chapter branch runs instead.
            if (currentPageNumber < pageCount - 1)
            {

                currentPageNumber++;
                var curPN = currentPageNumber + 1;
                Toast.MakeText(this, "Next " + curPN, ToastLength.Short).Show();
                UpdateCurrentPage();
            }
            else if (currentChapterNumber < NumberBookChapters)
            {
                // The chapter is incremented before the file name is built, so leaving chapter 9
                // loads "10.xml".
                currentChapterNumber++;
                string actualPath = String.Empty;
                if (currentChapterNumber <= 9)
                {
                    actualPath = myBookLocation  + "0" + currentChapterNumber.ToString() + ".xml";
                }
                else
                {
                    actualPath = myBookLocation  + currentChapterNumber.ToString() + ".xml";
                }

                // Same order as in LoadPreviousPage: the clears follow LoadXML, so the lists are
                // rebuilt only from the new document.
                LoadXML(actualPath);
                lstFileContentText.Clear();
                lstFileGlosary.Clear();
                lstFileImages.Clear();
                lstFilePageSettings.Clear();
                lstFileRegContentBoxes.Clear();
                lstFileSpContentBoxes.Clear();

                LoadPageSettingsFromXML();
                LoadContentTextFromXML();
                LoadRegularContentBoxesFromXML();
                LoadSpecialContentBoxesFromXML();
                LoadImagesFromXML();
                LoadGlosaryFromXML();
                LoadTeacherFromXML();


                currentPageNumber = 0;

                LoadPageSettingsFromXML();
                LoadContentTextFromXML();
                LoadImagesFromXML();
                LoadGlosaryFromXML();
                LoadTeacherFromXML();

                // pageCount is refreshed from the new chapter before rendering, so the next bounds
                // checks use the new chapter's length.
                pageCount = lstpageSettings.Count();
                UpdateCurrentPage();
            }
        }
        /// <summary>
        /// XDocument.Load reads the whole file synchronously and throws when it is missing or not
        /// well-formed XML. Replacing xdoc alone changes nothing on screen; the two calls rebuild
        /// the settings query and append the content text, and callers load the other lists.
        /// </summary>
        private void LoadXML(string path)
        {
            xdoc = XDocument.Load(path);
            LoadPageSettingsFromXML();
            LoadContentTextFromXML();
        }
        #region Page Settings
        /// <summary>
        /// Builds one BookSettings per PageSettings element, in document order, so element n is
        /// page n. The query is deferred: a missing child makes Element(...) return null, and
        /// .Value then throws when the query is enumerated, not here.
        /// </summary>
        private void LoadPageSettingsFromXML()
        {
            lstpageSettings =
                    from Pages in xdoc.Descendants("PageSettings")
                    select new BookSettings(
                        Pages.Element("BookName").Value,
                        Pages.Element("PageTitle").Value,
                        Pages.Element("TitleLetter").Value,
                        Pages.Element("Epigraph").Value,
                        Pages.Element("FundamentoPedagogico").Value,
                        Pages.Element("DigitalPageNumber").Value,
                        Pages.Element("TextbookPageStart").Value,
                        Pages.Element("TextbookPageEnd").Value,
                        Pages.Element("Chapter").Value,
                        Pages.Element("Grado").Value,
                        Pages.Element("Materia").Value,
                        Pages.Element("ContentType").Value,
                        Pages.Element("PageStyle").Value,
                        Pages.Element("NumberImages").Value,
                        Pages.Element("NumberTitles").Value,
                        Pages.Element("NumberGlosaryWords").Value,
                        Pages.Element("Language").Value
                    );
        }
        #endregion
        #region ContentTextboxes
        /// <summary>
        /// Appends one deferred query per PageContentTextList element; it never clears
        /// lstFileContentText, so running it twice on the same document without clearing would give
        /// that list two entries for every page.
        /// </summary>
        private void LoadContentTextFromXML()
        {
            foreach (var page in xdoc.Descendants("PageContentTextList"))
            {
                lstPageContentText =
                        from cBox in page.Descendants("ContentText")
                        select new ContentText(
                        cBox.Element("Id").Value,
                        cBox.Element("Title").Value,
                        cBox.Element("IsSubtitle").Value,
                        cBox.Element("ParagraphText").Value
                        );
                lstFileContentText.Add(lstPageContentText);
            }
        }
        #endregion
        #region Glosary Section
        /// <summary>
        /// Appends one deferred query per PageGlosaryList element, mapping each entry's word,
        /// definition and both page numbers to the four-value Glosary constructor.
        /// </summary>
        private void LoadGlosaryFromXML()
        {
            foreach (var page in xdoc.Descendants("PageGlosaryList"))
            {
                var lstPageGlosary =
                        from glo in page.Descendants("Glosary")
                        select new Glosary(
                        glo.Element("GlosaryWord").Value,
                        glo.Element("Definition").Value,
                        glo.Element("TextbookPageNumber").Value,
                        glo.Element("DigitalPageNumber").Value
                        );
                 lstFileGlosary.Add(lstPageGlosary);
            }
        }
        #endregion
        #region Teacher Guide
        /// <summary>
        /// Builds one TeacherContent per TeacherGuide element from the first Id, Title, IsSubtitle
        /// and ParagraphText under its Standards, Concepts, InitialText, DevelopText and FinalText
        /// sections. First() throws when a section or child is missing, and the catch turns any
        /// such failure into an empty TeacherContent, so one incomplete section drops all five.
        /// Because the Select is deferred, the try runs each time ElementAt enumerates the query.
        /// </summary>
        private void LoadTeacherFromXML()
        {
            lstTeacherContent =
                    xdoc.Descendants("TeacherGuide").Select(teachersguide =>
                    {
                        try
                        {
                            return new TeacherContent(
                                 new ContentText(
                                    teachersguide.Descendants("Standards").Elements("Id").First().Value,
                                    teachersguide.Descendants("Standards").Elements("Title").First().Value,
                                    teachersguide.Descendants("Standards").Elements("IsSubtitle").First().Value,
                                    teachersguide.Descendants("Standards").Elements("ParagraphText").First().Value
                                ),
                                 new ContentText(
                                    teachersguide.Descendants("Concepts").Elements("Id").First().Value,
                                    teachersguide.Descendants("Concepts").Elements("Title").First().Value,
                                    teachersguide.Descendants("Concepts").Elements("IsSubtitle").First().Value,
                                    teachersguide.Descendants("Concepts").Elements("ParagraphText").First().Value
                                ),
                                new ContentText(
                                    teachersguide.Descendants("InitialText").Elements("Id").First().Value,
                                    teachersguide.Descendants("InitialText").Elements("Title").First().Value,
                                    teachersguide.Descendants("InitialText").Elements("IsSubtitle").First().Value,
                                    teachersguide.Descendants("InitialText").Elements("ParagraphText").First().Value
                                ),
                                 new ContentText(
                                    teachersguide.Descendants("DevelopText").Elements("Id").First().Value,
                                    teachersguide.Descendants("DevelopText").Elements("Title").First().Value,
                                    teachersguide.Descendants("DevelopText").Elements("IsSubtitle").First().Value,
                                    teachersguide.Descendants("DevelopText").Elements("ParagraphText").First().Value
                                ),
                                 new ContentText(
                                    teachersguide.Descendants("FinalText").Elements("Id").First().Value,
                                    teachersguide.Descendants("FinalText").Elements("Title").First().Value,
                                    teachersguide.Descendants("FinalText").Elements("IsSubtitle").First().Value,
                                    teachersguide.Descendants("FinalText").Elements("ParagraphText").First().Value
                                )
                                );
                        }
                        catch
                        {
                            return new TeacherContent();
                        }
                    });
        }
        #endregion
        #region Image Content
        /// <summary>
        /// Appends one deferred query per PageImageContentList element; each image carries its id,
        /// path, caption and thumbnail path.
        /// </summary>
        private void LoadImagesFromXML()
        {
            foreach (var page in xdoc.Descendants("PageImageContentList"))
            {
                var lstPageImagelst =
                        from img in page.Descendants("ImageContent")
                        select new ImageContent(
                        img.Element("Id").Value,
                        img.Element("ImgUri").Value,
                        img.Element("Calce").Value,
                        img.Element("ImgThumbUri").Value
                        );
                lstFileImages.Add(lstPageImagelst);
            }
        }
        #endregion
        #region Regular Content Boxes
        /// <summary>
        /// Appends one deferred query per PageRgCBoxesList element; each box carries id, title,
        /// title letter, subtitle, paragraph and style.
        /// </summary>
        private void LoadRegularContentBoxesFromXML()
        {
            foreach (var page in xdoc.Descendants("PageRgCBoxesList"))
            {
                var lstPageRegularContentlst =
                        from cBox in page.Descendants("RgCBox")
                        select new RegContentBox(
                        cBox.Element("Id").Value,
                        cBox.Element("Title").Value,
                        cBox.Element("TitleLetter").Value,
                        cBox.Element("Subtitle").Value,
                        cBox.Element("ParagraphText").Value,
                        cBox.Element("Style").Value);
                lstFileRegContentBoxes.Add(lstPageRegularContentlst);
            }
        }
        #endregion
        /// <summary>
        /// Keeps the profile's annotations for this book and chapter. The chapter test compares
        /// strings, so BookChapter 3 matches a ChapterNumber of "3" but not "03".
        /// </summary>
        private void ReloadNoteList()
        {
            lstAnnotations.Clear();
            foreach (Annotation item in Activity1.ActiveProfile.lstMyAnnotations)
            {
                if (item.BookTitle == MyBookMetadata.Title)
                {
                    if (item.BookChapter.ToString() == currentPageSettings.ChapterNumber)
                    {
                        lstAnnotations.Add(item);
                    }
                }
            }
        }
        #region Special Content Boxes
        /// <summary>
        /// Builds each page's special boxes eagerly, choosing the constructor from the value of the
        /// element's first attribute, whatever its name: "ExtendedSpecialBox" selects the
        /// constructor that also reads the seven extra fields, and any other value takes the
        /// default branch. An element without attributes is treated as "Normal".
        /// </summary>
        private void LoadSpecialContentBoxesFromXML()
        {
            List<SpContentBox.ExtendedSpecialBox> dataList = new List<SpContentBox.ExtendedSpecialBox>();
            foreach (var page in xdoc.Descendants("PageSpCBoxesList"))
            {
                // A fresh list per page keeps each page's boxes separate; a missing child element
                // throws here, while the chapter loads.
                dataList = new List<SpContentBox.ExtendedSpecialBox>();
                foreach (var item in page.Descendants("SpCBox"))
                {
                    //Determinamos el Style
                    string docType = item.FirstAttribute == null ? "Normal" : item.FirstAttribute.Value;
                    SpContentBox.ExtendedSpecialBox current;
                    switch (docType)
                    {
                        case "ExtendedSpecialBox":
                            current =
                                new SpContentBox.ExtendedSpecialBox(
                                        item.Element("Id").Value,
                                        item.Element("Title").Value,
                                        item.Element("TitleLetter").Value,
                                        item.Element("Subtitle").Value,
                                        item.Element("ParagraphText").Value,
                                        item.Element("Style").Value,
                                        item.Element("ImgUri1").Value,
                                        item.Element("Calce1").Value,
                                        item.Element("ImgUri2").Value,
                                        item.Element("Calce2").Value,
                                        item.Element("SpecialBoolA").Value,
                                        item.Element("SpecialBoolB").Value,
                                        item.Element("SpecialStringA").Value,
                                        item.Element("SpecialStringB").Value,
                                        item.Element("SpecialValueA").Value,
                                        item.Element("SpecialValueB").Value, item.Element("TemplateOrientation").Value);
                            break;

                        default:
                            current =
                                new SpContentBox.ExtendedSpecialBox(
                                        item.Element("Id").Value,
                                        item.Element("Title").Value,
                                        item.Element("TitleLetter").Value,
                                        item.Element("Subtitle").Value,
                                        item.Element("ParagraphText").Value,
                                        item.Element("Style").Value,
                                        item.Element("ImgUri1").Value,
                                        item.Element("Calce1").Value,
                                        item.Element("ImgUri2").Value,
                                        item.Element("Calce2").Value);
                            break;
                    }
                    dataList.Add(current);
                }
                // A page element with no SpCBox children still adds an empty list, which keeps the
                // page indexes aligned with the other lists.
                lstFileSpContentBoxes.Add(dataList);
            }
        }
        #endregion

        //End Methods
        #endregion
        #region Open Bitmap
        public Drawable GetDrawable(string source)
        {
            // Html.FromHtml calls this for each img tag, with the tag's src as source. The file is
            // decoded at full size, wrapped as the single level-0 entry of a LevelListDrawable,
            // and the bounds set below decide the size the image takes in the text.
            DisplayMetrics displayMetrics = this.Resources.DisplayMetrics;
            BitmapFactory.Options bmOptions = new BitmapFactory.Options();
            bmOptions.InSampleSize =1;
            bmOptions.InScaled = true;
            LevelListDrawable dr = new LevelListDrawable();
            // The source is used as a file path.
            Bitmap bmp = BitmapFactory.DecodeFile(source, bmOptions);
            Drawable d = new BitmapDrawable(this.Resources, bmp);

            // Exact float comparison, so a density such as 2.0000001 or 1.5 matches neither scaled
            // branch and keeps its intrinsic size.
            if (displayMetrics.Density == ((float)2.0))
            {
                // At density 2, widths up to and including 500 are doubled, then multiplied by the
                // density again: a 400-pixel image gets bounds 1600 wide.
                if (d.IntrinsicWidth <= 500)
                {
                    int nWidth = d.IntrinsicWidth * 2;
                    int nHeight = d.IntrinsicHeight * 2;

                    dr.AddLevel(0, 0, d);
                    dr.SetBounds(0, 0, ((int)(nWidth * displayMetrics.Density)), (int)(nHeight * displayMetrics.Density));
                }
                else if (d.IntrinsicWidth > 500 && d.IntrinsicWidth <= 650)
                {
                    // A 600-pixel-wide image is tripled to 1800.
                    int nWidth = d.IntrinsicWidth * 3;
                    int nHeight = d.IntrinsicHeight * 3;

                    dr.AddLevel(0, 0, d);
                    dr.SetBounds(0, 0, nWidth, nHeight);
                }
                else if (d.IntrinsicWidth > 650 && d.IntrinsicWidth <= 800)
                {
                    // A 700-pixel-wide image becomes 1750; the cast truncates any fraction.
                    int nWidth = (int)(d.IntrinsicWidth * 2.5);
                    int nHeight = (int)(d.IntrinsicHeight * 2.5);

                    dr.AddLevel(0, 0, d);
                    dr.SetBounds(0, 0, nWidth, nHeight);
                }
                else if (d.IntrinsicWidth > 800 && d.IntrinsicWidth <= 1000)
                {
                    // A 900-pixel-wide image is doubled to 1800.
                    int nWidth = d.IntrinsicWidth * 2;
                    int nHeight = d.IntrinsicHeight * 2;

                    dr.AddLevel(0, 0, d);
                    dr.SetBounds(0, 0, nWidth, nHeight);
                }
                else if (d.IntrinsicWidth > 1000 && d.IntrinsicWidth <= 1500)
                {
                    // A 1200-pixel-wide image becomes 1800.
                    int nWidth = (int)(d.IntrinsicWidth * 1.5);
                    int nHeight = (int)(d.IntrinsicHeight * 1.5);

                    dr.AddLevel(0, 0, d);
                    dr.SetBounds(0, 0, nWidth, nHeight);
                }
                else if (d.IntrinsicWidth > 2000)
                {
                    // Widths from 1501 to 2000 match no band and take the intrinsic-size branch
                    // below; above 2000, a 2400-pixel image shrinks to 1600.
                    int nWidth = (int)(d.IntrinsicWidth / 1.5);
                    int nHeight = (int)(d.IntrinsicHeight / 1.5);

                    dr.AddLevel(0, 0, d);
                    dr.SetBounds(0, 0, nWidth, nHeight);
                }
                else//IntrinsicWidth default bounds
                {
                    int nWidth = d.IntrinsicWidth;
                    int nHeight = d.IntrinsicHeight;

                    dr.AddLevel(0, 0, d);
                    dr.SetBounds(0, 0, nWidth, nHeight);
                }

            }
            else if (displayMetrics.Density == ((float)1.0))
            {
                // At density 1 the test is strictly less than 500: a 400-pixel image doubles to
                // 800, while exactly 500, and everything from 500 to 1000, keeps its intrinsic
                // size.
                if (d.IntrinsicWidth < 500)
                {
                    int nWidth = d.IntrinsicWidth * 2;
                    int nHeight = d.IntrinsicHeight * 2;

                    dr.AddLevel(0, 0, d);
                    dr.SetBounds(0, 0, nWidth, nHeight);
                }
                else if (d.IntrinsicWidth > 1000 && d.IntrinsicWidth <= 1300)
                {
                    // A 1200-pixel-wide image becomes 923, since 1200 / 1.3 is 923.07 and the cast
                    // truncates.
                    int nWidth = (int)(d.IntrinsicWidth / 1.3);
                    int nHeight = (int)(d.IntrinsicHeight / 1.3);

                    dr.AddLevel(0, 0, d);
                    dr.SetBounds(0, 0, nWidth, nHeight);
                }
                else if (d.IntrinsicWidth > 1300 && d.IntrinsicWidth <= 1500)
                {
                    // A 1400-pixel-wide image becomes 933.
                    int nWidth = (int)(d.IntrinsicWidth / 1.5);
                    int nHeight = (int)(d.IntrinsicHeight / 1.5);

                    dr.AddLevel(0, 0, d);
                    dr.SetBounds(0, 0, nWidth, nHeight);
                }
                else if (d.IntrinsicWidth > 1500 && d.IntrinsicWidth <= 2000)
                {
                    // Integer division: an 1800-pixel-wide image becomes 900, and an odd height
                    // loses its half pixel.
                    int nWidth = d.IntrinsicWidth / 2;
                    int nHeight = d.IntrinsicHeight / 2;

                    dr.AddLevel(0, 0, d);
                    dr.SetBounds(0, 0, nWidth, nHeight);
                }
                else if (d.IntrinsicWidth > 2000)
                {
                    // A 2500-pixel-wide image becomes 1000.
                    int nWidth = (int)(d.IntrinsicWidth / 2.5);
                    int nHeight = (int)(d.IntrinsicHeight / 2.5);

                    dr.AddLevel(0, 0, d);
                    dr.SetBounds(0, 0, nWidth, nHeight);
                }
                else//IntrinsicWidth default bounds
                {
                    int nWidth = d.IntrinsicWidth;
                    int nHeight = d.IntrinsicHeight;

                    dr.AddLevel(0, 0, d);
                    dr.SetBounds(0, 0, nWidth, nHeight);
                }
            }
            else
            {
                // Any other density, such as 1.5 or 3, keeps the drawable's intrinsic size.
                dr.AddLevel(0, 0, d);
                dr.SetBounds(0, 0, d.IntrinsicWidth, d.IntrinsicHeight);
            }
            return dr;
        }
        #endregion
        #region UI Methods
        /// <summary>
        /// Renders the page at currentPageNumber. It closes the teacher panel, refreshes the
        /// bookmark flag, takes that page's entry from every per-page list, hides all templates and
        /// calls the one Update method for the page's style. ElementAt on the collections uses
        /// their indexer, so an index past the end throws ArgumentOutOfRangeException.
        /// </summary>
        private void UpdateCurrentPage()
        {
            // On every page change in teacher books, the guide panel closes and the open button
            // shows again, so the guide never displays a previous page's sections.
            if (myBookLocation.Contains("/Recursos para el docente/"))
            {
                BtnMaestroEsp.Visibility = ViewStates.Visible;
                GuiasMaestro.Visibility = ViewStates.Gone;
            }
            UpdateBookmarksList();
            lstCurrentPageContentText = lstFileContentText.ElementAt(currentPageNumber);
            lstCurrentPageRegContentBox = lstFileRegContentBoxes.ElementAt(currentPageNumber);
            lstCurrentPageGlosary = lstFileGlosary.ElementAt(currentPageNumber);
            // Re-runs the settings query up to this index, so currentPageSettings is a newly built
            // object each time.
            currentPageSettings = lstpageSettings.ElementAt(currentPageNumber);
            lstcurrentPageSpContentBox = lstFileSpContentBoxes.ElementAt(currentPageNumber);
            lstcurrentPageImages = lstFileImages.ElementAt(currentPageNumber);
            // Each Update method makes only its own layout visible, so without this step the
            // previous page's template would stay on screen beneath the new one.
            HideEverything();
            // Matching is exact and case-sensitive; several styles accept two spellings, such as
            // "NuestroMundo" and "Nuestro mundo". Any other value, including an empty one, renders
            // as a regular page.
            if (currentPageSettings.PageStyle == "Apertura")
            {
                UpdateApertura();
            }
            else if (currentPageSettings.PageStyle == "InvestigacionHistorica" || currentPageSettings.PageStyle == "Investigacion Historica")
            {
                UpdateInvestigacionHistorica();
            }
            else if (currentPageSettings.PageStyle == "NuestroMundo" || currentPageSettings.PageStyle == "Nuestro mundo")
            {
                UpdateNuestroMundo();
            }
            else if (currentPageSettings.PageStyle == "VidasParaLaHistoria" || currentPageSettings.PageStyle == "Vidas para la Historia")
            {
                UpdateVidasParaLaHistoria();
            }
            else if (currentPageSettings.PageStyle == "EnfoqueMultidiciplinario" || currentPageSettings.PageStyle == "Enfoque multidisciplinario")
            {
                UpdateEnfoqueMultidiciplinario();
            }
            else if (currentPageSettings.PageStyle == "PlanDeViaje" || currentPageSettings.PageStyle == "Plan de Viaje")
            {
                UpdatePlanDeViaje();
            }
            else if (currentPageSettings.PageStyle == "Guia de Estudio")
            {
                UpdateGuiaDeEstudio();
            }
            else if (currentPageSettings.PageStyle == "Explora Puerto Rico")
            {
                UpdateExploraPR();
            }
            else if (currentPageSettings.PageStyle == "Ruta Caribe")
            {
                UpdateRutaCaribe();
            }
            else if (currentPageSettings.PageStyle == "Repaso Acumulativo")
            {
                UpdateRepasoAcumulativo();
            }
            else if (currentPageSettings.PageStyle == "Diagram")
            {
                UpdateDiagramPage();
            }
            else
            {
                UpdateRegularPages();
            }
        }
        /// <summary>
        /// Renders the regular page: title, the glossary and special-box buttons with their
        /// expandable texts, the page's images in a row, and the content text built as HTML.
        /// </summary>
        private void UpdateRegularPages()
        {
            RelativeLayout RegPageLayout = FindViewById<RelativeLayout>(Resource.Id.RegularPageLayout);
            RegPageLayout.Visibility = ViewStates.Visible;
            TextView TitleTxt = FindViewById<TextView>(Resource.Id.TopicTitle);
            TitleTxt.Text = currentPageSettings.PageTitle;
            TextView MainContentTxtBox = FindViewById<TextView>(Resource.Id.mainContentTxt);

            RelativeLayout bottomTxtHolder = FindViewById<RelativeLayout>(Resource.Id.ExtraBottomTxtHolder);
            Button GlosaryBtn = FindViewById<Button>(Resource.Id.GlosaryBtn);
            Button RegularBox1 = FindViewById<Button>(Resource.Id.RegularContentBox1);
            Button RegularBox2 = FindViewById<Button>(Resource.Id.RegularContentBox2);
            Button RegularBox3 = FindViewById<Button>(Resource.Id.RegularContentBox3);

            Button RegularBox4 = FindViewById<Button>(Resource.Id.RegularContentBox4);
            Button RegularBox5 = FindViewById<Button>(Resource.Id.RegularContentBox5);

            TextView GlosaryTxt = FindViewById<TextView>(Resource.Id.GlosaryTxtBox);
            TextView RegularBoxTxt1 = FindViewById<TextView>(Resource.Id.RegularItemContentTxtBox1);
            TextView RegularBoxTxt2 = FindViewById<TextView>(Resource.Id.RegularItemContentTxtBox2);
            TextView RegularBoxTxt3 = FindViewById<TextView>(Resource.Id.RegularItemContentTxtBox3);

            TextView RegularBoxTxt4 = FindViewById<TextView>(Resource.Id.RegularItemContentTxtBox4);
            TextView RegularBoxTxt5 = FindViewById<TextView>(Resource.Id.RegularItemContentTxtBox5);

            // Every button and text is reset to Gone first, so only those backed by this page's
            // data become visible below.
            GlosaryBtn.Visibility = ViewStates.Gone;
            RegularBox1.Visibility = ViewStates.Gone;
            RegularBox2.Visibility = ViewStates.Gone;
            RegularBox3.Visibility = ViewStates.Gone;
            RegularBox4.Visibility = ViewStates.Gone;
            RegularBox5.Visibility = ViewStates.Gone;
            GlosaryTxt.Visibility = ViewStates.Gone;
            RegularBoxTxt1.Visibility = ViewStates.Gone;
            RegularBoxTxt2.Visibility = ViewStates.Gone;
            RegularBoxTxt3.Visibility = ViewStates.Gone;
            RegularBoxTxt4.Visibility = ViewStates.Gone;
            RegularBoxTxt5.Visibility = ViewStates.Gone;
            bottomTxtHolder.Visibility = ViewStates.Visible;

            // The glossary block runs once per page, before the special boxes are matched.
            // The button appears only when there are two or more entries, because the first
            // entry is skipped when listing (the loop below starts at 1).
            if (lstCurrentPageGlosary.Count() != 0 && lstCurrentPageGlosary.Count() != 1)
            {
                // Each visit creates a new check captured by a new closure, so the glossary starts
                // closed and the first click opens it.
                bool check = false;
                GlosaryBtn.Visibility = ViewStates.Visible;
                GlosaryBtn.Text = "Glosary";
                ReplaceClick(GlosaryBtn, (c, d) =>
                {
                    if (!check)
                    {
                        GlosaryBtn.SetBackgroundColor(Android.Graphics.Color.Rgb(194, 33, 38));
                        GlosaryTxt.Visibility = ViewStates.Visible;
                        string GWord, GDef;
                        string temptxt = string.Empty;
                        for (int i = 1; i < lstCurrentPageGlosary.Count(); i++)
                        {
                            GWord = parser.ParseForSearch(lstCurrentPageGlosary.ElementAt(i).GlosaryWord, "Espanol");
                            GDef = parser.ParseForSearch(lstCurrentPageGlosary.ElementAt(i).Definition, "Espanol");

                            // For a word "Isla" with definition "Tierra", this appends the word in
                            // bold colored text, a colon and the definition, ending with a line
                            // break.
                            temptxt = temptxt + "<b><font color=#C22126>" + GWord + "</font>:</b> " + GDef + "<br>";
                        }
                        GlosaryTxt.TextFormatted = Html.FromHtml(temptxt, this, null);
                        GlosaryTxt.TextSize = 15;
                        check = true;
                    }
                    else
                    {
                        GlosaryBtn.SetBackgroundColor(Android.Graphics.Color.ParseColor("#a7a9ac"));
                        GlosaryTxt.Visibility = ViewStates.Gone;
                        check = false;
                    }
                });
            }
            // Boxes are matched by exact title, and each of the three titles drives its own
            // button. The foreach variable is fresh on each pass, so each handler keeps its own
            // item. If two boxes share a title, the later ReplaceClick replaces the earlier
            // handler.
            foreach (var item in lstcurrentPageSpContentBox)
            {

                if (item.Title == "Para comprender")
                {
                    bottomTxtHolder.Visibility = ViewStates.Visible;
                    RegularBox1.Visibility = ViewStates.Visible;
                    RegularBox1.Text = lstcurrentPageSpContentBox.ElementAt(0).Title;
                    bool check = false;
                    ReplaceClick(RegularBox1, (c, d) =>
                    {
                        if (!check)
                        {
                            check = true;
                            RegularBox1.SetBackgroundColor(Android.Graphics.Color.Rgb(194, 33, 38));
                            RegularBoxTxt1.Visibility = ViewStates.Visible;
                            // The paragraph is parsed and converted again on every open, not
                            // cached from the first click.
                            RegularBoxTxt1.TextFormatted = Html.FromHtml(parser.ParseForSearch(item.ParagraphText, string.Empty), this, null);
                            RegularBoxTxt1.TextSize = 15;
                        }
                        else
                        {
                            RegularBox1.SetBackgroundColor(Android.Graphics.Color.ParseColor("#a7a9ac"));
                            RegularBoxTxt1.Visibility = ViewStates.Gone;
                            check = false;
                        }
                    });
                }
                if (item.Title == "Patrimonio")
                {
                    bottomTxtHolder.Visibility = ViewStates.Visible;
                    RegularBox2.Visibility = ViewStates.Visible;
                    RegularBox2.Text = item.Title;
                    bool check = false;
                    ReplaceClick(RegularBox2, (c, d) =>
                    {
                        if (!check)
                        {
                            check = true;
                            RegularBox2.SetBackgroundColor(Android.Graphics.Color.Rgb(194, 33, 38));
                            RegularBoxTxt2.Visibility = ViewStates.Visible;
                            RegularBoxTxt2.TextFormatted = Html.FromHtml(parser.ParseForSearch(item.ParagraphText, string.Empty), this, null);
                            RegularBoxTxt2.TextSize = 15;
                        }
                        else
                        {
                            RegularBox2.SetBackgroundColor(Android.Graphics.Color.ParseColor("#a7a9ac"));
                            RegularBoxTxt2.Visibility = ViewStates.Gone;
                            check = false;
                        }
                    });
                }
                if (item.Title == "Ambiente")
                {
                    bottomTxtHolder.Visibility = ViewStates.Visible;
                    RegularBox3.Visibility = ViewStates.Visible;
                    RegularBox3.Text = item.Title;
                    bool check = false;
                    ReplaceClick(RegularBox3, (c, d) =>
                    {
                        if (!check)
                        {
                            check = true;
                            RegularBox3.SetBackgroundColor(Android.Graphics.Color.Rgb(194, 33, 38));
                            RegularBoxTxt3.Visibility = ViewStates.Visible;
                            RegularBoxTxt3.TextFormatted = Html.FromHtml(parser.ParseForSearch(item.ParagraphText, string.Empty), this, null);
                            RegularBoxTxt3.TextSize = 15;
                        }
                        else
                        {
                            RegularBox3.SetBackgroundColor(Android.Graphics.Color.ParseColor("#a7a9ac"));
                            RegularBoxTxt3.Visibility = ViewStates.Gone;
                            check = false;
                        }
                    });
                }
            }

            // Removing the old views clears the previous page's images. The local option shadows
            // the shared field, so this page's sample size of 3 is unaffected by other pages.
            LinearLayout parentImageLayout = FindViewById<LinearLayout>(Resource.Id.ParentImageLayout);
            parentImageLayout.RemoveAllViews();
            BitmapFactory.Options option = new BitmapFactory.Options();
            option.InSampleSize = 3;
            foreach (ImageContent img in lstcurrentPageImages)
            {
                ImageView newimg = new ImageView(this);
                // A failure while parsing the path or decoding skips that image's view and leaves
                // bmp1 null.
                try
                {
                    string imageToBePathed = parser.ParseForSearch(img.ImgUri, string.Empty);
                    bmp1 = null;
                    bmp1 = BitmapFactory.DecodeFile(imageToBePathed, option);
                    newimg.SetImageBitmap(bmp1);
                    parentImageLayout.AddView(newimg);
                }
                catch (Exception)
                {
                    bmp1 = null;
                }
            }
            // Each content item contributes a bold h2 title followed by its paragraph.
            // Concatenating onto a null tempStr treats it as empty, so the first item needs no
            // special case.
            string title = null;
            string tempStr = null;
            foreach (var item in lstCurrentPageContentText)
            {
                title = "<b><h2>" + parser.ParseForSearch(item.Title, "Espanol") + "</h2></b><br>"
                    + parser.ParseForSearch(item.ParagraphText + "<br>", "Espanol");
                tempStr = tempStr + title;
            }
            // Passing this sends any img tag in the content to GetDrawable.
            MainContentTxtBox.TextFormatted = Html.FromHtml(tempStr, this, null);
            MainContentTxtBox.TextSize = 18;
            MainContentTxtBox.SetTypeface(Contentfont, TypefaceStyle.Normal);
        }
        private void UpdateSpecialImagesLists()
        {
        }
        /// <summary>
        /// Shows the page's first image only, decoded with the shared options; the page needs at
        /// least one image entry.
        /// </summary>
        private void UpdateDiagramPage()
        {
            RelativeLayout DagramPageLayout = FindViewById<RelativeLayout>(Resource.Id.DiagramPageLayout);
            DagramPageLayout.Visibility = ViewStates.Visible;
            ImageView ImageField = FindViewById<ImageView>(Resource.Id.DiagramImage);
            string imageToBePathed = parser.ParseForSearch(lstcurrentPageImages.ElementAt(0).ImgUri, string.Empty);
            bmp1 = null;
            bmp1 = BitmapFactory.DecodeFile(imageToBePathed, option);
            ImageField.SetImageBitmap(bmp1);
        }
        /// <summary>
        /// Rebuilds the review list on every visit. For each special box it adds an optional
        /// difficulty image, a title, an optional picture, the paragraph and a gray separator. A
        /// box with a blank title shows its letter and subtitle in bold; a titled box first gets a
        /// banner with the title in white.
        /// </summary>
        private void UpdateRepasoAcumulativo()
        {
            RelativeLayout plantillaRepasoAcumulativo = FindViewById<RelativeLayout>(Resource.Id.plantillaRepasoAcumulativo);
            plantillaRepasoAcumulativo.Visibility = ViewStates.Visible;
            DisplayMetrics displayMetrics = this.Resources.DisplayMetrics;
            LinearLayout parentRepasoAcumulativo = FindViewById<LinearLayout>(Resource.Id.parentRepasoAcumulativo);
            parentRepasoAcumulativo.RemoveAllViews();
            foreach (SpContentBox.ExtendedSpecialBox item in lstcurrentPageSpContentBox)
            {
                TextView Title = new TextView(this);
                TextView MainText = new TextView(this);
                RelativeLayout esTitle = new RelativeLayout(this);
                ImageView esimg = new ImageView(this);
                TextView estxt = new TextView(this);

                // Sets the shared option, which stays at 1 for later pages that do not set it.
                option.InSampleSize = 1;
                ImageView BitImg = new ImageView(this);
                ImageView Hardness = new ImageView(this);

                estxt.SetTypeface(Contentfont, TypefaceStyle.Normal);
                estxt.TextSize = 24;
                // Padding takes pixels, so dp values are scaled: at density 2 this is 60 left and
                // 30 top.
                estxt.SetPadding((int)(30 * displayMetrics.Density), (int)(15 * displayMetrics.Density), 0, 0);

                RelativeLayout.LayoutParams parms = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                parms.SetMargins(0, (int)(10 * displayMetrics.Density), 0, (int)(10 * displayMetrics.Density));

                // The difficulty image is 150 by 65 dp, which is 300 by 130 pixels at density 2.
                RelativeLayout.LayoutParams imglayparam = new RelativeLayout.LayoutParams((int)(150 * displayMetrics.Density), (int)(65 * displayMetrics.Density));
                imglayparam.SetMargins(0, (int)(10 * displayMetrics.Density), 0, 0);

                Title.SetTypeface(Contentfont, TypefaceStyle.Bold);
                MainText.SetTypeface(Contentfont, TypefaceStyle.Normal);

                Title.TextSize = 22;
                MainText.TextSize = 18;
                Title.SetPadding(0, (int)(10 * displayMetrics.Density), 0, (int)(10 * displayMetrics.Density));

                // A SpecialValueA of 0 means no difficulty image; hardness maps the other values
                // to a drawable.
                if (item.SpecialValueA != 0)
                {
                    int Hardscale = hardness(item.SpecialValueA);
                    Hardness.SetImageResource(Hardscale);
                    Hardness.SetScaleType(ImageView.ScaleType.FitXy);
                }

                if (item.ImgUri1.Trim() != string.Empty)
                {
                    string imageToBePathed = parser.ParseForSearch(item.ImgUri1, string.Empty);
                    bmp1 = null;
                    bmp1 = BitmapFactory.DecodeFile(imageToBePathed, option);
                    BitImg.SetImageBitmap(bmp1);
                }

                if (item.Title.Trim() == string.Empty)
                {
                    Title.TextFormatted = Html.FromHtml("<br/>" + "<b>" + parser.ParseForSearch(item.LetraTitulo + "<b/>  " + item.Subtitle, "estudios sociales") + "<br/>", this, null);
                    MainText.TextFormatted = Html.FromHtml("<br/>" + parser.ParseForSearch(item.ParagraphText, "estudios sociales") + "<br/>", this, null);

                    if (item.SpecialValueA != 0)
                    {
                        parentRepasoAcumulativo.AddView(Hardness, imglayparam);
                    }
                    parentRepasoAcumulativo.AddView(Title, parms);
                    if (item.ImgUri1.Trim() != string.Empty)
                    {
                        // The picture's size comes from the bitmap decoded for this same item,
                        // scaled by density: a 300 by 200 bitmap at density 2 gets 600 by 400.
                        int height = (int)(bmp1.Height * displayMetrics.Density);
                        int width = (int)(bmp1.Width * displayMetrics.Density);
                        RelativeLayout.LayoutParams BitImglayparam = new RelativeLayout.LayoutParams(width, height);
                        BitImg.SetScaleType(ImageView.ScaleType.FitXy);
                        parentRepasoAcumulativo.AddView(BitImg, BitImglayparam);
                    }
                    parentRepasoAcumulativo.AddView(MainText);
                }
                else
                {
                    esimg.SetImageResource(Resource.Drawable.radiobox4);
                    esimg.SetScaleType(ImageView.ScaleType.FitXy);
                    // The banner is a fixed 1092 by 51 dp, so its width scales with density rather
                    // than with the list.
                    RelativeLayout.LayoutParams esimglay = new RelativeLayout.LayoutParams((int)(1092 * displayMetrics.Density), (int)(51 * displayMetrics.Density));
                    esTitle.AddView(esimg, esimglay);
                    estxt.Text = parser.ParseForSearch(item.Title, "estudios sociales");
                    estxt.SetTextColor(Color.White);
                    esTitle.AddView(estxt);
                    parentRepasoAcumulativo.AddView(esTitle);
                    Title.TextFormatted = Html.FromHtml("<br/>" +
                        parser.ParseForSearch(item.LetraTitulo + "  " + item.Subtitle, "estudios sociales") + "<br/>", this, null);
                    MainText.TextFormatted = Html.FromHtml("<br/>" +
                        parser.ParseForSearch(item.ParagraphText, "estudios sociales") + "<br/>", this, null);

                    if (item.SpecialValueA != 0)
                    {
                        parentRepasoAcumulativo.AddView(Hardness, imglayparam);
                    }
                    parentRepasoAcumulativo.AddView(Title, parms);
                    if (item.ImgUri1.Trim() != string.Empty)
                    {
                        int height = (int)(bmp1.Height * displayMetrics.Density);
                        int width = (int)(bmp1.Width * displayMetrics.Density);
                        RelativeLayout.LayoutParams BitImglayparam = new RelativeLayout.LayoutParams(width, height);
                        BitImg.SetScaleType(ImageView.ScaleType.FitXy);
                        parentRepasoAcumulativo.AddView(BitImg, BitImglayparam);
                    }
                    parentRepasoAcumulativo.AddView(MainText);
                }
                View teset = new View(this);
                // A full-width separator 2 dp high, which is 4 pixels at density 2.
                RelativeLayout.LayoutParams CompositeMode = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, (int)(2 * displayMetrics.Density));
                teset.SetBackgroundColor(Color.LightGray);
                parentRepasoAcumulativo.AddView(teset, CompositeMode);
            }

        }
        /// <summary>
        /// Reads special box 0, regular boxes 0 and 1 and images 0 to 3; the page must supply at
        /// least that many of each, or ElementAt throws.
        /// </summary>
        private void UpdateRutaCaribe()
        {
            RelativeLayout plantillaRutaCaribe = FindViewById<RelativeLayout>(Resource.Id.plantillaRutaCaribe);
            plantillaRutaCaribe.Visibility = ViewStates.Visible;
            DisplayMetrics displayMetrics = this.Resources.DisplayMetrics;

            TextView RCTopImage = FindViewById<TextView>(Resource.Id.RCTopImage);
            TextView RCBottomImage = FindViewById<TextView>(Resource.Id.RCBottomImage);
            TextView RCCircleText = FindViewById<TextView>(Resource.Id.RCCircle);

            RCTopImage.Text = lstcurrentPageSpContentBox.ElementAt(0).LetraTitulo;
            RCTopImage.SetTypeface(Contentfont, TypefaceStyle.Normal);

            RCBottomImage.Text = lstcurrentPageSpContentBox.ElementAt(0).Title;
            RCBottomImage.SetTypeface(Contentfont, TypefaceStyle.Normal);

            RCCircleText.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ParagraphText, "Estudios Sociales"), this, null);
            // TextSize is in scaled pixels, so 8 times density gives 16 at density 2, on top of
            // the scaling Android already applies.
            RCCircleText.TextSize = 8 * displayMetrics.Density;
            RCCircleText.SetTypeface(Contentfont, TypefaceStyle.Normal);

            ImageView RCCircleimage = FindViewById<ImageView>(Resource.Id.RCCircleImage);
            string imageToBePathed = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ImgUri1, string.Empty);
            bmp1 = null;
            bmp1 = BitmapFactory.DecodeFile(imageToBePathed, option);
            RCCircleimage.SetImageBitmap(bmp1);

            TextView RCRightTitle = FindViewById<TextView>(Resource.Id.RCRightBoxTitle);
            TextView RCRightText = FindViewById<TextView>(Resource.Id.RCRightBoxText);
            TextView RCLeftTitle = FindViewById<TextView>(Resource.Id.RCLeftBoxTitle);
            TextView RCLeftText = FindViewById<TextView>(Resource.Id.RCLefttBoxText);

            // The right box shows regular box 0 and the left box shows regular box 1.
            RCRightTitle.Text = lstCurrentPageRegContentBox.ElementAt(0).Title;
            RCLeftTitle.Text = lstCurrentPageRegContentBox.ElementAt(1).Title;

            RCRightText.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt(0).ParagraphText, "Estudios Sociales"), this, null);
            RCRightText.TextSize = 8 * displayMetrics.Density;
            RCRightText.SetTypeface(Contentfont, TypefaceStyle.Normal);

            RCLeftText.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt(1).ParagraphText, "Estudios Sociales"), this, null);
            RCLeftText.TextSize = 8 * displayMetrics.Density;
            RCLeftText.SetTypeface(Contentfont, TypefaceStyle.Normal);

            ImageView RCRB1 = FindViewById<ImageView>(Resource.Id.RCRBI1);
            ImageView RCRB2 = FindViewById<ImageView>(Resource.Id.RCRBI2);
            ImageView RCLB1 = FindViewById<ImageView>(Resource.Id.RCLBI1);
            ImageView RCLB2 = FindViewById<ImageView>(Resource.Id.RCLBI2);
            // Images 0 to 3 go to the right box's two views and then the left box's two views, in
            // that order.
            imageToBePathed = parser.ParseForSearch(lstcurrentPageImages.ElementAt(0).ImgUri, string.Empty);
            bmp1 = null;
            bmp1 = BitmapFactory.DecodeFile(imageToBePathed, option);
            RCRB1.SetImageBitmap(bmp1);
            imageToBePathed = parser.ParseForSearch(lstcurrentPageImages.ElementAt(1).ImgUri, string.Empty);
            bmp1 = null;
            bmp1 = BitmapFactory.DecodeFile(imageToBePathed, option);
            RCRB2.SetImageBitmap(bmp1);
            imageToBePathed = parser.ParseForSearch(lstcurrentPageImages.ElementAt(2).ImgUri, string.Empty);
            bmp1 = null;
            bmp1 = BitmapFactory.DecodeFile(imageToBePathed, option);
            RCLB1.SetImageBitmap(bmp1);
            imageToBePathed = parser.ParseForSearch(lstcurrentPageImages.ElementAt(3).ImgUri, string.Empty);
            bmp1 = null;
            bmp1 = BitmapFactory.DecodeFile(imageToBePathed, option);
            RCLB2.SetImageBitmap(bmp1);

            // LetraTitulo "1" to "12" shows the matching marker; HideEverything hid all twelve
            // first, so at most one is visible. The comparison is exact, so "03" or " 3" shows
            // none.
            if (lstcurrentPageSpContentBox.ElementAt(0).LetraTitulo == "1")
            {
                ImageView RC1 = FindViewById<ImageView>(Resource.Id.RC1);
                RC1.Visibility = ViewStates.Visible;
            }
            if (lstcurrentPageSpContentBox.ElementAt(0).LetraTitulo == "2")
            {
                ImageView RC2 = FindViewById<ImageView>(Resource.Id.RC2);
                RC2.Visibility = ViewStates.Visible;
            }
            if (lstcurrentPageSpContentBox.ElementAt(0).LetraTitulo == "3")
            {
                ImageView RC3 = FindViewById<ImageView>(Resource.Id.RC3);
                RC3.Visibility = ViewStates.Visible;
            }
            if (lstcurrentPageSpContentBox.ElementAt(0).LetraTitulo == "4")
            {
                ImageView RC4 = FindViewById<ImageView>(Resource.Id.RC4);
                RC4.Visibility = ViewStates.Visible;
            }
            if (lstcurrentPageSpContentBox.ElementAt(0).LetraTitulo == "5")
            {
                ImageView RC5 = FindViewById<ImageView>(Resource.Id.RC5);
                RC5.Visibility = ViewStates.Visible;
            }
            if (lstcurrentPageSpContentBox.ElementAt(0).LetraTitulo == "6")
            {
                ImageView RC6 = FindViewById<ImageView>(Resource.Id.RC6);
                RC6.Visibility = ViewStates.Visible;
            }
            if (lstcurrentPageSpContentBox.ElementAt(0).LetraTitulo == "7")
            {
                ImageView RC7 = FindViewById<ImageView>(Resource.Id.RC7);
                RC7.Visibility = ViewStates.Visible;
            }
            if (lstcurrentPageSpContentBox.ElementAt(0).LetraTitulo == "8")
            {
                ImageView RC8 = FindViewById<ImageView>(Resource.Id.RC8);
                RC8.Visibility = ViewStates.Visible;
            }
            if (lstcurrentPageSpContentBox.ElementAt(0).LetraTitulo == "9")
            {
                ImageView RC9 = FindViewById<ImageView>(Resource.Id.RC9);
                RC9.Visibility = ViewStates.Visible;
            }
            if (lstcurrentPageSpContentBox.ElementAt(0).LetraTitulo == "10")
            {
                ImageView RC10 = FindViewById<ImageView>(Resource.Id.RC10);
                RC10.Visibility = ViewStates.Visible;
            }
            if (lstcurrentPageSpContentBox.ElementAt(0).LetraTitulo == "11")
            {
                ImageView RC11 = FindViewById<ImageView>(Resource.Id.RC11);
                RC11.Visibility = ViewStates.Visible;
            }
            if (lstcurrentPageSpContentBox.ElementAt(0).LetraTitulo == "12")
            {
                ImageView RC12 = FindViewById<ImageView>(Resource.Id.RC12);
                RC12.Visibility = ViewStates.Visible;
            }
        }
        /// <summary>
        /// Reads images 0 to 2 and special box 0, with its two image paths, title and paragraph;
        /// decoding uses the shared options as last set.
        /// </summary>
        private void UpdateExploraPR()
        {
            DisplayMetrics displayMetrics = this.Resources.DisplayMetrics;
            RelativeLayout plantillaExploraPR = FindViewById<RelativeLayout>(Resource.Id.exploraPR);
            plantillaExploraPR.Visibility = ViewStates.Visible;
            ImageView CalceBitoneImage1 = FindViewById<ImageView>(Resource.Id.CalceBitoneImage1);
            ImageView CalceBitoneImage2 = FindViewById<ImageView>(Resource.Id.CalceBitoneImage2);
            ImageView CalceBitoneImage3 = FindViewById<ImageView>(Resource.Id.CalceBitoneImage3);
            string imageToBePathed = parser.ParseForSearch(lstcurrentPageImages.ElementAt(0).ImgUri, string.Empty);
            bmp1 = null;
            bmp1 = BitmapFactory.DecodeFile(imageToBePathed, option);
            CalceBitoneImage1.SetImageBitmap(bmp1);
            imageToBePathed = parser.ParseForSearch(lstcurrentPageImages.ElementAt(1).ImgUri, string.Empty);
            bmp1 = null;
            bmp1 = BitmapFactory.DecodeFile(imageToBePathed, option);
            CalceBitoneImage2.SetImageBitmap(bmp1);
            imageToBePathed = parser.ParseForSearch(lstcurrentPageImages.ElementAt(2).ImgUri, string.Empty);
            bmp1 = null;
            bmp1 = BitmapFactory.DecodeFile(imageToBePathed, option);
            CalceBitoneImage3.SetImageBitmap(bmp1);

            ImageView SidebarImage1 = FindViewById<ImageView>(Resource.Id.EPRSideIMG1);
            ImageView SidebarImage2 = FindViewById<ImageView>(Resource.Id.EPRSideIMG2);
            imageToBePathed = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ImgUri1, string.Empty);
            bmp1 = null;
            bmp1 = BitmapFactory.DecodeFile(imageToBePathed, option);
            SidebarImage1.SetImageBitmap(bmp1);
            imageToBePathed = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ImgUri2, string.Empty);
            bmp1 = null;
            bmp1 = BitmapFactory.DecodeFile(imageToBePathed, option);
            SidebarImage2.SetImageBitmap(bmp1);

            TextView EPRLabel = FindViewById<TextView>(Resource.Id.EPRLabel);
            // The page title goes to Html.FromHtml directly, without the parser.
            EPRLabel.TextFormatted = Html.FromHtml(currentPageSettings.PageTitle, this, null);
            EPRLabel.SetTextColor(Color.White);
            TextView EPRItemLabel = FindViewById<TextView>(Resource.Id.EPRItemLabel);
            EPRItemLabel.TextFormatted = Html.FromHtml(lstcurrentPageSpContentBox.ElementAt(0).Title, this, null);
            EPRItemLabel.SetTextColor(Color.Green);
            TextView EPRItemContent = FindViewById<TextView>(Resource.Id.EPRItemContent);
            EPRItemContent.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ParagraphText, "Estudios Sociales"), this, null);
            // 8 times density: 16 scaled pixels at density 2.
            EPRItemContent.TextSize = 8 * displayMetrics.Density;
            EPRItemContent.SetTypeface(Contentfont, TypefaceStyle.Normal);
        }
        /// <summary>
        /// Fills the study guide: a chapter header, three labels from content texts 0 and 1, then
        /// one block per special box built as in UpdateRepasoAcumulativo but with the radiobox3
        /// banner and a thicker separator.
        /// </summary>
        private void UpdateGuiaDeEstudio()
        {
            RelativeLayout plantillaGuiaEstudio = FindViewById<RelativeLayout>(Resource.Id.GuiaDeEstudio);
            plantillaGuiaEstudio.Visibility = ViewStates.Visible;
            DisplayMetrics displayMetrics = this.Resources.DisplayMetrics;

            LinearLayout guiaEstudioLay = FindViewById<LinearLayout>(Resource.Id.guiaEstudioLay);
            guiaEstudioLay.RemoveAllViews();

            TextView GuiaEstudioLabel1 = FindViewById<TextView>(Resource.Id.GuiaEstudioLabel1);
            TextView GuiaEstudioLabel2 = FindViewById<TextView>(Resource.Id.GuiaEstudioLabel2);
            TextView GuiaEstudioLabel3 = FindViewById<TextView>(Resource.Id.GuiaEstudioLabel3);
            TextView CPtitle = FindViewById<TextView>(Resource.Id.CPtitle);

            // The header reads the chapter number from the chapter's first page settings, giving
            // for example "Capitulo 4".
            CPtitle.Text = "Capitulo " + lstpageSettings.ElementAt(0).ChapterNumber;
            GuiaEstudioLabel1.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).Title, string.Empty), this, null);
            GuiaEstudioLabel2.TextFormatted = Html.FromHtml(
                parser.ParseForSearch(lstCurrentPageContentText.ElementAt(1).Title, "estudios sociales") + "<br/>"
                + parser.ParseForSearch(lstCurrentPageContentText.ElementAt(1).ParagraphText, "estudios Sociales")
                , this, null);
            GuiaEstudioLabel3.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, "estudios Sociales"), this, null);

            foreach (var item in lstcurrentPageSpContentBox)
            {
                TextView Title = new TextView(this);
                TextView MainText = new TextView(this);
                RelativeLayout esTitle = new RelativeLayout(this);
                ImageView esimg = new ImageView(this);
                TextView estxt = new TextView(this);

                option.InSampleSize = 1;
                ImageView BitImg = new ImageView(this);
                ImageView Hardness = new ImageView(this);

                estxt.SetTypeface(Contentfont, TypefaceStyle.Normal);
                estxt.TextSize = 24;
                estxt.SetPadding((int)(30 * displayMetrics.Density), (int)(15 * displayMetrics.Density), 0, 0);

                RelativeLayout.LayoutParams parms = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                parms.SetMargins(0, (int)(10 * displayMetrics.Density), 0, (int)(10 * displayMetrics.Density));

                RelativeLayout.LayoutParams imglayparam = new RelativeLayout.LayoutParams((int)(150 * displayMetrics.Density), (int)(65 * displayMetrics.Density));
                imglayparam.SetMargins(0, (int)(10 * displayMetrics.Density), 0, 0);

                Title.SetTypeface(Contentfont, TypefaceStyle.Bold);
                MainText.SetTypeface(Contentfont, TypefaceStyle.Normal);

                Title.TextSize = 22;
                MainText.TextSize = 18;
                // The same padding is set on GuiaEstudioLabel3 on every pass, so repeats change
                // nothing.
                GuiaEstudioLabel3.SetPadding(0, (int)(10 * displayMetrics.Density), 0, (int)(10 * displayMetrics.Density));

                if (item.SpecialValueA != 0)
                {
                    int Hardscale = hardness(item.SpecialValueA);
                    Hardness.SetImageResource(Hardscale);
                    Hardness.SetScaleType(ImageView.ScaleType.FitXy);
                }

                if (item.ImgUri1.Trim() != string.Empty)
                {
                    string imageToBePathed = parser.ParseForSearch(item.ImgUri1, string.Empty);
                    bmp1 = null;
                    bmp1 = BitmapFactory.DecodeFile(imageToBePathed, option);
                    BitImg.SetImageBitmap(bmp1);
                }

                if (item.Title.Trim() == string.Empty)
                {
                    // The text combines the box's letter and subtitle before parsing, so both pass
                    // through ParseForSearch together.
                    Title.TextFormatted = Html.FromHtml("<br/>" + "<b>" + parser.ParseForSearch(item.LetraTitulo + "<b/>  " + item.Subtitle, "estudios sociales") + "<br/>", this, null);
                    MainText.TextFormatted = Html.FromHtml("<br/>" + parser.ParseForSearch(item.ParagraphText, "estudios sociales") + "<br/>", this, null);

                    if (item.SpecialValueA != 0)
                    {
                        guiaEstudioLay.AddView(Hardness, imglayparam);
                    }
                    guiaEstudioLay.AddView(Title, parms);
                    if (item.ImgUri1.Trim() != string.Empty)
                    {
                        int height = (int)(bmp1.Height * displayMetrics.Density);
                        int width = (int)(bmp1.Width * displayMetrics.Density);
                        RelativeLayout.LayoutParams BitImglayparam = new RelativeLayout.LayoutParams(width, height);
                        BitImg.SetScaleType(ImageView.ScaleType.FitXy);
                        guiaEstudioLay.AddView(BitImg, BitImglayparam);
                    }
                    guiaEstudioLay.AddView(MainText);
                }
                else
                {
                    esimg.SetImageResource(Resource.Drawable.radiobox3);
                    esimg.SetScaleType(ImageView.ScaleType.FitXy);
                    RelativeLayout.LayoutParams esimglay = new RelativeLayout.LayoutParams((int)(1092 * displayMetrics.Density), (int)(51 * displayMetrics.Density));
                    esTitle.AddView(esimg, esimglay);
                    estxt.Text = parser.ParseForSearch(item.Title, "estudios sociales");
                    estxt.SetTextColor(Color.White);
                    esTitle.AddView(estxt);
                    guiaEstudioLay.AddView(esTitle);
                    Title.TextFormatted = Html.FromHtml("<br/>" +
                        parser.ParseForSearch(item.LetraTitulo + "  " + item.Subtitle, "estudios sociales") + "<br/>", this, null);
                    MainText.TextFormatted = Html.FromHtml("<br/>" +
                        parser.ParseForSearch(item.ParagraphText, "estudios sociales") + "<br/>", this, null);

                    if (item.SpecialValueA != 0)
                    {
                        guiaEstudioLay.AddView(Hardness, imglayparam);
                    }
                    guiaEstudioLay.AddView(Title, parms);
                    if (item.ImgUri1.Trim() != string.Empty)
                    {
                        int height = (int)(bmp1.Height * displayMetrics.Density);
                        int width = (int)(bmp1.Width * displayMetrics.Density);
                        RelativeLayout.LayoutParams BitImglayparam = new RelativeLayout.LayoutParams(width, height);
                        BitImg.SetScaleType(ImageView.ScaleType.FitXy);
                        guiaEstudioLay.AddView(BitImg, BitImglayparam);
                    }
                    guiaEstudioLay.AddView(MainText);
                }
                View teset = new View(this);
                // This separator is 5 dp high, which is 10 pixels at density 2.
                RelativeLayout.LayoutParams CompositeMode = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, (int)(5 * displayMetrics.Density));
                teset.SetBackgroundColor(Color.LightGray);
                guiaEstudioLay.AddView(teset, CompositeMode);
            }
        }
        /// <summary>
        /// Reads special boxes 0 to 4, image 0 and regular boxes 0 to 2. Box 0 fills the top label
        /// and the second picture; boxes 1 to 4 fill the four subtitle, text and picture slots in
        /// order.
        /// </summary>
        private void UpdatePlanDeViaje()
        {
            RelativeLayout plantillaPlandeViaje = FindViewById<RelativeLayout>(Resource.Id.plandeViaje);
            plantillaPlandeViaje.Visibility = ViewStates.Visible;
            TextView PlandeViajeTitle = FindViewById<TextView>(Resource.Id.PlandeViajeTitle);
            PlandeViajeTitle.Text = currentPageSettings.PageTitle;
            PlandeViajeTitle.SetTypeface(EurostileBold, TypefaceStyle.Normal);
            option.InSampleSize = 1;
            ImageView PVImage1 = FindViewById<ImageView>(Resource.Id.PVImage1);
            TextView PVLabel1 = FindViewById<TextView>(Resource.Id.PVLabel1);

            PVLabel1.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ParagraphText, "estudios sociales"), this, null);
            bmp1 = null;
            string imageToBePathed = parser.ParseForSearch(lstcurrentPageImages.ElementAt(0).ImgUri, string.Empty);
            bmp1 = BitmapFactory.DecodeFile(imageToBePathed, option);
            PVImage1.SetImageBitmap(bmp1);

            ImageView PVImage2 = FindViewById<ImageView>(Resource.Id.PVImage2);
            string box2ImageToBePathed = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ImgUri1, string.Empty);
            Bitmap bmpbox2img = null;
            bmpbox2img = BitmapFactory.DecodeFile(box2ImageToBePathed, option);
            PVImage2.SetImageBitmap(bmpbox2img);

            TextView PVsubtitle1 = FindViewById<TextView>(Resource.Id.PVsubtitle1);
            TextView PVsubtitle2 = FindViewById<TextView>(Resource.Id.PVsubtitle2);
            TextView PVsubtitle3 = FindViewById<TextView>(Resource.Id.PVsubtitle3);
            TextView PVsubtitle4 = FindViewById<TextView>(Resource.Id.PVsubtitle4);
            TextView PVsubtitle1text = FindViewById<TextView>(Resource.Id.PVsubtitle1text);
            TextView PVsubtitle2text = FindViewById<TextView>(Resource.Id.PVsubtitle2text);
            TextView PVsubtitle3text = FindViewById<TextView>(Resource.Id.PVsubtitle3text);
            TextView PVsubtitle4text = FindViewById<TextView>(Resource.Id.PVsubtitle4text);
            // Each slot shows the box's Title, or its Subtitle when the trimmed Title is blank.
            if (lstcurrentPageSpContentBox.ElementAt(1).Title.Trim() == string.Empty || lstcurrentPageSpContentBox.ElementAt(1).Title.Trim() == string.Empty)
            {
                PVsubtitle1.Text = lstcurrentPageSpContentBox.ElementAt(1).Subtitle;
            }
            else
            {
                PVsubtitle1.Text = lstcurrentPageSpContentBox.ElementAt(1).Title;
            }

            if (lstcurrentPageSpContentBox.ElementAt(2).Title.Trim() == string.Empty || lstcurrentPageSpContentBox.ElementAt(2).Title.Trim() == string.Empty)
            {
                PVsubtitle2.Text = lstcurrentPageSpContentBox.ElementAt(2).Subtitle;
            }
            else
            {
                PVsubtitle2.Text = lstcurrentPageSpContentBox.ElementAt(2).Title;
            }

            if (lstcurrentPageSpContentBox.ElementAt(3).Title.Trim() == string.Empty || lstcurrentPageSpContentBox.ElementAt(3).Title.Trim() == string.Empty)
            {
                PVsubtitle3.Text = lstcurrentPageSpContentBox.ElementAt(3).Subtitle;
            }
            else
            {
                PVsubtitle3.Text = lstcurrentPageSpContentBox.ElementAt(3).Title;
            }

            if (lstcurrentPageSpContentBox.ElementAt(4).Title.Trim() == string.Empty || lstcurrentPageSpContentBox.ElementAt(4).Title.Trim() == string.Empty)
            {
                PVsubtitle4.Text = lstcurrentPageSpContentBox.ElementAt(4).Subtitle;
            }
            else
            {
                PVsubtitle4.Text = lstcurrentPageSpContentBox.ElementAt(4).Title;
            }
            PVsubtitle1.SetTypeface(EurostileBold, TypefaceStyle.Normal);
            PVsubtitle2.SetTypeface(EurostileBold, TypefaceStyle.Normal);
            PVsubtitle3.SetTypeface(EurostileBold, TypefaceStyle.Normal);
            PVsubtitle4.SetTypeface(EurostileBold, TypefaceStyle.Normal);


            PVsubtitle1text.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(1).ParagraphText, "estudios sociales"), this, null);
            PVsubtitle2text.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(2).ParagraphText, "estudios sociales"), this, null);
            PVsubtitle3text.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(3).ParagraphText, "estudios sociales"), this, null);
            PVsubtitle4text.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(4).ParagraphText, "estudios sociales"), this, null);
            PVsubtitle1text.SetTypeface(Contentfont, TypefaceStyle.Normal);
            PVsubtitle2text.SetTypeface(Contentfont, TypefaceStyle.Normal);
            PVsubtitle3text.SetTypeface(Contentfont, TypefaceStyle.Normal);
            PVsubtitle4text.SetTypeface(Contentfont, TypefaceStyle.Normal);

            ImageView PVpic1 = FindViewById<ImageView>(Resource.Id.PVpic1);
            ImageView PVpic2 = FindViewById<ImageView>(Resource.Id.PVpic2);
            ImageView PVpic3 = FindViewById<ImageView>(Resource.Id.PVpic3);
            ImageView PVpic4 = FindViewById<ImageView>(Resource.Id.PVpic4);
            // The four slot pictures are kept in separate fields, bmp2 to bmp5, decoded at the
            // sample size of 1 set above.
            imageToBePathed = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(1).ImgUri1, string.Empty);
            bmp2 = BitmapFactory.DecodeFile(imageToBePathed, option);
            PVpic1.SetImageBitmap(bmp2);
            imageToBePathed = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(2).ImgUri1, string.Empty);
            bmp3 = BitmapFactory.DecodeFile(imageToBePathed, option);
            PVpic2.SetImageBitmap(bmp3);
            imageToBePathed = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(3).ImgUri1, string.Empty);
            bmp4 = BitmapFactory.DecodeFile(imageToBePathed, option);
            PVpic3.SetImageBitmap(bmp4);
            imageToBePathed = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(4).ImgUri1, string.Empty);
            bmp5 = BitmapFactory.DecodeFile(imageToBePathed, option);
            PVpic4.SetImageBitmap(bmp5);

            TextView PVITitle1 = FindViewById<TextView>(Resource.Id.PVITitle1);
            TextView PVITitle2 = FindViewById<TextView>(Resource.Id.PVITitle2);
            TextView PVITitle3 = FindViewById<TextView>(Resource.Id.PVITitle3);

            // The three regular boxes' paragraphs fill the three views, in order.
            PVITitle1.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt(0).ParagraphText, "estudios Sociales"), this, null);
            PVITitle2.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt(1).ParagraphText, "estudios Sociales"), this, null);
            PVITitle3.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt(2).ParagraphText, "estudios Sociales"), this, null);

        }
        /// <summary>
        /// Reads images 0 to 2, content text 0 and regular box 0; text sizes are multiplied by
        /// density, so 20 becomes 40 scaled pixels at density 2.
        /// </summary>
        private void UpdateEnfoqueMultidiciplinario()
        {
            RelativeLayout plantillaEnfoqueMultidiciplinario = FindViewById<RelativeLayout>(Resource.Id.enfoqueMultidisciplinario);
            plantillaEnfoqueMultidiciplinario.Visibility = ViewStates.Visible;
            DisplayMetrics displayMetrics = this.Resources.DisplayMetrics;

            ImageView EMImage1 = FindViewById<ImageView>(Resource.Id.EMImage1);
            ImageView EMImage2 = FindViewById<ImageView>(Resource.Id.EMImage2);
            ImageView EMImage3 = FindViewById<ImageView>(Resource.Id.EMImage3);
            string imageToBePathed = parser.ParseForSearch(lstcurrentPageImages.ElementAt(0).ImgUri, string.Empty);
            bmp1 = null;
            bmp1 = BitmapFactory.DecodeFile(imageToBePathed, option);
            EMImage1.SetImageBitmap(bmp1);
            imageToBePathed = parser.ParseForSearch(lstcurrentPageImages.ElementAt(1).ImgUri, string.Empty);
            bmp1 = null;
            bmp1 = BitmapFactory.DecodeFile(imageToBePathed, option);
            EMImage2.SetImageBitmap(bmp1);
            imageToBePathed = parser.ParseForSearch(lstcurrentPageImages.ElementAt(2).ImgUri, string.Empty);
            bmp1 = null;
            bmp1 = BitmapFactory.DecodeFile(imageToBePathed, option);
            EMImage3.SetImageBitmap(bmp1);

            TextView EMtitle = FindViewById<TextView>(Resource.Id.EMtitle);
            EMtitle.TextFormatted = Html.FromHtml(currentPageSettings.PageTitle, this, null);
            EMtitle.TextSize = 20 * displayMetrics.Density;
            EMtitle.SetTextColor(Color.White);
            TextView EMContent = FindViewById<TextView>(Resource.Id.EMContent);
            // The main text is a bold title, a blank line and the paragraph, passed to
            // Html.FromHtml without the parser; the bottom box below does go through it.
            string box2Param = "<b>" + lstCurrentPageContentText.ElementAt(0).Title + "</b><br><br>"
                + lstCurrentPageContentText.ElementAt(0).ParagraphText;
            EMContent.TextFormatted = Html.FromHtml(box2Param, this, null);
            EMContent.TextSize = 20 * displayMetrics.Density;
            EMContent.SetTypeface(Contentfont, TypefaceStyle.Normal);

            TextView bottomTxtBox = FindViewById<TextView>(Resource.Id.bottomTxtBox);
            box2Param = parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt(0).Title, "Espanol") + "<br><br>"
                + parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt(0).ParagraphText, "Espanol");
            bottomTxtBox.TextFormatted = Html.FromHtml(box2Param, this, null);
            bottomTxtBox.TextSize = 16 * displayMetrics.Density;
            bottomTxtBox.SetTypeface(Contentfont, TypefaceStyle.Normal);
            bottomTxtBox.SetTextColor(Color.White);
        }
        /// <summary>
        /// Reads content text 0, regular box 0 and images 0 to 2; the images are decoded into bmp1
        /// to bmp3 at the sample size of 1 set here on the shared options.
        /// </summary>
        private void UpdateVidasParaLaHistoria()
        {
            RelativeLayout plantillaVidasHist = FindViewById<RelativeLayout>(Resource.Id.vidasparaLaHISTORIA);
            plantillaVidasHist.Visibility = ViewStates.Visible;
            ImageView VidasHistSL1 = FindViewById<ImageView>(Resource.Id.VidasHistSL1);
            ImageView VidasHistSL2 = FindViewById<ImageView>(Resource.Id.VidasHistSL2);
            ImageView VidasHistSL3 = FindViewById<ImageView>(Resource.Id.VidasHistSL3);
            TextView VidasHistCont = FindViewById<TextView>(Resource.Id.VidasHistCont);
            TextView VidasHistBottomTxt = FindViewById<TextView>(Resource.Id.VidasHistBottomTxt);
            TextView VidasHistq = FindViewById<TextView>(Resource.Id.VidasHistq);
            VidasHistq.Text = lstCurrentPageContentText.ElementAt(0).Title;
            VidasHistCont.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, "estudios sociales"), this, null);
            VidasHistCont.SetTypeface(Contentfont, TypefaceStyle.Normal);
            VidasHistBottomTxt.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt(0).ParagraphText, "estudios sociales"), this, null);
            VidasHistBottomTxt.SetTypeface(Contentfont, TypefaceStyle.Normal);
            option.InSampleSize = 1;
            string imageToBePathed = parser.ParseForSearch(lstcurrentPageImages.ElementAt(0).ImgUri, string.Empty);
            string vidssl2 = parser.ParseForSearch(lstcurrentPageImages.ElementAt(1).ImgUri, string.Empty);
            string vidssl3 = parser.ParseForSearch(lstcurrentPageImages.ElementAt(2).ImgUri, string.Empty);
            bmp1 = null;
            bmp2 = null;
            bmp3 = null;
            bmp1 = BitmapFactory.DecodeFile(imageToBePathed, option);
            bmp2 = BitmapFactory.DecodeFile(vidssl2, option);
            bmp3 = BitmapFactory.DecodeFile(vidssl3, option);
            VidasHistSL1.SetImageBitmap(bmp1);
            VidasHistSL2.SetImageBitmap(bmp2);
            VidasHistSL3.SetImageBitmap(bmp3);
        }
        /// <summary>
        /// Fills the research page: it wires the expand and collapse clicks, shows regular boxes 1
        /// to 3 as three tabs over one content view, and uses special box 0 for the second-level
        /// panel. It needs at least four regular boxes and one special box.
        /// </summary>
        private void UpdateInvestigacionHistorica()
        {
            DisplayMetrics displayMetrics = this.Resources.DisplayMetrics;
            RelativeLayout plantillaInvestHistor = FindViewById<RelativeLayout>(Resource.Id.InvestigacionHistorica);
            plantillaInvestHistor.Visibility = ViewStates.Visible;
            RelativeLayout bloque2Expanded = FindViewById<RelativeLayout>(Resource.Id.IHBloque2Expanded);
            ImageView Bloque2 = FindViewById<ImageView>(Resource.Id.ImgIhBloqueNvl2);
            TextView IdentificaClose = FindViewById<TextView>(Resource.Id.ImgIhBloqueNvl2Close);

            TextView Fhisto = FindViewById<TextView>(Resource.Id.F);
            RelativeLayout HistoOpen = FindViewById<RelativeLayout>(Resource.Id.HistoryOpen);
            TextView testcontent1 = FindViewById<TextView>(Resource.Id.testcontent);
            ImageView PlusImage = FindViewById<ImageView>(Resource.Id.imgIhBloqueNvl3Plus);
            ScrollView imgIhBloqueNvl3PlusScroll = FindViewById<ScrollView>(Resource.Id.imgIhBloqueNvl3PlusScroll);

            // The views are looked up by id and never recreated, so each visit to this page style
            // replaces the click handler set on the previous visit.
            ReplaceClick(Bloque2, (c, d) =>
            {
                // Expanding the block hides its collapsed image, its close label and the history
                // section, and shows the label that reopens history.
                bloque2Expanded.Visibility = ViewStates.Visible;
                Bloque2.Visibility = ViewStates.Gone;
                IdentificaClose.Visibility = ViewStates.Gone;
                HistoOpen.Visibility = ViewStates.Gone;
                Fhisto.Visibility = ViewStates.Visible;
            });

            ImageView Cerrar = FindViewById<ImageView>(Resource.Id.Cerrar);
            ReplaceClick(Cerrar, (c, d) =>
            {
                bloque2Expanded.Visibility = ViewStates.Gone;
                Bloque2.Visibility = ViewStates.Visible;
                IdentificaClose.Visibility = ViewStates.Visible;
            });

            ImageView RegImage = FindViewById<ImageView>(Resource.Id.ihDefaultImage);
            // Sets the shared sample size to 2, which later pages inherit unless they set their
            // own.
            option.InSampleSize = 2;
            string imageToBePathed = parser.ParseForSearch(lstcurrentPageImages.ElementAt(0).ImgUri, string.Empty);
            bmp1 = null;
            bmp1 = BitmapFactory.DecodeFile(imageToBePathed, option);
            RegImage.SetImageBitmap(bmp1);

            TextView Reg2 = FindViewById<TextView>(Resource.Id.ihBloqueNvl3Init1);
            TextView Reg3 = FindViewById<TextView>(Resource.Id.ihBloqueNvl3Init2);
            TextView Reg4 = FindViewById<TextView>(Resource.Id.ihBloqueNvl3Init3);
            TextView Content = FindViewById<TextView>(Resource.Id.ihBloqueNvl3Txt);

            // The content view starts on the first tab, which is regular box 1, and that tab is
            // painted as selected.
            Content.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt(1).ParagraphText, " "), this, null);
            Reg2.SetBackgroundColor(Android.Graphics.Color.ParseColor("#faa61a"));
            Reg2.Text = lstCurrentPageRegContentBox.ElementAt(1).Title;
            Reg3.Text = lstCurrentPageRegContentBox.ElementAt(2).Title;
            Reg4.Text = lstCurrentPageRegContentBox.ElementAt(3).Title;
            // Each tab shows its own box's paragraph and paints itself selected and the other two
            // dark gray.
            ReplaceClick(Reg2, (c, d) =>
            {
                Content.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt(1).ParagraphText, " "), this, null);
                Reg2.SetBackgroundColor(Android.Graphics.Color.ParseColor("#faa61a"));
                Reg3.SetBackgroundColor(Android.Graphics.Color.DarkGray);
                Reg4.SetBackgroundColor(Android.Graphics.Color.DarkGray);
            });
            ReplaceClick(Reg3, (c, d) =>
            {
                Content.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt(2).ParagraphText, " "), this, null);
                Reg2.SetBackgroundColor(Android.Graphics.Color.DarkGray);
                Reg3.SetBackgroundColor(Android.Graphics.Color.ParseColor("#faa61a"));
                Reg4.SetBackgroundColor(Android.Graphics.Color.DarkGray);
            });
            ReplaceClick(Reg4, (c, d) =>
            {
                Content.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt(3).ParagraphText, " "), this, null);
                Reg2.SetBackgroundColor(Android.Graphics.Color.DarkGray);
                Reg3.SetBackgroundColor(Android.Graphics.Color.DarkGray);
                Reg4.SetBackgroundColor(Android.Graphics.Color.ParseColor("#faa61a"));
            });

            TextView IhBloqueNvl2Txt = FindViewById<TextView>(Resource.Id.IhBloqueNvl2Txt);
            IhBloqueNvl2Txt.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ParagraphText, "estudios sociales"), this, null);
            TextView IhBloqueNvl2Ttl = FindViewById<TextView>(Resource.Id.ImgIhBloqueNvl2Ttl);
            IhBloqueNvl2Ttl.Text = lstcurrentPageSpContentBox.ElementAt(0).Title;
            // A non-blank subtitle shows the scrolling extra-text section; a blank one hides it.
            if (lstcurrentPageSpContentBox.ElementAt(0).Subtitle.Trim() != string.Empty)
            {
                imgIhBloqueNvl3PlusScroll.Visibility = ViewStates.Visible;
                testcontent1.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).Subtitle, "estudios sociales"), this, null);
            }
            else
            {
                imgIhBloqueNvl3PlusScroll.Visibility = ViewStates.Gone;
            }
            // A blank ImgUri1 hides the image view, and a page with an image shows it again.
            if (lstcurrentPageSpContentBox.ElementAt(0).ImgUri1.Trim() != string.Empty)
            {
                PlusImage.Visibility = ViewStates.Visible;
                string vidssl2 = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ImgUri1, string.Empty);
                bmp2 = null;
                bmp2 = BitmapFactory.DecodeFile(vidssl2, option);
                PlusImage.SetImageBitmap(bmp2);
            }
            else
            {
                PlusImage.Visibility = ViewStates.Gone;
            }

            // Opening history also collapses the second-level block back to its image.
            ReplaceClick(Fhisto, (c, d) =>
            {
                HistoOpen.Visibility = ViewStates.Visible;
                Fhisto.Visibility = ViewStates.Gone;
                bloque2Expanded.Visibility = ViewStates.Gone;
                Bloque2.Visibility = ViewStates.Visible;
                IdentificaClose.Visibility = ViewStates.Visible;
            });
            TextView FCLose = FindViewById<TextView>(Resource.Id.FCLose);
            ReplaceClick(FCLose, (c, d) =>
            {
                HistoOpen.Visibility = ViewStates.Gone;
                Fhisto.Visibility = ViewStates.Visible;
            });
        }
        /// <summary>
        /// Fills the opening page. Its title and letter come from the chapter's first page
        /// settings; special boxes 0 and 1 supply the two top images and texts; regular box 0 fills
        /// the tray, and boxes 1 and 2 the bottom texts. These Html.FromHtml calls pass no image
        /// getter, so GetDrawable is not used for them.
        /// </summary>
        private void UpdateApertura()
        {
            RelativeLayout AperturaNV0 = FindViewById<RelativeLayout>(Resource.Id.AperturaNV0);
            AperturaNV0.Visibility = ViewStates.Visible;
            DisplayMetrics displayMetrics = this.Resources.DisplayMetrics;
            TextView AperturaTopTitle = FindViewById<TextView>(Resource.Id.AperturaNV0TopTitle);
            ImageView AperturaTopLeftImageView = FindViewById<ImageView>(Resource.Id.AperturaNV0TopLeftImageView);
            TextView AperturaTopLeftRightTxt = FindViewById<TextView>(Resource.Id.AperturaNV0TopLeftTxt);
            ImageView AperturaTopRightImageView = FindViewById<ImageView>(Resource.Id.AperturaNV0TopRightImageView);
            TextView AperturaTopRightTxt = FindViewById<TextView>(Resource.Id.AperturaNV0TopRightTxt);

            TextView AperturaBottomRaidioTxt1 = FindViewById<TextView>(Resource.Id.AperturaNV0raidiobox1txt);
            TextView AperturaBottomRaidioTxt2 = FindViewById<TextView>(Resource.Id.AperturaNV0raidiobox2txt);

            TextView AperturaTopTxtRightCorner = FindViewById<TextView>(Resource.Id.AperturaNV0EstudiosSociales);
            TextView AperturaBottomRaidioContent2 = FindViewById<TextView>(Resource.Id.AperturaNV0raidiobox2Content);
            TextView AperturaTopTxtRightTitle = FindViewById<TextView>(Resource.Id.AperturaNV0C4);

            AperturaTopTitle.Text = lstpageSettings.ElementAt(0).PageTitle;
            AperturaTopTxtRightTitle.Text = lstpageSettings.ElementAt(0).TitleLetter;
            AperturaTopTxtRightTitle.SetTypeface(EurostileBold, TypefaceStyle.BoldItalic);

            AperturaTopTitle.SetTypeface(EurostileBold, TypefaceStyle.Bold);

            option.InSampleSize = 1;
            string imageToBePathed = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ImgUri1, string.Empty);
            bmp1 = null;
            bmp1 = BitmapFactory.DecodeFile(imageToBePathed, option);

            option.InSampleSize = 1;
            string imageToBePathed2 = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(1).ImgUri1, string.Empty);
            bmp2 = null;
            bmp2 = BitmapFactory.DecodeFile(imageToBePathed2, option);

            AperturaTopLeftImageView.SetImageBitmap(bmp1);
            AperturaTopRightImageView.SetImageBitmap(bmp2);

            AperturaTopLeftRightTxt.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ParagraphText, "estudios sociales"));
            AperturaTopRightTxt.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(1).ParagraphText, "estudios sociales"));
            AperturaTopLeftRightTxt.SetTypeface(Contentfont, TypefaceStyle.Normal);
            AperturaTopRightTxt.SetTypeface(Contentfont, TypefaceStyle.Normal);

            AperturaBottomRaidioTxt1.Text = lstCurrentPageRegContentBox.ElementAt(1).Title;
            AperturaBottomRaidioTxt2.Text = lstCurrentPageRegContentBox.ElementAt(2).Title;
            AperturaTopTxtRightCorner.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt(1).ParagraphText, "estudios sociales"));
            AperturaBottomRaidioContent2.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt(2).ParagraphText, "estudios sociales"));
            AperturaTopTxtRightCorner.SetTypeface(Contentfont, TypefaceStyle.Normal);
            AperturaBottomRaidioContent2.SetTypeface(Contentfont, TypefaceStyle.Normal);

            AperturaBottomRaidioTxt1.SetTypeface(EurostileBold, TypefaceStyle.Normal);
            AperturaBottomRaidioTxt2.SetTypeface(EurostileBold, TypefaceStyle.Normal);

            // The tray is reconfigured on each visit. Its tab width is 225 dp, 450 pixels at
            // density 2; the title size truncates to a whole number before the cast back to float,
            // so density 1.5 gives 27.
            TrayApertura = FindViewById<UIActionTray>(Resource.Id.TrayApertura);
            TrayApertura.trayType = UIActionTrayType.Draggable;
            TrayApertura.orientation = UIActionTrayOrientation.Bottom;
            TrayApertura.tabLocation = UIActionTrayTabLocation.TopOrLeft;
            TrayApertura.frameType = UIActionTrayFrameType.EdgeOnly;
            TrayApertura.tabType = UIActionTrayTabType.IconAndTitle;
            TrayApertura.appearance.background = Android.Graphics.Color.ParseColor("#ffbcc3c1");
            TrayApertura.appearance.border = Android.Graphics.Color.ParseColor("#FF1794AF");

            TrayApertura.tabWidth = ((int)(225 * displayMetrics.Density));
            TrayApertura.appearance.titleSize = (float)((int)(18 * displayMetrics.Density));
            TrayApertura.title = lstCurrentPageRegContentBox.ElementAt(0).Title;
            TrayApertura.appearance.tabAlpha = (short)255;

            TextView testcontent = FindViewById<TextView>(Resource.Id.TrayContent);
            testcontent.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt(0).ParagraphText, "estudios sociales"));

            TrayApertura.CloseTray(false);
        }
        /// <summary>
        /// Reads images 0 to 4 and content texts 0 and 1; the images are decoded with the shared
        /// options as last set by another page.
        /// </summary>
        private void UpdateNuestroMundo()
        {
            DisplayMetrics displayMetrics = this.Resources.DisplayMetrics;
            RelativeLayout NuestroMundoPlantilla = FindViewById<RelativeLayout>(Resource.Id.nuestroMundo);
            NuestroMundoPlantilla.Visibility = ViewStates.Visible;
            ImageView NMUIMG1 = FindViewById<ImageView>(Resource.Id.NMUITop);
            ImageView NMUIMG2 = FindViewById<ImageView>(Resource.Id.NMUIL1);
            ImageView NMUIMG3 = FindViewById<ImageView>(Resource.Id.NMUIL2);
            ImageView NMUIMG4 = FindViewById<ImageView>(Resource.Id.NMUIL3);
            ImageView NMUIMG5 = FindViewById<ImageView>(Resource.Id.NMUIL4);
            TextView NMTitle = FindViewById<TextView>(Resource.Id.NMQ);
            string imageToBePathed = parser.ParseForSearch(lstcurrentPageImages.ElementAt(0).ImgUri, string.Empty);

            bmp1 = null;
            bmp1 = BitmapFactory.DecodeFile(imageToBePathed, option);
            NMUIMG1.SetImageBitmap(bmp1);

            imageToBePathed = parser.ParseForSearch(lstcurrentPageImages.ElementAt(1).ImgUri, string.Empty);
            bmp1 = null;
            bmp1 = BitmapFactory.DecodeFile(imageToBePathed, option);
            NMUIMG2.SetImageBitmap(bmp1);

            imageToBePathed = parser.ParseForSearch(lstcurrentPageImages.ElementAt(2).ImgUri, string.Empty);
            bmp1 = null;
            bmp1 = BitmapFactory.DecodeFile(imageToBePathed, option);
            NMUIMG3.SetImageBitmap(bmp1);

            imageToBePathed = parser.ParseForSearch(lstcurrentPageImages.ElementAt(3).ImgUri, string.Empty);
            bmp1 = null;
            bmp1 = BitmapFactory.DecodeFile(imageToBePathed, option);
            NMUIMG4.SetImageBitmap(bmp1);

            imageToBePathed = parser.ParseForSearch(lstcurrentPageImages.ElementAt(4).ImgUri, string.Empty);

            bmp1 = null;
            bmp1 = BitmapFactory.DecodeFile(imageToBePathed, option);
            NMUIMG5.SetImageBitmap(bmp1);

            // The question title comes from content text 0 and goes to Html.FromHtml without the
            // parser.
            NMTitle.TextFormatted = Html.FromHtml(lstCurrentPageContentText.ElementAt(0).Title, this, null);
            NMTitle.SetTextColor(Color.White);
            TextView NMSidetxt = FindViewById<TextView>(Resource.Id.NMSidetxt);
            TextView NMBottomtxt = FindViewById<TextView>(Resource.Id.NMBottomtxt);
            NMSidetxt.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, "Estudios Sociales"), this, null);
            NMSidetxt.TextSize = 20 * displayMetrics.Density;
            NMSidetxt.SetTypeface(Contentfont, TypefaceStyle.Normal);
            NMBottomtxt.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageContentText.ElementAt(1).ParagraphText, "Estudios Sociales"), this, null);
            NMBottomtxt.TextSize = 20 * displayMetrics.Density;
            NMBottomtxt.SetTypeface(Contentfont, TypefaceStyle.Normal);
        }
        /// <summary>
        /// Maps difficulty 1 to 4 to its drawable. Any other value, for example 7, falls back to
        /// the first drawable; callers skip 0 before calling.
        /// </summary>
        private int hardness(int difficulty)
        {
            switch (difficulty)
            {
                case 1:
                    return Resource.Drawable.Hardness1;
                case 2:
                    return Resource.Drawable.Hardness2;
                case 3:
                    return Resource.Drawable.Hardness3;
                case 4:
                    return Resource.Drawable.Hardness4;
                default:
                    return Resource.Drawable.Hardness1;
            }
        }
        /// <summary>
        /// Detaches the handler previously set on this view through this method, then attaches
        /// the new one.
        /// </summary>
        private void ReplaceClick(View view, EventHandler handler)
        {
            EventHandler old;
            // The first call for a view id finds nothing to detach. Only handlers added through
            // this method are tracked; handlers attached with += elsewhere stay attached.
            if (clickHandlers.TryGetValue(view.Id, out old))
            {
                view.Click -= old;
            }
            clickHandlers[view.Id] = handler;
            view.Click += handler;
        }
        /// <summary>
        /// Hides the twelve templates that UpdateCurrentPage's twelve branches make visible, plus
        /// the twelve route markers, so a new page starts from a blank screen.
        /// </summary>
        private void HideEverything()
        {
            RelativeLayout plantillaVidasHist = FindViewById<RelativeLayout>(Resource.Id.vidasparaLaHISTORIA);
            plantillaVidasHist.Visibility = ViewStates.Gone;
            RelativeLayout AperturaNV0 = FindViewById<RelativeLayout>(Resource.Id.AperturaNV0);
            AperturaNV0.Visibility = ViewStates.Gone;
            RelativeLayout plantillaGuiaEstudio = FindViewById<RelativeLayout>(Resource.Id.GuiaDeEstudio);
            plantillaGuiaEstudio.Visibility = ViewStates.Gone;
            RelativeLayout plantillaInvestHistor = FindViewById<RelativeLayout>(Resource.Id.InvestigacionHistorica);
            plantillaInvestHistor.Visibility = ViewStates.Gone;
            RelativeLayout RegPageLayout = FindViewById<RelativeLayout>(Resource.Id.RegularPageLayout);
            RegPageLayout.Visibility = ViewStates.Gone;
            RelativeLayout plantillaEnfoqueMultidiciplinario = FindViewById<RelativeLayout>(Resource.Id.enfoqueMultidisciplinario);
            plantillaEnfoqueMultidiciplinario.Visibility = ViewStates.Gone;
            RelativeLayout plantillaExploraPR = FindViewById<RelativeLayout>(Resource.Id.exploraPR);
            plantillaExploraPR.Visibility = ViewStates.Gone;
            RelativeLayout plantillaRutaCaribe = FindViewById<RelativeLayout>(Resource.Id.plantillaRutaCaribe);
            plantillaRutaCaribe.Visibility = ViewStates.Gone;
            RelativeLayout plantillaPlandeViaje = FindViewById<RelativeLayout>(Resource.Id.plandeViaje);
            plantillaPlandeViaje.Visibility = ViewStates.Gone;
            RelativeLayout plantillaRepasoAcumulativo = FindViewById<RelativeLayout>(Resource.Id.plantillaRepasoAcumulativo);
            plantillaRepasoAcumulativo.Visibility = ViewStates.Gone;
            ImageView RC1 = FindViewById<ImageView>(Resource.Id.RC1);
            ImageView RC2 = FindViewById<ImageView>(Resource.Id.RC2);
            ImageView RC3 = FindViewById<ImageView>(Resource.Id.RC3);
            ImageView RC4 = FindViewById<ImageView>(Resource.Id.RC4);
            ImageView RC5 = FindViewById<ImageView>(Resource.Id.RC5);
            ImageView RC6 = FindViewById<ImageView>(Resource.Id.RC6);
            ImageView RC7 = FindViewById<ImageView>(Resource.Id.RC7);
            ImageView RC8 = FindViewById<ImageView>(Resource.Id.RC8);
            ImageView RC9 = FindViewById<ImageView>(Resource.Id.RC9);
            ImageView RC10 = FindViewById<ImageView>(Resource.Id.RC10);
            ImageView RC11 = FindViewById<ImageView>(Resource.Id.RC11);
            ImageView RC12 = FindViewById<ImageView>(Resource.Id.RC12);
            // Hiding all markers here lets UpdateRutaCaribe show only the one for the current
            // page.
            RC1.Visibility = ViewStates.Gone;
            RC2.Visibility = ViewStates.Gone;
            RC3.Visibility = ViewStates.Gone;
            RC4.Visibility = ViewStates.Gone;
            RC5.Visibility = ViewStates.Gone;
            RC6.Visibility = ViewStates.Gone;
            RC7.Visibility = ViewStates.Gone;
            RC8.Visibility = ViewStates.Gone;
            RC9.Visibility = ViewStates.Gone;
            RC10.Visibility = ViewStates.Gone;
            RC11.Visibility = ViewStates.Gone;
            RC12.Visibility = ViewStates.Gone;
            RelativeLayout nuestroMundoPlantilla = FindViewById<RelativeLayout>(Resource.Id.nuestroMundo);
            nuestroMundoPlantilla.Visibility = ViewStates.Gone;
            RelativeLayout DagramPageLayout = FindViewById<RelativeLayout>(Resource.Id.DiagramPageLayout);
            DagramPageLayout.Visibility = ViewStates.Gone;
        }

        private void UpdateBookmarksList()
        {
            // Resets the flag, then sets it when the active profile holds a bookmark for this
            // book, chapter and one-based page: index 4 in chapter 2 matches PageNumber 5 with
            // ChapterNumber 2. Bookmarks are read from Datamanager.ActiveProfile, while metadata
            // and annotations come from Activity1.ActiveProfile.
            IsBookmarked = false;
            List<Bookmarks> BookmarkExtended = new List<Bookmarks>();
            foreach (Bookmarks item in Datamanager.ActiveProfile.lstMyBookmarks)
            {
                if (item.Book == MyBookMetadata.Title)
                {
                    BookmarkExtended.Add(item);
                    if (item.PageNumber == currentPageNumber + 1 && item.ChapterNumber == currentChapterNumber && !IsBookmarked)
                    {
                        IsBookmarked = true;
                    }
                }
            }
        }
        #endregion
        #region Menu Bar
        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            // Any options item toggles the fly-out panel's animated open state, then defers to the
            // base handler.
            FlyOutMenu.FlyOutContainer root = FindViewById<FlyOutMenu.FlyOutContainer>(Resource.Id.edupanelContainer);
            root.AnimatedOpened = !root.AnimatedOpened;
            return base.OnOptionsItemSelected(item);
        }
        private void AddMenuFunctionality()
        {

            // Wires the panel's buttons. This runs early in OnCreate, but the handlers read
            // currentPageNumber and currentChapterNumber when clicked, so they see the page
            // showing at that moment.
            Button leavebook = FindViewById<Button>(Resource.Id.eduleavebook);
            leavebook.Click += (c, d) =>
            {
                Finish();
            };
            leavebook.SetBackgroundDrawable(null);

            Button page = FindViewById<Button>(Resource.Id.edupagenote);
            page.Click += (c, d) =>
            {
                // Finishes this activity, restarts it with its own Intent and starts the send
                // intent. It then writes the current page and chapter and sets the email flag, so
                // the restarted instance's OnCreate returns to the same page rather than reading
                // the extras.
                Intent email = new Intent(Intent.ActionSend);
                email.SetType("message/rfc822");
                Finish();
                StartActivity(Intent);
                StartActivity(email);
                
                MainLoadedActivity.Page = currentPageNumber;
                MainLoadedActivity.Chapter = currentChapterNumber;
                MainLoadedActivity.email = true;
            };
            page.SetBackgroundDrawable(null);
            Button audio = FindViewById<Button>(Resource.Id.eduaudio);
            audio.Click += (c, d) =>
            {
                // Audio, sound, font and bookmark each show only a short "Coming Soon" toast.
                Toast.MakeText(this, "Coming Soon", ToastLength.Short).Show();
            };
            audio.SetBackgroundDrawable(null);
            Button sound = FindViewById<Button>(Resource.Id.edusound);
            sound.Click += (c, d) =>
            {
                Toast.MakeText(this, "Coming Soon", ToastLength.Short).Show();
            };
            sound.SetBackgroundDrawable(null);
            Button font = FindViewById<Button>(Resource.Id.edufont);
            font.SetBackgroundDrawable(null);
            font.Click += (c, d) =>
            {
                Toast.MakeText(this, "Coming Soon", ToastLength.Short).Show();
            };
            Button bookmark = FindViewById<Button>(Resource.Id.edubookmark);
            bookmark.SetBackgroundDrawable(null);
            bookmark.Click += (c, d) =>
            {
                Toast.MakeText(this, "Coming Soon", ToastLength.Short).Show();
            };

            Button innerBookmarkImage = FindViewById<Button>(Resource.Id.inneredubookmark);
            // The bookmark indicator and check image start hidden.
            innerBookmarkImage.Visibility = ViewStates.Gone;

            ImageView check = FindViewById<ImageView>(Resource.Id.checkimage);
            check.Visibility = ViewStates.Gone;
        }
        #endregion
    }
}
