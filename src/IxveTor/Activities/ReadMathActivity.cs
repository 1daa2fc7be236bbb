/*
 * Displays one chapter of a math book from a chapter XML file, page by page, with a collapsible
 * teacher's guide and a left column of vocabulary and sidebar items. OnCreate resolves the book,
 * chapter and page from the launching Intent, or from static values in MainLoadedActivity after a
 * restart. LoadXMLFile fills xdoc, and the Load...FromXML methods turn it into parallel per-page
 * collections indexed by currentPageNumber. UpdateCurrentPage is the render path for every page
 * change: it recycles the pooled bitmaps, hides the template layouts, then dispatches on the
 * page's PageStyle to one Insert or Update method that fills its layout. The arrow buttons move
 * through pages and across chapter files, reloading the per-page collections when the chapter
 * changes. The activity is also the Html image getter, so images embedded in guide text are loaded
 * through GetDrawable.
 */
using Android.App;
using Android.Text;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Util;
using System.Collections.ObjectModel;
using System.Xml;
using System.Xml.Linq;
using System.Linq;
using System.Text;
using System.IO;
using IxveTor.Classes;
using Java.IO;
using LorraRio.Books.BookModels;
using System.Collections.Generic;
using System;
using LorraRio.Models;
using Android.Preferences;
namespace IxveTor.Activities
{
    /// <summary>
    /// Sensor landscape lets the device turn between the two landscape orientations but never go to
    /// portrait. Implementing Html.IImageGetter lets Html.FromHtml calls that pass this activity
    /// send each img source to GetDrawable.
    /// </summary>
    [Activity(Label = "Math", Theme = "@style/myTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.SensorLandscape)]
    public class ReadMathActivity : Activity, Html.IImageGetter
    {
        #region GuiasMaestro
        /// <summary>
        /// Collapsed teacher's guide buttons. Which one is visible depends on whether the book path
        /// contains /Esp/, and both open the same panel through BtnMaestroEsp_Click.
        /// </summary>
        ImageView BtnMaestroEsp;
        ImageView BtnMaestroIng;
        /// <summary>
        /// Panel holding the guide sections. It is visible only while the guide is open, and
        /// OnCreate sets it to Gone for books outside the teacher-resources folder.
        /// </summary>
        RelativeLayout GuiasMaestro;
        Button CerrarGuia;
        /// <summary>
        /// Each of the nine section buttons pairs with the TextView of the same prefix below.
        /// maestroBtncontrol wires each button to toggle its own text.
        /// </summary>
        Button StandardBtn;
        Button ConceptBtn;
        Button InitialBtn;
        Button DevelopBtn;
        Button FinalBtn;
        Button objectivesBtn;
        Button ThinkBtn;
        Button TeacherInfoBtn;
        Button ErrorsBtn;
        TextView StandardTxt;
        TextView ConceptTxt;
        TextView InitialTxt;
        TextView DevelopTxt;
        TextView FinalTxt;
        TextView objectivesTxt;
        TextView ThinkTxt;
        TextView TeacherInfoTxt;
        TextView ErrorsTxt;
        /// <summary>
        /// Divider lines under the first eight sections. CommonErrors has no divider, so
        /// btnMaestrogone and BtnMaestroEsp_Click handle eight lines for nine sections.
        /// </summary>
        View Linea1;
        View Linea2;
        View Linea3;
        View Linea4;
        View Linea5;
        View Linea6;
        View Linea7;
        View Linea8;
        #endregion

        #region variables
        /// <summary>
        /// Metadata entry for the open book, taken from the active profile by the BookPosition
        /// extra. Its NumberOfChapters limits forward chapter navigation, and its BookLocation
        /// feeds the glossary image paths.
        /// </summary>
        public BookMetadata MyBookMetadata;
        /// <summary>
        /// Number of PageSettings elements in the loaded chapter, so page indices run from 0 to
        /// pageCount - 1.
        /// </summary>
        int pageCount;
        /// <summary>
        /// Deferred LINQ query over the current xdoc. Each ElementAt or Count runs the Select again
        /// and builds fresh BookSettings objects. It is reassigned whenever a new chapter file is
        /// loaded.
        /// </summary>
        private IEnumerable<BookSettings> lstpageSettings;
        /// <summary>
        /// Deferred query yielding one TeacherContent per TeacherGuide element. BtnMaestroEsp_Click
        /// indexes it by currentPageNumber, so it expects one guide element per page, in page
        /// order.
        /// </summary>
        private IEnumerable<TeacherContent> lstTeacherContent;
        /// <summary>
        /// Per-page collections. Each Load...FromXML method appends one inner sequence per
        /// page-list element, in document order, so index n is expected to match page n of
        /// lstpageSettings. They must be cleared before another chapter is loaded, because Add
        /// appends and the old pages would otherwise keep the low indices.
        /// </summary>
        private ObservableCollection<IEnumerable<ContentText>> lstFileContentText = new ObservableCollection<IEnumerable<ContentText>>();
        private ObservableCollection<IEnumerable<ImageContent>> lstFileImages = new ObservableCollection<IEnumerable<ImageContent>>();
        private ObservableCollection<IEnumerable<SpContentBox>> lstFileSpContentBoxes = new ObservableCollection<IEnumerable<SpContentBox>>();
        private ObservableCollection<IEnumerable<RegContentBox>> lstFileRegContentBoxes = new ObservableCollection<IEnumerable<RegContentBox>>();
        private ObservableCollection<IEnumerable<Glosary>> lstFileGlosary = new ObservableCollection<IEnumerable<Glosary>>();
        /// <summary>
        /// One entry per page of the chapter, in page order, so a position in the chapter opener's
        /// list equals a page index.
        /// </summary>
        private List<ChapterTopicsInfo> lstCurrentChapterTopics = new List<ChapterTopicsInfo>();
        /// <summary>
        /// Bitmap pool for the image-strip templates: slot i holds the bitmap of image i on the
        /// current page. LoadAndRecycleMyBitmaps seeds 20 null slots and recycles them before each
        /// page. The Insert methods add slots when a page has more images than that.
        /// </summary>
        private List<Bitmap> lstMyUsableBitmaps = new List<Bitmap>();
        /// <summary>
        /// Bitmap shown in the vocabulary dialog. It is recycled before the next word's image is
        /// decoded, so this field holds at most one.
        /// </summary>
        Bitmap VocabBMP;
        /// <summary>
        /// Parsed chapter document. The load methods query whichever document is assigned when they
        /// run, so LoadXMLFile must come before them.
        /// </summary>
        private XDocument xdoc;
        /// <summary>
        /// Settings of the page on screen. UpdateCurrentPage replaces it on each page change, and
        /// the glossary query reads its Materia only when that query is enumerated.
        /// </summary>
        private BookSettings currentPageSettings = new BookSettings();
        /// <summary>
        /// Shared parser used for most path and text conversions. Some methods create a local
        /// myParser instead.
        /// </summary>
        private myParser parser = new myParser();
        /// <summary>
        /// Chapter number starting at 1. LoadPreviousPage stops at chapter 1 and LoadNextPage stops
        /// at NumberBookChapters.
        /// </summary>
        private int currentChapterNumber;
        private int NumberBookChapters;
        /// <summary>
        /// Left-column item lists, rebuilt from the current page's special boxes by
        /// AssignItemsToLeftColumn. The click handlers read element 0 of each list at click time.
        /// </summary>
        private List<SpContentBox> lstDidYouKnowItems = new List<SpContentBox>();
        private List<SpContentBox> lstThinkItems = new List<SpContentBox>();
        private List<SpContentBox> lstRememberItems = new List<SpContentBox>();
        private List<SpContentBox> lstLittleBitItems = new List<SpContentBox>();
        private List<SpContentBox> lstToDo = new List<SpContentBox>();
        /// <summary>
        /// Current page's slices of the per-page collections. UpdateCurrentPage sets them before
        /// any template method runs.
        /// </summary>
        private IEnumerable<ImageContent> lstCurrentPageImages;
        private IEnumerable<SpContentBox> lstCurrentPageSpContentBox;
        private IEnumerable<Glosary> lstCurrentPageGlossary;
        /// <summary>
        /// Folder prefix of the chapter files. Chapter N is read from this prefix plus N.xml or
        /// 0N.xml.
        /// </summary>
        string MyBookLocation;
        int currentPageNumber;
        /// <summary>
        /// Raw PageStyle of the current page. UpdateCurrentPage lowercases it and strips diacritics
        /// to choose a template.
        /// </summary>
        string pageStyle;
        #endregion

        /// <summary>
        /// Section number and name pair shown in the chapter opener's topic list.
        /// </summary>
        public class ChapterTopicsInfo
        {
            #region constructors
            /// <summary>
            /// Stores the values as given. LoadCurrentChapterTopics passes the trimmed title
            /// letter, or five spaces, as the number and the trimmed page title as the name.
            /// </summary>
            public ChapterTopicsInfo(string number, string name)
            {
                this.SectionName = name;
                this.SectionNumber = number;
            }

            /// <summary>
            /// The parameterless form leaves both string properties null.
            /// </summary>
            public ChapterTopicsInfo()
            {

            }
            #endregion

            #region GetandSet

            public string SectionNumber { get; set; }
            public string SectionName { get; set; }
            #endregion
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The layout must be set before the FindViewById calls below; without it they find no
            // views.
            SetContentView(Resource.Layout.ReadMathLayout);

            // The loading overlay is made visible at the start of creation.
            RelativeLayout gone = FindViewById<RelativeLayout>(Resource.Id.loadingScreen);
            gone.Visibility = ViewStates.Visible;

            // Wires the bottom menu buttons. Their handlers read currentPageNumber and
            // currentChapterNumber at click time, not at this point.
            AddMenuFunctionality();
           
            #region Get Data asigned previously
            // Missing extras fall back to placeholder text, which int.Parse and Int16.Parse below
            // reject with a FormatException. The BookLocation extra is replaced further down by
            // the metadata path.
            var SelectedPage = Intent.GetStringExtra("SelectedPage") ?? "Data not available";
            MyBookLocation = Intent.GetStringExtra("BookLocation") ?? "Data Not Avalible";
            var ChapterNumber = Intent.GetStringExtra("ChapterNumber") ?? "Data Not Avalible";
            // The email button and a font-size change restart the activity with its original
            // Intent. In that case the page and chapter saved in MainLoadedActivity take
            // precedence over the extras. Both flags are cleared so that a later normal launch
            // reads the extras again.
            if (MainLoadedActivity.email || MainLoadedActivity.fontSizeChanged)
            {
                currentPageNumber = MainLoadedActivity.Page;
                currentChapterNumber = MainLoadedActivity.Chapter;
                MainLoadedActivity.email = false;
                MainLoadedActivity.fontSizeChanged = false;
            }
            else
            {
                // Example: SelectedPage "3" and ChapterNumber "2" open page index 3 of chapter 2.
                currentPageNumber = int.Parse(SelectedPage);
                currentChapterNumber = int.Parse(ChapterNumber);
            }
            #endregion

            #region Get book metadata
            var BookPosition = Intent.GetStringExtra("BookPosition") ?? "Data not available";
            string stringChapterNumber = string.Empty;
            MyBookLocation = Activity1.ActiveProfile.lstMyBookMetadata[Int16.Parse(BookPosition)].BookLocation;
            MyBookLocation = MyBookLocation.Replace("ms-appdata:///local/", Android.OS.Environment.ExternalStorageDirectory.Path + "/.ValreTra/");
            MyBookMetadata = Activity1.ActiveProfile.lstMyBookMetadata[Int16.Parse(BookPosition)];
            NumberBookChapters = MyBookMetadata.NumberOfChapters;
            // Chapters up to 9 try an unpadded file name first and fall back to a zero-padded one
            // when loading throws. For example, chapter 3 tries 3.xml and then 03.xml, while
            // chapter 12 only tries 12.xml. A failure in the fallback load propagates out of
            // OnCreate.
            if (currentChapterNumber <= 9)
            {
                try
                {
                    stringChapterNumber = currentChapterNumber.ToString() + ".xml";
                    LoadXMLFile(MyBookLocation + stringChapterNumber);
                }
                catch (Exception)
                {
                    stringChapterNumber = "0" + currentChapterNumber.ToString() + ".xml";
                    LoadXMLFile(MyBookLocation + stringChapterNumber);
                }
            }
            else
            {
                stringChapterNumber = currentChapterNumber.ToString() + ".xml";
                LoadXMLFile(MyBookLocation + stringChapterNumber);
            }
            #endregion

            #region Load all Data
            // These loaders run against xdoc in this order, and each appends one sequence per
            // page. LoadCurrentChapterTopics enumerates lstpageSettings, so it must follow
            // LoadPageSettingsFromXML. The glossary query reads currentPageSettings only when it
            // is enumerated, which happens after currentPageSettings is set below.
            LoadPageSettingsFromXML();
            LoadRegularContentBoxesFromXML();
            LoadSpecialContentBoxesFromXML();
            LoadImagesFromXML();
            LoadGlosaryFromXML();
            LoadTeacherFromXML();
            LoadCurrentChapterTopics();
            #endregion

            #region Set up page variables

            // ElementAt(0) throws if the chapter has no PageSettings element. pageCount sets the
            // upper bound that LoadNextPage checks.
            currentPageSettings = lstpageSettings.ElementAt(0);
            pageCount = lstpageSettings.Count();
            #endregion

            #region Intitialize Controls
            // Guide controls are looked up here because the label and visibility choices below
            // need them.
            GuiasMaestro = FindViewById <RelativeLayout>(Resource.Id.TeachersGuideText);
            BtnMaestroEsp = FindViewById<ImageView>(Resource.Id.TeachersGuideButtonCollapsedES);
            BtnMaestroIng = FindViewById<ImageView>(Resource.Id.TeachersGuideButtonCollapsedEN);
            CerrarGuia = FindViewById<Button>(Resource.Id.CloseTeachersGuideText); 
            #endregion
            // The guide close button's label follows the book language, judged by /Esp/ in the
            // path.
            if (MyBookLocation.Contains("/Esp/"))
            {
                CerrarGuia.Text = "Guía de Maestro";
            }
            else
            {
                CerrarGuia.Text = "Teacher's Guide"; 

            }

            // The first render happens before the guide fields below are looked up.
            // UpdateCurrentPage and the templates it calls do not use those fields.
            UpdateCurrentPage();

            // Guide access is offered only for books under the teacher-resources folder. Otherwise
            // the panel and both open buttons are hidden.
            if (MyBookLocation.Contains("/Recursos para el docente/"))
            {
                if (MyBookLocation.Contains("/Esp/"))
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

            Linea1 = FindViewById<View>(Resource.Id.linea1);
            Linea2 = FindViewById<View>(Resource.Id.linea2);
            Linea3 = FindViewById<View>(Resource.Id.linea3);
            Linea4 = FindViewById<View>(Resource.Id.linea4);
            Linea5 = FindViewById<View>(Resource.Id.linea5);
            Linea6 = FindViewById<View>(Resource.Id.linea6);
            Linea7 = FindViewById<View>(Resource.Id.linea7);
            Linea8 = FindViewById<View>(Resource.Id.linea8);
            StandardBtn = FindViewById<Button>(Resource.Id.Standards);
            ConceptBtn = FindViewById<Button>(Resource.Id.Concepts);
            InitialBtn = FindViewById<Button>(Resource.Id.InitialText);
            DevelopBtn = FindViewById<Button>(Resource.Id.DevelopText);
            FinalBtn = FindViewById<Button>(Resource.Id.FinalText);
            objectivesBtn = FindViewById<Button>(Resource.Id.Objectives);
            ThinkBtn = FindViewById<Button>(Resource.Id.ThinkingSkills);
            TeacherInfoBtn = FindViewById<Button>(Resource.Id.TeacherInformation);
            ErrorsBtn = FindViewById<Button>(Resource.Id.CommonErrors);
            StandardTxt = FindViewById<TextView>(Resource.Id.StandardText);
            ConceptTxt = FindViewById<TextView>(Resource.Id.ConceptsText);
            InitialTxt = FindViewById<TextView>(Resource.Id.InitialText2);
            DevelopTxt = FindViewById<TextView>(Resource.Id.DevelopText2);
            FinalTxt = FindViewById<TextView>(Resource.Id.FinalText2);
            objectivesTxt = FindViewById<TextView>(Resource.Id.Objectivestxt);
            ThinkTxt = FindViewById<TextView>(Resource.Id.ThinkingSkillstxt);
            TeacherInfoTxt = FindViewById<TextView>(Resource.Id.TeacherInformationtxt);
            ErrorsTxt = FindViewById<TextView>(Resource.Id.CommonErrorstxt);


            // Removes the default button backgrounds so the section buttons start flat. The
            // handlers then draw the selected and unselected states with SetBackgroundColor.
            StandardBtn.SetBackgroundDrawable(null);
            ConceptBtn.SetBackgroundDrawable(null);
            InitialBtn.SetBackgroundDrawable(null); ;
            DevelopBtn.SetBackgroundDrawable(null); ;
            FinalBtn.SetBackgroundDrawable(null);
            objectivesBtn.SetBackgroundDrawable(null);
            ThinkBtn.SetBackgroundDrawable(null);
            TeacherInfoBtn.SetBackgroundDrawable(null);
            ErrorsBtn.SetBackgroundDrawable(null); ;
            // Both language buttons share one handler, which ignores its sender, so the panel
            // content does not depend on which button was pressed.
            CerrarGuia.Click += (object sender, EventArgs e) => CerrarGuia_Click(sender, e);
            BtnMaestroEsp.Click += (object sender, EventArgs e) => BtnMaestroEsp_Click(sender, e);
            BtnMaestroIng.Click += (object sender, EventArgs e) => BtnMaestroEsp_Click(sender, e);
            // Left-column handlers are wired once here. They read the item lists at click time, so
            // they keep working as pages change.
            AssignFuntionsToLeftColumn();


            #region AssignArrowButtons
            ImageButton FlechaButton = FindViewById<ImageButton>(Resource.Id.flechaizquierda);
            ImageButton FlechaButton2 = FindViewById<ImageButton>(Resource.Id.flechaderecha);

            // Page arrows. Chapter boundaries are handled inside LoadPreviousPage and
            // LoadNextPage.
            FlechaButton.Click += (sender, e) => { LoadPreviousPage(); };
            FlechaButton2.Click += (sender, e) => { LoadNextPage(); };

            #endregion

            #region Add Click Events to ListViews
            ListView MyVocabListView = FindViewById<ListView>(Resource.Id.LeftListView);

            // Vocabulary list clicks open the word dialog. insertRegularView sets the adapter for
            // each content page.
            MyVocabListView.ItemClick += VocabLIstView_ItemClick;
            #endregion

        }
        /// <summary>
        /// Closes the guide panel, shows BtnMaestroEsp and resets the first five section buttons to
        /// the unselected look. The section texts keep their visibility until btnMaestrogone runs
        /// on the next open.
        /// </summary>
        void CerrarGuia_Click(object sender, EventArgs e)
        {
            BtnMaestroEsp.Visibility = ViewStates.Visible;
            GuiasMaestro.Visibility = ViewStates.Gone;
            StandardBtn.SetBackgroundColor(Color.Transparent);
            StandardBtn.SetTextColor(Color.Black);
            ConceptBtn.SetBackgroundColor(Color.Transparent);
            ConceptBtn.SetTextColor(Color.Black);
            InitialBtn.SetBackgroundColor(Color.Transparent);
            InitialBtn.SetTextColor(Color.Black); ;
            DevelopBtn.SetBackgroundColor(Color.Transparent);
            DevelopBtn.SetTextColor(Color.Black); ;
            FinalBtn.SetBackgroundColor(Color.Transparent);
            FinalBtn.SetTextColor(Color.Black);
        }
        /// <summary>
        /// Set after the first open so maestroBtncontrol runs only once. A second registration
        /// would add a second toggle handler to each button, and two toggles on one click cancel
        /// each other out.
        /// </summary>
        bool unavez;
        /// <summary>
        /// Opens the guide for the current page. It first hides every section, then fills the
        /// titles and shows only the sections whose paragraph text is not blank, so sections from a
        /// previous page do not linger.
        /// </summary>
        void BtnMaestroEsp_Click(object sender, EventArgs e)
        {
                       btnMaestrogone();
            if (!unavez)
            {
                maestroBtncontrol();
                unavez = true;
            }
            BtnMaestroEsp.Visibility = ViewStates.Gone;
            GuiasMaestro.Visibility = ViewStates.Visible;
            StandardBtn.SetBackgroundColor(Color.Transparent);
            StandardBtn.SetTextColor(Color.Black);
            ConceptBtn.SetBackgroundColor(Color.Transparent);
            ConceptBtn.SetTextColor(Color.Black);
            InitialBtn.SetBackgroundColor(Color.Transparent);
            InitialBtn.SetTextColor(Color.Black); ;
            DevelopBtn.SetBackgroundColor(Color.Transparent);
            DevelopBtn.SetTextColor(Color.Black); ;
            FinalBtn.SetBackgroundColor(Color.Transparent);
            FinalBtn.SetTextColor(Color.Black);
            // The Standards and Concepts titles come from the first guide entry, and the other
            // seven titles come from the current page's entry. Visibility and text for all nine
            // sections come from the current page.
            StandardBtn.Text = lstTeacherContent.ElementAt(0).Standards.Title;
            ConceptBtn.Text = lstTeacherContent.ElementAt(0).Concepts.Title;
            // Each ElementAt walks the deferred guide query up to currentPageNumber and rebuilds
            // those TeacherContent objects. An index past the last guide element throws
            // ArgumentOutOfRangeException.
            InitialBtn.Text = lstTeacherContent.ElementAt(currentPageNumber).InitialText.Title;
            DevelopBtn.Text = lstTeacherContent.ElementAt(currentPageNumber).DevelopText.Title;
            FinalBtn.Text = lstTeacherContent.ElementAt(currentPageNumber).FinalText.Title;
            objectivesBtn.Text = lstTeacherContent.ElementAt(currentPageNumber).ObjectivesText.Title;
            ThinkBtn.Text  = lstTeacherContent.ElementAt(currentPageNumber).ThinkingSkills.Title;
            TeacherInfoBtn.Text = lstTeacherContent.ElementAt(currentPageNumber).TeacherInformation.Title;
            ErrorsBtn.Text= lstTeacherContent.ElementAt(currentPageNumber).CommonErrors.Title;
            
            // A section is shown only when its trimmed paragraph text is non-empty. For example, a
            // paragraph of only spaces keeps its button and line hidden, as btnMaestrogone left
            // them. The text is converted by the parser and rendered as HTML with this activity as
            // the image getter, so img tags reach GetDrawable.
            if (lstTeacherContent.ElementAt(currentPageNumber).Standards.ParagraphText.Trim() != string.Empty)
            {
                StandardBtn.Visibility = ViewStates.Visible;
                Linea1.Visibility = ViewStates.Visible;
                StandardTxt.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstTeacherContent.ElementAt(currentPageNumber).Standards.ParagraphText, "estudios sociales"), this, null);
            }
            if (lstTeacherContent.ElementAt(currentPageNumber).Concepts.ParagraphText.Trim() != string.Empty)
            {
                ConceptBtn.Visibility = ViewStates.Visible;
                Linea2.Visibility = ViewStates.Visible;
                ConceptTxt.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstTeacherContent.ElementAt(currentPageNumber).Concepts.ParagraphText, "estudios sociales"), this, null);
            }
            if (lstTeacherContent.ElementAt(currentPageNumber).InitialText.ParagraphText.Trim() != string.Empty)
            {
                InitialBtn.Visibility = ViewStates.Visible;
                Linea3.Visibility = ViewStates.Visible;
                InitialTxt.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstTeacherContent.ElementAt(currentPageNumber).InitialText.ParagraphText, "estudios sociales"), this, null);
            }
            if (lstTeacherContent.ElementAt(currentPageNumber).DevelopText.ParagraphText.Trim() != string.Empty)
            {
                DevelopBtn.Visibility = ViewStates.Visible;
                Linea4.Visibility = ViewStates.Visible;
                DevelopTxt.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstTeacherContent.ElementAt(currentPageNumber).DevelopText.ParagraphText, "estudios sociales"), this, null);
            }
            if (lstTeacherContent.ElementAt(currentPageNumber).FinalText.ParagraphText.Trim() != string.Empty)
            {
                FinalBtn.Visibility = ViewStates.Visible;
                Linea5.Visibility = ViewStates.Visible;
                FinalTxt.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstTeacherContent.ElementAt(currentPageNumber).FinalText.ParagraphText, "estudios sociales"), this, null);
            }
            if (lstTeacherContent.ElementAt(currentPageNumber).ObjectivesText.ParagraphText.Trim() != string.Empty)
            {
                objectivesBtn.Visibility = ViewStates.Visible;
                Linea6.Visibility = ViewStates.Visible;
                objectivesTxt.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstTeacherContent.ElementAt(currentPageNumber).ObjectivesText.ParagraphText, "estudios sociales"), this, null);
            }
            if (lstTeacherContent.ElementAt(currentPageNumber).ThinkingSkills.ParagraphText.Trim() != string.Empty)
            {
                ThinkBtn.Visibility = ViewStates.Visible;
                Linea7.Visibility = ViewStates.Visible;
                ThinkTxt.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstTeacherContent.ElementAt(currentPageNumber).ThinkingSkills.ParagraphText, "estudios sociales"), this, null);
            }
            if (lstTeacherContent.ElementAt(currentPageNumber).TeacherInformation.ParagraphText.Trim() != string.Empty)
            {
                TeacherInfoBtn.Visibility = ViewStates.Visible;
                Linea8.Visibility = ViewStates.Visible;
                TeacherInfoTxt.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstTeacherContent.ElementAt(currentPageNumber).TeacherInformation.ParagraphText, "estudios sociales"), this, null);
            }
            // CommonErrors has no divider line, so only its button and text are shown.
            if (lstTeacherContent.ElementAt(currentPageNumber).CommonErrors.ParagraphText.Trim() != string.Empty)
            {
                ErrorsBtn.Visibility = ViewStates.Visible;
                ErrorsTxt.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstTeacherContent.ElementAt(currentPageNumber).CommonErrors.ParagraphText, "estudios sociales"), this, null);
            }

        }
        /// <summary>
        /// Registers a toggle on each of the nine section buttons. A hidden text is shown and its
        /// button highlighted; a shown text is hidden and its button reset. It must run only once,
        /// which BtnMaestroEsp_Click enforces with unavez.
        /// </summary>
        public void maestroBtncontrol()
        {
            StandardBtn.Click += (object sender, EventArgs e) =>
            {
                // The test is for Gone rather than Visible, so any state other than Gone counts as
                // open and the click closes it. The other section toggles use the same test.
                if (StandardTxt.Visibility == ViewStates.Gone)
                {
                    StandardBtn.SetBackgroundColor(Color.ParseColor("#004A8F"));
                    StandardBtn.SetTextColor(Color.White);
                    StandardTxt.Visibility = ViewStates.Visible;
                }
                else
                {
                    StandardBtn.SetBackgroundColor(Color.Transparent);
                    StandardBtn.SetTextColor(Color.Black);
                    StandardTxt.Visibility = ViewStates.Gone;
                }
            };
            ConceptBtn.Click += (object sender, EventArgs e) =>
            {
                if (ConceptTxt.Visibility == ViewStates.Gone)
                {
                    ConceptBtn.SetBackgroundColor(Color.ParseColor("#004A8F"));
                    ConceptBtn.SetTextColor(Color.White);
                    ConceptTxt.Visibility = ViewStates.Visible;
                }
                else
                {
                    ConceptBtn.SetBackgroundColor(Color.Transparent);
                    ConceptBtn.SetTextColor(Color.Black);
                    ConceptTxt.Visibility = ViewStates.Gone;
                }
                
            };
            InitialBtn.Click += (object sender, EventArgs e) =>
            {
                if (InitialTxt.Visibility == ViewStates.Gone)
                    {
                InitialBtn.SetBackgroundColor(Color.ParseColor("#004A8F"));
                InitialBtn.SetTextColor(Color.White);
                InitialTxt.Visibility = ViewStates.Visible;
                }
                    else
                    {
                InitialBtn.SetBackgroundColor(Color.Transparent);
                InitialBtn.SetTextColor(Color.Black); ;
                InitialTxt.Visibility = ViewStates.Gone;
                    }
                
            };
            DevelopBtn.Click += (object sender, EventArgs e) =>
            {
                if(DevelopTxt.Visibility ==ViewStates.Gone)
                {
                DevelopBtn.SetBackgroundColor(Color.ParseColor("#004A8F"));
                DevelopBtn.SetTextColor(Color.White); ;
                DevelopTxt.Visibility = ViewStates.Visible;}
                    else
                    {
                        DevelopBtn.SetBackgroundColor(Color.Transparent);
                        DevelopBtn.SetTextColor(Color.Black); ;
                        DevelopTxt.Visibility = ViewStates.Gone;
                    }
                
            };
            FinalBtn.Click += (object sender, EventArgs e) =>
            {
                if (FinalTxt.Visibility == ViewStates.Gone)
                {
                    FinalBtn.SetBackgroundColor(Color.ParseColor("#004A8F"));
                    FinalBtn.SetTextColor(Color.White);
                    FinalTxt.Visibility = ViewStates.Visible;
                }

                else
                {
                    FinalBtn.SetBackgroundColor(Color.Transparent);
                    FinalBtn.SetTextColor(Color.Black);
                    FinalTxt.Visibility = ViewStates.Gone;
                }
                
            };
            objectivesBtn.Click += (object sender, EventArgs e) =>
            {
                if (objectivesTxt.Visibility == ViewStates.Gone)
                {
                    objectivesBtn.SetBackgroundColor(Color.ParseColor("#004A8F"));
                    objectivesBtn.SetTextColor(Color.White);
                    objectivesTxt.Visibility = ViewStates.Visible;
                }
                else
                {
                    objectivesBtn.SetBackgroundColor(Color.Transparent);
                    objectivesBtn.SetTextColor(Color.Black);
                    objectivesTxt.Visibility = ViewStates.Gone;
                }
                
            };
            ThinkBtn.Click += (object sender, EventArgs e) =>
            {
                if (ThinkTxt.Visibility == ViewStates.Gone)
                {
                    ThinkBtn.SetBackgroundColor(Color.ParseColor("#004A8F"));
                    ThinkBtn.SetTextColor(Color.White);
                    ThinkTxt.Visibility = ViewStates.Visible;
                }
                else
                {
                    ThinkBtn.SetBackgroundColor(Color.Transparent);
                    ThinkBtn.SetTextColor(Color.Black);
                    ThinkTxt.Visibility = ViewStates.Gone;
                }
                
            };
            TeacherInfoBtn.Click += (object sender, EventArgs e) =>
            {
                if (TeacherInfoTxt.Visibility == ViewStates.Gone)
                {
                    TeacherInfoBtn.SetBackgroundColor(Color.ParseColor("#004A8F"));
                    TeacherInfoBtn.SetTextColor(Color.White); ;
                    TeacherInfoTxt.Visibility = ViewStates.Visible;
                }
                else
                {
                    TeacherInfoBtn.SetBackgroundColor(Color.Transparent);
                    TeacherInfoBtn.SetTextColor(Color.Black);
                    TeacherInfoTxt.Visibility = ViewStates.Gone;
                }
                
            };
            ErrorsBtn.Click += (object sender, EventArgs e) =>
            {
                if (ErrorsTxt.Visibility == ViewStates.Gone)
                {
                    ErrorsBtn.SetBackgroundColor(Color.ParseColor("#004A8F"));
                    ErrorsBtn.SetTextColor(Color.White);
                    ErrorsTxt.Visibility = ViewStates.Visible;
                }
                else
                {
                    ErrorsBtn.SetBackgroundColor(Color.Transparent);
                    ErrorsBtn.SetTextColor(Color.Black);
                    ErrorsTxt.Visibility = ViewStates.Gone;
                }
                
            };
        }

        /// <summary>
        /// Returns the panel to an empty state: nine buttons, nine texts and eight lines are set to
        /// Gone. BtnMaestroEsp_Click can then show only the sections that have content.
        /// </summary>
        public void btnMaestrogone()
        {
            
            StandardBtn.Visibility = ViewStates.Gone;
            ConceptBtn.Visibility = ViewStates.Gone;
            InitialBtn.Visibility = ViewStates.Gone; ;
            DevelopBtn.Visibility = ViewStates.Gone; ;
            FinalBtn.Visibility = ViewStates.Gone;
            objectivesBtn.Visibility = ViewStates.Gone;
            ThinkBtn.Visibility = ViewStates.Gone;
            TeacherInfoBtn.Visibility = ViewStates.Gone;
            ErrorsBtn.Visibility = ViewStates.Gone; ;
            StandardTxt.Visibility = ViewStates.Gone;
            ConceptTxt.Visibility = ViewStates.Gone;
            InitialTxt.Visibility = ViewStates.Gone;
            DevelopTxt.Visibility = ViewStates.Gone;
            FinalTxt.Visibility = ViewStates.Gone;
            objectivesTxt.Visibility = ViewStates.Gone;
            ThinkTxt.Visibility = ViewStates.Gone;
            TeacherInfoTxt.Visibility = ViewStates.Gone;
            ErrorsTxt.Visibility = ViewStates.Gone;
            Linea1.Visibility = ViewStates.Gone;
            Linea2.Visibility = ViewStates.Gone;
            Linea3.Visibility = ViewStates.Gone;
            Linea4.Visibility = ViewStates.Gone;
            Linea5.Visibility = ViewStates.Gone;
            Linea6.Visibility = ViewStates.Gone;
            Linea7.Visibility = ViewStates.Gone;
            Linea8.Visibility = ViewStates.Gone;
        }
        #region Content Page Functions


        /// <summary>
        /// Prepares the bitmap pool for a new page. On the first call the list is empty and
        /// receives 20 null slots. On later calls each non-null bitmap is recycled and its slot
        /// nulled, which releases the previous page's pixel memory before new images are decoded.
        /// </summary>
        private void LoadAndRecycleMyBitmaps()
        {
            if (lstMyUsableBitmaps.Count == 0)
            {
                for (var c = 0; c < 20; c++)
                {
                    Bitmap b = null;
                    lstMyUsableBitmaps.Add(b);
                }
            }
            else
            {
                // The list length is kept: a pool that grew to 22 slots stays at 22, all null.
                for (var c = 0; c <= lstMyUsableBitmaps.Count() - 1; c++)
                {
                    if (lstMyUsableBitmaps[c] != null)
                    {
                        lstMyUsableBitmaps[c].Recycle();
                        lstMyUsableBitmaps[c] = null;
                    }
                }
            }
        }
        /// <summary>
        /// Renders a content page: title letter and title, the page's images, the left-column
        /// collapse arrows and the vocabulary adapter. Here the bitmaps are decoded straight into
        /// their views rather than into the pool.
        /// </summary>
        private void insertRegularView()
        {
            RelativeLayout RegularView = FindViewById<RelativeLayout>(Resource.Id.RegularView);
            RegularView.Visibility = ViewStates.Visible;

            TextView MyPageSettingsTitleLetter = FindViewById<TextView>(Resource.Id.RegularTitleLetter);
            MyPageSettingsTitleLetter.Text = currentPageSettings.TitleLetter;

            TextView MyPageSettingsPageTitle = FindViewById<TextView>(Resource.Id.RegularPageTitle);
            MyPageSettingsPageTitle.Text = currentPageSettings.PageTitle;

            // A local parser hides the shared field inside this method.
            myParser parser = new myParser();


                LinearLayout MyImageLayoutRegular = FindViewById<LinearLayout>(Resource.Id.ImageLayoutRegular);
                // Views from the previous page are removed before this page's images are added.
                MyImageLayoutRegular.RemoveAllViews();


                Display display 
= WindowManager.DefaultDisplay; 
Android.Graphics.Point size = new Android.Graphics.Point(); 
display.GetSize(size);
 int width = size.X; 
int height = size.Y;

                BitmapFactory.Options myOptions = new BitmapFactory.Options();

                myOptions.InSampleSize = 1;
                myOptions.InPreferredConfig = Bitmap.Config.Rgb565;
                myOptions.InDither = false;                  
                myOptions.InPreferQualityOverSpeed = false; 
                myOptions.InPurgeable = true;
                // Each image path is converted by ParseForSearch, decoded from file and stretched
                // to its view with FitXy. The view ids are the image indices 0, 1, 2 and so on.
                for (var i = 0; i < lstCurrentPageImages.Count(); i++)
                {
                    var img = lstCurrentPageImages.ElementAt(i);
                    string uri = parser.ParseForSearch(img.ImgUri, String.Empty);
                    ImageView showView = new ImageView(this);
                    showView.Id = i;
                    showView.SetPadding(2, 2, 2, 2);
                    Bitmap MyBitmap = BitmapFactory.DecodeFile(uri);
                    showView.SetImageBitmap(MyBitmap);

                    showView.SetScaleType(ImageView.ScaleType.FitXy);
                    MyImageLayoutRegular.AddView(showView);
                }

                ImageButton FlechaButton = FindViewById<ImageButton>(Resource.Id.flechaonbook);
                ImageButton FlechaButtonClosed = FindViewById<ImageButton>(Resource.Id.flechaclosedbook);
                // A page with no images has no first image, and the uri stays null.
                string FocusImgUri = lstCurrentPageImages.Select(i => i.ImgUri).FirstOrDefault();



            // Collapsing hides the left column and swaps in the closed-state arrow, and the closed
            // arrow's handler below reverses this. Both handlers set AnimatedOpened to false,
            // which closes the fly-out menu as well.
            FlechaButton.Click += (sender, e) =>
            {
                FlyOutMenu.FlyOutContainer MyFlyOutContainer = FindViewById<FlyOutMenu.FlyOutContainer>(Resource.Id.flyOutContainer);
                MyFlyOutContainer.AnimatedOpened = false;
                RelativeLayout LeftColumn = FindViewById<RelativeLayout>(Resource.Id.LeftColumn);
                LeftColumn.Visibility = ViewStates.Gone;
                FlechaButton.Visibility = ViewStates.Gone;

                FlechaButtonClosed.Visibility = ViewStates.Visible;

            };
            FlechaButtonClosed.Click += (sender, e) =>
            {
                FlyOutMenu.FlyOutContainer MyFlyOutContainer = FindViewById<FlyOutMenu.FlyOutContainer>(Resource.Id.flyOutContainer);
                MyFlyOutContainer.AnimatedOpened = false;
                RelativeLayout LeftColumn = FindViewById<RelativeLayout>(Resource.Id.LeftColumn);
                LeftColumn.Visibility = ViewStates.Visible;
                FlechaButton.Visibility = ViewStates.Visible;

                FlechaButtonClosed.Visibility = ViewStates.Gone;
            };
            
            // The vocabulary list is bound to the current page's glossary sequence.
            // VocabLIstView_ItemClick indexes the same sequence by position, so the two stay
            // aligned.
            ListView MyVocabListView = FindViewById<ListView>(Resource.Id.LeftListView);
            MyVocabListView.Adapter = new VocabListItemAdapter(this, lstCurrentPageGlossary);
        }

        
        /// <summary>
        /// Shows a dialog for the tapped glossary word. The title is the word wrapped in a
        /// font-color tag, and the body is the image at the word's MathImgUri, decoded from file.
        /// </summary>
        private void VocabLIstView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            int t = e.Position;
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            AlertDialog dialog = alert.Create();
            View view = LayoutInflater.Inflate(Resource.Layout.ImageDialog, null);
            
            dialog.SetView(view);
            dialog.SetTitle(Html.FromHtml("<font color='#8E3792'>" + lstCurrentPageGlossary.ElementAt(e.Position).GlosaryWord + "</font>"));

            // The previous vocabulary bitmap is recycled before the new one is decoded, so
            // repeated taps leave one bitmap in VocabBMP.
            string uri = parser.ParseForSearch(lstCurrentPageGlossary.ElementAt(e.Position).MathImgUri, null);
            if(VocabBMP!=null)
                VocabBMP.Recycle();
            VocabBMP = BitmapFactory.DecodeFile(uri);
            ImageView showView = view.FindViewById<ImageView>(Resource.Id.glossaryImage);
            showView.SetImageBitmap(VocabBMP);
            // The OK handler only logs. AlertDialog buttons dismiss the dialog by default.
            dialog.SetButton("OK", (s, ev) =>
            {
                System.Console.WriteLine("OK Button clicked, alert dismissed");
            });

            dialog.Show();
        }
        /// <summary>
        /// Study-guide template. It shows the layout and title, then puts each page image in a
        /// pooled bitmap slot and sizes its view to the bitmap width times the screen density, at
        /// full parent height.
        /// </summary>
        private void InsertStudyGuide()
        {
            RelativeLayout MyStudyGuideLayout = FindViewById<RelativeLayout>(Resource.Id.StudyGuideViewLayout);
            MyStudyGuideLayout.Visibility = ViewStates.Visible;

            TextView PageSettingsPageTitle = FindViewById<TextView>(Resource.Id.StudyGuidePageTitle);
            PageSettingsPageTitle.Text = currentPageSettings.PageTitle;

            LinearLayout MyStudyGuideImageLayout = FindViewById<LinearLayout>(Resource.Id.StudyGuideImageLayout);
            DisplayMetrics displayMetrics = this.Resources.DisplayMetrics;

            MyStudyGuideImageLayout.RemoveAllViews();


            Display display 
= WindowManager.DefaultDisplay; 
Android.Graphics.Point size = new Android.Graphics.Point(); 
display.GetSize(size);
 int width = size.X; 
int height = size.Y;

            // Slot i of the pool receives image i. The pool starts with 20 slots; when i equals
            // its length, the indexer throws, the catch appends a slot and decodes again. Example:
            // image 21 has index 20, Add raises the length to 21, and slot 20 becomes valid.
            for (int i = 0; i <= lstCurrentPageImages.Count() - 1; i++)
            {
                var img = lstCurrentPageImages.ElementAt(i);
                var uri = parser.ParseForSearch(img.ImgUri, null);

                ImageView showView = new ImageView(this);
                showView.Visibility = ViewStates.Visible;
                GC.Collect();
                try
                {
                    lstMyUsableBitmaps[i] = BitmapFactory.DecodeFile(uri);
                }
                catch
                {
                    Bitmap b = null;
                    lstMyUsableBitmaps.Add(b);
                    lstMyUsableBitmaps[i] = BitmapFactory.DecodeFile(uri);
                    //no usable bitmaps
                }

                showView.SetImageBitmap(lstMyUsableBitmaps[i]);
                int heightImage = lstMyUsableBitmaps[i].Height;
                int widthImage = lstMyUsableBitmaps[i].Width;
                if (width == 2560 && height == 1600)
                {
                    showView.LayoutParameters = new ViewGroup.LayoutParams((int)(lstMyUsableBitmaps[i].Width * displayMetrics.Density), ViewGroup.LayoutParams.MatchParent);
                }
                View borderTop = new View(this);
                View borderBot = new View(this);
                borderTop.Visibility = ViewStates.Visible;
                borderBot.Visibility = ViewStates.Visible;
                borderTop.SetBackgroundColor(Color.ParseColor("#FFFFFF"));
                borderBot.SetBackgroundColor(Color.ParseColor("#FFFFFF"));
                
                borderTop.LayoutParameters = new ViewGroup.LayoutParams(40, ViewGroup.LayoutParams.MatchParent);
                borderBot.LayoutParameters = new ViewGroup.LayoutParams(20, 1000);
                View border = new View(this);
                border.Visibility = ViewStates.Visible;
                border.SetBackgroundColor(Color.ParseColor("#D1D2D4"));
                // The view width is the bitmap's pixel width times the density. An 800-pixel-wide
                // bitmap at density 2.0 gets a 1600-pixel view that matches the parent in height,
                // and FitXy stretches the image to fill it.
                showView.LayoutParameters = new ViewGroup.LayoutParams((int)(widthImage * displayMetrics.Density), ViewGroup.LayoutParams.MatchParent);
                showView.SetScaleType(ImageView.ScaleType.FitXy);
                MyStudyGuideImageLayout.AddView(showView);
                border.LayoutParameters = new ViewGroup.LayoutParams((int)(displayMetrics.Density * 1000), (int)(displayMetrics.Density * 3));
            }
        }
        /// <summary>
        /// Rebuilds the topic list from lstpageSettings, one entry per page in order, so a tapped
        /// topic's position is a valid page index.
        /// </summary>
        private void LoadCurrentChapterTopics()
        {
            lstCurrentChapterTopics.Clear();
            foreach (var y in lstpageSettings)
            {
                string pagenumberfake;
                // Pages without a title letter get five spaces as their number, so the topic text
                // still starts with a blank column. For example, an empty letter and the title
                // Suma give five spaces, a space, then Suma.
                if (y.TitleLetter.Trim() == string.Empty)
                    pagenumberfake = "     ";
                else
                    pagenumberfake = y.TitleLetter.Trim();
                ChapterTopicsInfo x = new ChapterTopicsInfo(pagenumberfake, y.PageTitle.Trim());
                lstCurrentChapterTopics.Add(x);
            }
        }
        /// <summary>
        /// Inserts the connection.
        /// </summary>
        private void InsertConnection()
        {

            // Connection template, shared by the technology style and the two what-was-learned
            // styles. UpdateCurrentPage sets the header image before calling it, and the image
            // strip works as in InsertStudyGuide.
            RelativeLayout MyConnectionLayout = FindViewById<RelativeLayout>(Resource.Id.ConnectionLayout);
            MyConnectionLayout.Visibility = ViewStates.Visible;
            TextView PageSettingsPageTitle = FindViewById<TextView>(Resource.Id.ConnectionPageTitle);
            PageSettingsPageTitle.Text = currentPageSettings.PageTitle;

            LinearLayout MyConnectionLayoutUni = FindViewById<LinearLayout>(Resource.Id.ConnectionImageLayout);

            DisplayMetrics displayMetrics = this.Resources.DisplayMetrics;


            MyConnectionLayoutUni.RemoveAllViews();
            Display display 
= WindowManager.DefaultDisplay; 
Android.Graphics.Point size = new Android.Graphics.Point(); 
display.GetSize(size);
 int width = size.X; 
int height = size.Y;

            // Same pooling as InsertStudyGuide: slot i holds image i, and an index past the pool's
            // length appends one slot through the catch block.
            for (int i = 0; i <= lstCurrentPageImages.Count() - 1; i++)
            {
                var img = lstCurrentPageImages.ElementAt(i);
                var uri = parser.ParseForSearch(img.ImgUri, null);

                ImageView showView = new ImageView(this);
                showView.Visibility = ViewStates.Visible;
                GC.Collect();
                try
                {
                    lstMyUsableBitmaps[i] = BitmapFactory.DecodeFile(uri);
                }
                catch
                {
                    Bitmap b = null;
                    lstMyUsableBitmaps.Add(b);
                    lstMyUsableBitmaps[i] = BitmapFactory.DecodeFile(uri);
                    //no usable bitmaps
                }

                showView.SetImageBitmap(lstMyUsableBitmaps[i]);
                int heightImage = lstMyUsableBitmaps[i].Height;
                int widthImage = lstMyUsableBitmaps[i].Width;
                if (width == 2560 && height == 1600)
                {
                    showView.LayoutParameters = new ViewGroup.LayoutParams((int)(lstMyUsableBitmaps[i].Width * displayMetrics.Density), ViewGroup.LayoutParams.MatchParent);
                }
                View borderTop = new View(this);
                View borderBot = new View(this);
                borderTop.Visibility = ViewStates.Visible;
                borderBot.Visibility = ViewStates.Visible;
                borderTop.SetBackgroundColor(Color.ParseColor("#FFFFFF"));
                borderBot.SetBackgroundColor(Color.ParseColor("#FFFFFF"));
                
                borderTop.LayoutParameters = new ViewGroup.LayoutParams(40, ViewGroup.LayoutParams.MatchParent);
                borderBot.LayoutParameters = new ViewGroup.LayoutParams(20, 1000);
                View border = new View(this);
                border.Visibility = ViewStates.Visible;

                border.SetBackgroundColor(Color.ParseColor("#D1D2D4"));
                showView.LayoutParameters = new ViewGroup.LayoutParams((int)(widthImage * displayMetrics.Density), ViewGroup.LayoutParams.MatchParent);
                showView.SetScaleType(ImageView.ScaleType.FitXy);
                MyConnectionLayoutUni.AddView(showView);
                border.LayoutParameters = new ViewGroup.LayoutParams((int)(displayMetrics.Density * 1000), (int)(displayMetrics.Density * 3));
            }
        }
        /// <summary>
        /// Inserts the olys mags.
        /// </summary>
        private void InsertOlyMags()
        {
            // Olympiad and magazine template. It shows the layout and the book title image, picks
            // the title drawable from the page style and the language folder, then fills the image
            // strip as the other templates do.
            RelativeLayout MyOlysMagsLayout = FindViewById<RelativeLayout>(Resource.Id.OlimpiadasMagsLayout);
            MyOlysMagsLayout.Visibility = ViewStates.Visible;
            ImageView bookTitleImageView = FindViewById<ImageView>(Resource.Id.bookTitle);
            bookTitleImageView.Visibility = ViewStates.Visible;
            // The style is compared with diacritics removed and in lower case, so Olimpiadas
            // Matemáticas matches. /Ing/ in the path selects the English drawable, and any other
            // path selects the Spanish one. A style matching neither leaves the view's current
            // drawable in place.
            if (RemoveDiacritics(currentPageSettings.PageStyle).ToLower() == "olimpiadas matematicas")
            {
                if (this.MyBookLocation.Contains("/Ing/"))
                {
                    bookTitleImageView.SetImageResource(Resource.Drawable.IngOlimpiadasmatemáticas);
                }
                else
                {
                    bookTitleImageView.SetImageResource(Resource.Drawable.EspOlimpiadasmatemáticas);
                }
            }
            else if (RemoveDiacritics(currentPageSettings.PageStyle).ToLower() == "revista matematica")
            {
                if (this.MyBookLocation.Contains("/Ing/"))
                {
                    bookTitleImageView.SetImageResource(Resource.Drawable.InglesRevistaMatemática);
                }
                else
                {
                    bookTitleImageView.SetImageResource(Resource.Drawable.EspRevistaMatemática);
                }
            }
            bookTitleImageView.SetScaleType(ImageView.ScaleType.FitXy);

            LinearLayout MyOlysMagsLayoutUni = FindViewById<LinearLayout>(Resource.Id.OlimpiadasMagsImageLayout);
            MyOlysMagsLayoutUni.RemoveAllViews();

            DisplayMetrics displayMetrics = this.Resources.DisplayMetrics;

            Display display
                = WindowManager.DefaultDisplay;
            Android.Graphics.Point size = new Android.Graphics.Point();
            display.GetSize(size);
            int width = size.X;
            int height = size.Y;
            // Same slot-per-image pooling as the other strip templates, growing the pool through
            // the catch when a page has more images than slots.
            for (int i = 0; i <= lstCurrentPageImages.Count() - 1; i++)
            {
                ImageContent img = lstCurrentPageImages.ElementAt(i);
                string uri = parser.ParseForSearch(img.ImgUri, null);

                var showView = new ImageView(this);
                showView.Visibility = ViewStates.Visible;
                GC.Collect();
                try
                {
                    lstMyUsableBitmaps[i] = BitmapFactory.DecodeFile(uri);
                }
                catch
                {
                    Bitmap b = null;
                    lstMyUsableBitmaps.Add(b);
                    lstMyUsableBitmaps[i] = BitmapFactory.DecodeFile(uri);
                    //no usable bitmaps
                }

                showView.SetImageBitmap(lstMyUsableBitmaps[i]);
                int heightImage = lstMyUsableBitmaps[i].Height;
                int widthImage = lstMyUsableBitmaps[i].Width;
                if (width == 2560 && height == 1600)
                {
                    showView.LayoutParameters = new ViewGroup.LayoutParams((int)(lstMyUsableBitmaps[i].Width * displayMetrics.Density), ViewGroup.LayoutParams.MatchParent);
                }
                View borderTop = new View(this);
                View borderBot = new View(this);
                borderTop.Visibility = ViewStates.Visible;
                borderBot.Visibility = ViewStates.Visible;
                borderTop.SetBackgroundColor(Color.ParseColor("#FFFFFF"));
                borderBot.SetBackgroundColor(Color.ParseColor("#FFFFFF"));

                borderTop.LayoutParameters = new ViewGroup.LayoutParams(40, ViewGroup.LayoutParams.MatchParent);
                borderBot.LayoutParameters = new ViewGroup.LayoutParams(20, 1000);
                View border = new View(this);
                border.Visibility = ViewStates.Visible;

                border.SetBackgroundColor(Color.ParseColor("#D1D2D4"));
                showView.LayoutParameters = new ViewGroup.LayoutParams((int)(widthImage * displayMetrics.Density), ViewGroup.LayoutParams.MatchParent);
                showView.SetScaleType(ImageView.ScaleType.FitXy);
                MyOlysMagsLayoutUni.AddView(showView);
                border.LayoutParameters = new ViewGroup.LayoutParams((int)(displayMetrics.Density * 1000), (int)(displayMetrics.Density * 3));
            }
        }

        /// <summary>
        /// Inserts the problem solving.
        /// </summary>
        private void InsertProblemSolving()
        {
            // Problem-solving template: layout, page title and a pooled image strip, sized the
            // same way as in InsertStudyGuide.
            RelativeLayout MyProblemSolvingLayout = FindViewById<RelativeLayout>(Resource.Id.ProblemsolvingLayout);
            MyProblemSolvingLayout.Visibility = ViewStates.Visible;

            TextView PageSettingsPageTitle = FindViewById<TextView>(Resource.Id.ProblemsolvingPageTitle);
            PageSettingsPageTitle.Text = currentPageSettings.PageTitle;

            LinearLayout MyProblemSolvingLayoutUni = FindViewById<LinearLayout>(Resource.Id.ProblemSolvingImageLayout);
            MyProblemSolvingLayoutUni.RemoveAllViews();

            DisplayMetrics displayMetrics = this.Resources.DisplayMetrics;

            Display display
= WindowManager.DefaultDisplay;
            Android.Graphics.Point size = new Android.Graphics.Point();
            display.GetSize(size);
            int width = size.X;
            int height = size.Y;
            // Each image is decoded into pool slot i and sized to its bitmap width times density.
            for (int i = 0; i <= lstCurrentPageImages.Count() - 1; i++)
            {
                ImageContent img = lstCurrentPageImages.ElementAt(i);
                string uri = parser.ParseForSearch(img.ImgUri, null);

                ImageView showView = new ImageView(this);
                showView.Visibility = ViewStates.Visible;
                GC.Collect();
                try
                {
                    lstMyUsableBitmaps[i] = BitmapFactory.DecodeFile(uri);
                }
                catch
                {
                    Bitmap b = null;
                    lstMyUsableBitmaps.Add(b);
                    lstMyUsableBitmaps[i] = BitmapFactory.DecodeFile(uri);
                    //no usable bitmaps
                }

                showView.SetImageBitmap(lstMyUsableBitmaps[i]);
                int heightImage = lstMyUsableBitmaps[i].Height;
                int widthImage = lstMyUsableBitmaps[i].Width;
                if (width == 2560 && height == 1600)
                {
                    showView.LayoutParameters = new ViewGroup.LayoutParams((int)(lstMyUsableBitmaps[i].Width * displayMetrics.Density), ViewGroup.LayoutParams.MatchParent);
                }
                View borderTop = new View(this);
                View borderBot = new View(this);
                borderTop.Visibility = ViewStates.Visible;
                borderBot.Visibility = ViewStates.Visible;
                borderTop.SetBackgroundColor(Color.ParseColor("#FFFFFF"));
                borderBot.SetBackgroundColor(Color.ParseColor("#FFFFFF"));

                borderTop.LayoutParameters = new ViewGroup.LayoutParams(40, ViewGroup.LayoutParams.MatchParent);
                borderBot.LayoutParameters = new ViewGroup.LayoutParams(20, 1000);
                View border = new View(this);
                border.Visibility = ViewStates.Visible;
                
                border.SetBackgroundColor(Color.ParseColor("#D1D2D4"));
                showView.LayoutParameters = new ViewGroup.LayoutParams((int)(widthImage * displayMetrics.Density), ViewGroup.LayoutParams.MatchParent);
                showView.SetScaleType(ImageView.ScaleType.FitXy);
                MyProblemSolvingLayoutUni.AddView(showView);
                border.LayoutParameters = new ViewGroup.LayoutParams((int)(displayMetrics.Density * 1000), (int)(displayMetrics.Density * 3));
            }
        }
        #endregion

        #region Page Count and Selector
        /// <summary>
        /// Hides the layouts.
        /// </summary>
        private void HideLayouts()
        {
            // Hides the seven template layouts and the book title image, so that afterwards only
            // the template chosen by UpdateCurrentPage is visible. The left column and the guide
            // panel are not touched.
            RelativeLayout MyChapterTopicLayout = FindViewById<RelativeLayout>(Resource.Id.MainChapterLayout);
            MyChapterTopicLayout.Visibility = ViewStates.Gone;

            RelativeLayout MyChapterOpenersLayout = FindViewById<RelativeLayout>(Resource.Id.ChapterOpenersLayout);
            MyChapterOpenersLayout.Visibility = ViewStates.Gone;

            RelativeLayout MyRegularViewLayout = FindViewById<RelativeLayout>(Resource.Id.RegularView);
            MyRegularViewLayout.Visibility = ViewStates.Gone;

            RelativeLayout MyProblemSolvingLayout = FindViewById<RelativeLayout>(Resource.Id.ProblemsolvingLayout);
            MyProblemSolvingLayout.Visibility = ViewStates.Gone;

            RelativeLayout MyConnectionLayout = FindViewById<RelativeLayout>(Resource.Id.ConnectionLayout);
            MyConnectionLayout.Visibility = ViewStates.Gone;

            RelativeLayout MyStudyGuideLayout = FindViewById<RelativeLayout>(Resource.Id.StudyGuideViewLayout);
            MyStudyGuideLayout.Visibility = ViewStates.Gone;

            RelativeLayout MyOlsMagsLayout = FindViewById<RelativeLayout>(Resource.Id.OlimpiadasMagsLayout);
            MyOlsMagsLayout.Visibility = ViewStates.Gone;

            ImageView bookTitleImageView = FindViewById<ImageView>(Resource.Id.bookTitle);
            bookTitleImageView.Visibility = ViewStates.Gone;
        }
        /// <summary>
        /// Loads the next page.
        /// </summary>
        private void LoadNextPage()
        {
            // Within a chapter the index simply advances. For example, with pageCount 5, index 3
            // becomes 4 and a toast shows it. At index 4 the next chapter is loaded instead, and
            // on the last page of the last chapter nothing happens.
            if (currentPageNumber < pageCount - 1)
            {
                currentPageNumber++;
                Toast.MakeText(this, "Next " + currentPageNumber.ToString(), ToastLength.Short).Show();
                UpdateCurrentPage();
            }
            else
            {
                // NumberBookChapters comes from the metadata. A chapter number equal to it is the
                // last chapter, so forward navigation stops there.
                if (currentChapterNumber < NumberBookChapters)
                {

                    // Chapter file naming follows OnCreate: chapters up to 9 try N.xml and then
                    // 0N.xml.
                    currentChapterNumber++;
                    if (currentChapterNumber <= 9)
                    {
                        try
                        {
                            LoadXMLFile(MyBookLocation + currentChapterNumber.ToString() + ".xml");
                        }
                        catch (Exception)
                        {
                            LoadXMLFile(MyBookLocation + "0" + currentChapterNumber.ToString() + ".xml");
                        }
                    }
                    else
                    {
                        LoadXMLFile(MyBookLocation + currentChapterNumber.ToString() + ".xml");
                    }

                    // The collections are cleared because the loaders append. Without this, the
                    // new chapter's pages would follow the old ones and index 0 would still point
                    // at the old chapter.
                    lstFileContentText.Clear();
                    lstFileGlosary.Clear();
                    lstFileImages.Clear();
                    lstFileRegContentBoxes.Clear();
                    lstFileSpContentBoxes.Clear();
                    LoadPageSettingsFromXML();
                    LoadRegularContentBoxesFromXML();
                    LoadSpecialContentBoxesFromXML();
                    LoadImagesFromXML();
                    LoadGlosaryFromXML();
                    LoadTeacherFromXML();
                    // The new chapter opens at its first page. pageCount and the topic list are
                    // rebuilt before rendering.
                    currentPageNumber = 0;

                    LoadImagesFromXML();
                    LoadGlosaryFromXML();
                    LoadTeacherFromXML();
                    pageCount = lstpageSettings.Count();
                    LoadCurrentChapterTopics();
                    UpdateCurrentPage();


                }
            }
        }
        /// <summary>
        /// Loads the previous page.
        /// </summary>
        private void LoadPreviousPage()
        {
            // Within a chapter the index steps back. At index 0 the previous chapter is loaded and
            // shown from its last page. Page 0 of chapter 1 is the lower limit, and nothing
            // happens there.
            if (currentPageNumber < pageCount && currentPageNumber > 0)
            {
                currentPageNumber--;
                Toast.MakeText(this, "Back" + currentPageNumber.ToString(), ToastLength.Short).Show();

                UpdateCurrentPage();
            }
            else
            {
                if (currentChapterNumber > 1)
                {
                    string stringChapterNumber = String.Empty;
                    myParser parser = new myParser();
                    currentChapterNumber--;
                    if (currentChapterNumber <= 9)
                    {
                        try
                        {
                            // The location goes through ParseForSearch with a second argument
                            // before the chapter file name is appended. The unpadded name is tried
                            // before the zero-padded one, as in OnCreate.
                            stringChapterNumber = parser.ParseForSearch(MyBookLocation, "Espanol") + currentChapterNumber.ToString() + ".xml";
                            LoadXMLFile(stringChapterNumber);
                        }
                        catch (Exception)
                        {
                            stringChapterNumber = parser.ParseForSearch(MyBookLocation, "Espanol") + "0" + currentChapterNumber.ToString() + ".xml";
                            LoadXMLFile(stringChapterNumber);
                        }
                    }
                    else
                    {
                        stringChapterNumber = parser.ParseForSearch(MyBookLocation, "Espanol") + currentChapterNumber.ToString() + ".xml";
                        LoadXMLFile(stringChapterNumber);
                    }
                    // The per-page collections are cleared before reloading, for the same reason
                    // as in LoadNextPage.
                    lstFileContentText.Clear();
                    lstFileGlosary.Clear();
                    lstFileImages.Clear();
                    lstFileRegContentBoxes.Clear();
                    lstFileSpContentBoxes.Clear();
                    currentPageNumber = 0;
                    LoadPageSettingsFromXML();
                    LoadRegularContentBoxesFromXML();
                    LoadSpecialContentBoxesFromXML();
                    LoadImagesFromXML();
                    LoadGlosaryFromXML();
                    LoadTeacherFromXML();
                    pageCount = lstpageSettings.Count();
                    LoadCurrentChapterTopics();
                    // After the reload, pageCount is the new chapter's size, so the index lands on
                    // its last page; a chapter of 6 pages gives index 5.
                    currentPageNumber = pageCount - 1;

                    UpdateCurrentPage();
                }
            }
        }

        #endregion

        #region Menu Chapter Opener
        /// <summary>
        /// Inserts the apertura.
        /// </summary>
        private void InsertApertura()
        {
            // Chapter opener. The chapter number is shown, the first special box supplies the name
            // HTML and the objective, and the topic list is built from lstCurrentChapterTopics.
            // ElementAt(0) throws if the page has no image or no special box.
            RelativeLayout MyIndexView = FindViewById<RelativeLayout>(Resource.Id.ChapterOpenersLayout);
            MyIndexView.Visibility = ViewStates.Visible;

            ImageView ChapterImage = FindViewById<ImageView>(Resource.Id.ChapterImage);

            // The first page image is the chapter picture. It is decoded straight from file, not
            // into the pool.
            Bitmap bmp = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(0).ImgUri, null));
            ChapterImage.SetImageBitmap(bmp);

            var listOfChapterTopics = new List<string>();
            
            TextView ChapterNumberTxtView = FindViewById<TextView>(Resource.Id.MainChapterLayoutChapterNumber);
            ChapterNumberTxtView.Text = this.currentChapterNumber.ToString();
            TextView ChapterNameTxtView = FindViewById<TextView>(Resource.Id.MainChapterLayoutChapterName);
            foreach (var ListItem in lstCurrentChapterTopics)
            {
                // Each row is the section number, a space and the section name.
                string capitulo = ListItem.SectionNumber + " " + ListItem.SectionName;

                listOfChapterTopics.Add(capitulo);
                
            }
            // The chapter name is the first special box's paragraph, converted by the parser and
            // rendered as HTML. That box's Title is shown as the objective text.
            ChapterNameTxtView.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageSpContentBox.ElementAt(0).ParagraphText, "Mathematica"));
            ChapterNameTxtView.SetTextIsSelectable(true);

            TextView ChapterObjectiveTxtView = FindViewById<TextView>(Resource.Id.MainChapterLayoutChapterObjective);
            ChapterObjectiveTxtView.Text = lstCurrentPageSpContentBox.ElementAt(0).Title;
            ListView MyChapterTopicsListView = FindViewById<ListView>(Resource.Id.ChapterTopicsList);
            MyChapterTopicsListView.Adapter = new ChapterTopicsListAdapter(this, listOfChapterTopics, "Mathematica");
            // Tapping a topic jumps to the page with the same index.
            MyChapterTopicsListView.ItemClick += OnListItemClick_CHapterTopic;
        }
        /// <summary>
        /// Called when [list item click_ c hapter topic].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void OnListItemClick_CHapterTopic(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The position is a page index because topics are built one per page in page order.
            // The check only rejects negative positions.
            int position = e.Position;

            if (position >= 0)
            {
                currentPageNumber = position;
                UpdateCurrentPage();
            }
        }
        #endregion

        /// <summary>
        /// Hides the left colum image views.
        /// </summary>
        private void HideLeftColumImageViews()
        {
            // Closes the five image panels and the vocabulary list and resets the six buttons to
            // the unselected colors, so each content page opens with the column collapsed.
            Button MyVocab = FindViewById<Button>(Resource.Id.VocabBtn);
            Button HistoryBtn = FindViewById<Button>(Resource.Id.HistoryBtn);
            Button DidyouKnowBtn = FindViewById<Button>(Resource.Id.DYKBtn);
            Button RememberBtn = FindViewById<Button>(Resource.Id.RembBtn);
            Button ThinkBtn = FindViewById<Button>(Resource.Id.ThinkBtn);
            Button ToDobutn = FindViewById<Button>(Resource.Id.ToDoBtn);

            ListView MyVocabListView = FindViewById<ListView>(Resource.Id.LeftListView);
            ImageView MyHistoryImageView = FindViewById<ImageView>(Resource.Id.HistoryImageView);
            ImageView MyRemembeImageView = FindViewById<ImageView>(Resource.Id.RemembrImageView);
            ImageView MyDidYouKnowImageView = FindViewById<ImageView>(Resource.Id.DYKImageView);
            ImageView MyThinkImageView = FindViewById<ImageView>(Resource.Id.ThinkImageView);
            ImageView MytodoImageView = FindViewById<ImageView>(Resource.Id.ToDoImageView);


            MytodoImageView.Visibility = ViewStates.Gone;
            MyHistoryImageView.Visibility = ViewStates.Gone;
            MyRemembeImageView.Visibility = ViewStates.Gone;
            MyDidYouKnowImageView.Visibility = ViewStates.Gone;
            MyThinkImageView.Visibility = ViewStates.Gone;
            MyVocabListView.Visibility = ViewStates.Gone;

            MyVocab.SetBackgroundColor(Android.Graphics.Color.Transparent);
            MyVocab.SetTextColor(Color.ParseColor("#8E3792"));

            DidyouKnowBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
            DidyouKnowBtn.SetTextColor(Color.ParseColor("#8E3792"));

            RememberBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
            RememberBtn.SetTextColor(Color.ParseColor("#8E3792"));

            ThinkBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
            ThinkBtn.SetTextColor(Color.ParseColor("#8E3792"));

            HistoryBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
            HistoryBtn.SetTextColor(Color.ParseColor("#8E3792"));

            ToDobutn.SetBackgroundColor(Android.Graphics.Color.Transparent);
            ToDobutn.SetTextColor(Color.ParseColor("#8E3792"));
        }
        /// <summary>
        /// Assigns the funtions to left column.
        /// </summary>
        private void AssignFuntionsToLeftColumn()
        {
            // Wires the six left-column buttons once. Each handler toggles its panel, and an image
            // panel decodes element 0 of its item list when it opens, so the item shown follows
            // the current page. AssignItemsToLeftColumn hides a button whose list is empty, so its
            // handler cannot be clicked while the list is empty.
            Button Vocabulary = FindViewById<Button>(Resource.Id.VocabBtn);
            Button History = FindViewById<Button>(Resource.Id.HistoryBtn);
            Button DidyouKnow = FindViewById<Button>(Resource.Id.DYKBtn);
            Button Remember = FindViewById<Button>(Resource.Id.RembBtn);
            Button Think = FindViewById<Button>(Resource.Id.ThinkBtn);
            Button todo = FindViewById<Button>(Resource.Id.ToDoBtn);

            Vocabulary.SetBackgroundDrawable(null);
            History.SetBackgroundDrawable(null);
            DidyouKnow.SetBackgroundDrawable(null);
            Remember.SetBackgroundDrawable(null);
            Think.SetBackgroundDrawable(null);
            todo.SetBackgroundDrawable(null);
            // To do: opening decodes ImgUri1 of the first to-do box; closing only hides the view.
            todo.Click += (object sender, EventArgs e) =>
            {
                ImageView MytodoImageView = FindViewById<ImageView>(Resource.Id.ToDoImageView);

                if (MytodoImageView.Visibility == ViewStates.Visible)
                {
                    MytodoImageView.Visibility = ViewStates.Gone;
                    todo.SetBackgroundColor(Color.Transparent);
                    todo.SetTextColor(Color.ParseColor("#8E3792"));
                }
                else
                {
                    todo.SetBackgroundColor(Color.ParseColor("#8E3792"));
                    todo.SetTextColor(Color.White);
                    // Each opening decodes a fresh bitmap from file rather than reusing the
                    // earlier one.
                    Bitmap bmp = BitmapFactory.DecodeFile(parser.ParseForSearch(lstToDo[0].ImgUri1, null));
                    MytodoImageView.SetImageBitmap(bmp);
                    MytodoImageView.Visibility = ViewStates.Visible;
                }
            };
            #region Vocabulary
            // Vocabulary only toggles the list. Its contents come from the adapter set in
            // insertRegularView.
            Vocabulary.Click += (object sender, EventArgs e) =>
            {

                ListView MyVocabListView = FindViewById<ListView>(Resource.Id.LeftListView);

                if (MyVocabListView.Visibility == ViewStates.Gone)
                {
                    MyVocabListView.Visibility = ViewStates.Visible;
                    Vocabulary.SetBackgroundColor(Color.ParseColor("#8E3792"));
                    Vocabulary.SetTextColor(Color.White);
                }
                else
                {
                    MyVocabListView.Visibility = ViewStates.Gone;
                    Vocabulary.SetBackgroundColor(Color.Transparent);
                    Vocabulary.SetTextColor(Color.ParseColor("#8E3792"));
                }
            };
            #endregion
            #region History
            // History shows the first box whose title matched the history titles in
            // AssignItemsToLeftColumn.
            History.Click += (object sender, EventArgs e) =>
            {
                ImageView MyHistoryImageView = FindViewById<ImageView>(Resource.Id.HistoryImageView);

                if (MyHistoryImageView.Visibility == ViewStates.Visible)
                {
                    MyHistoryImageView.Visibility = ViewStates.Gone;
                    History.SetBackgroundColor(Color.Transparent);
                    History.SetTextColor(Color.ParseColor("#8E3792"));
                }
                else
                {
                    // The image of the first history box is decoded on each opening.
                    Bitmap bmp = BitmapFactory.DecodeFile(parser.ParseForSearch(lstLittleBitItems[0].ImgUri1, null));
                    MyHistoryImageView.SetImageBitmap(bmp);
                    MyHistoryImageView.Visibility = ViewStates.Visible;
                    History.SetBackgroundColor(Color.ParseColor("#8E3792"));
                    History.SetTextColor(Color.White);
                }
            };
            #endregion
            #region Remember
            Remember.Click += (object sender, EventArgs e) =>
            {

                ImageView MyRemembeImageView = FindViewById<ImageView>(Resource.Id.RemembrImageView);

                if (MyRemembeImageView.Visibility == ViewStates.Visible)
                {
                    MyRemembeImageView.Visibility = ViewStates.Gone;
                    Remember.SetBackgroundColor(Color.Transparent);
                    Remember.SetTextColor(Color.ParseColor("#8E3792"));
                }
                else
                {
                    // The image of the first remember box is decoded on each opening.
                    Bitmap bmp = BitmapFactory.DecodeFile(parser.ParseForSearch(lstRememberItems[0].ImgUri1, null));
                    MyRemembeImageView.SetImageBitmap(bmp);
                    MyRemembeImageView.Visibility = ViewStates.Visible;

                    Remember.SetBackgroundColor(Color.ParseColor("#8E3792"));
                    Remember.SetTextColor(Color.White);

                }
            };
            #endregion
            #region DidYouKnow
            // Did-you-know tests for Gone instead of Visible and swaps the branches, which gives
            // the same toggle behavior as the other buttons.
            DidyouKnow.Click += (object sender, EventArgs e) =>
            {

                ImageView MyDidYouKnowImageView = FindViewById<ImageView>(Resource.Id.DYKImageView);

                if (MyDidYouKnowImageView.Visibility == ViewStates.Gone)
                {
                    Bitmap bmp = BitmapFactory.DecodeFile(parser.ParseForSearch(lstDidYouKnowItems[0].ImgUri1, null));
                    MyDidYouKnowImageView.SetImageBitmap(bmp);
                    MyDidYouKnowImageView.Visibility = ViewStates.Visible;
                    DidyouKnow.SetBackgroundColor(Color.ParseColor("#8E3792"));
                    DidyouKnow.SetTextColor(Color.White);
                }
                else
                {
                    DidyouKnow.SetBackgroundColor(Color.Transparent);
                    DidyouKnow.SetTextColor(Color.ParseColor("#8E3792"));
                    MyDidYouKnowImageView.Visibility = ViewStates.Gone;

                }
            };
            #endregion
            #region Think
            Think.Click += (object sender, EventArgs e) =>
            {

                ImageView MyThinkImageView = FindViewById<ImageView>(Resource.Id.ThinkImageView);

                if (MyThinkImageView.Visibility == ViewStates.Visible)
                {
                    MyThinkImageView.Visibility = ViewStates.Gone;
                    Think.SetBackgroundColor(Color.Transparent);
                    Think.SetTextColor(Color.ParseColor("#8E3792"));
                }
                else
                {
                    // The image of the first think box is decoded on each opening.
                    Bitmap bmp = BitmapFactory.DecodeFile(parser.ParseForSearch(lstThinkItems[0].ImgUri1, null));
                    MyThinkImageView.SetImageBitmap(bmp);
                    MyThinkImageView.Visibility = ViewStates.Visible;
                    Think.SetBackgroundColor(Color.ParseColor("#8E3792"));
                    Think.SetTextColor(Color.White);
                }

            };
        #endregion
        }
        /// <summary>
        /// Renders currentPageNumber. The order matters: the pool is recycled and the layouts are
        /// hidden first, then the page settings and per-page slices are read, and only then does
        /// the template method run, because each template reads those fields.
        /// </summary>
        private void UpdateCurrentPage()
        {
            LoadAndRecycleMyBitmaps();
            GC.Collect();
            HideLayouts();

            // ElementAt runs the deferred settings query again up to this index.
            currentPageSettings = lstpageSettings.ElementAt(currentPageNumber);

            pageStyle = currentPageSettings.PageStyle;

            // The three slices come from separate collections at the same index. Each chapter XML
            // therefore needs as many image, special-box and glossary lists as PageSettings
            // elements, in the same order, or ElementAt throws.
            lstCurrentPageImages = lstFileImages.ElementAt(currentPageNumber);
            lstCurrentPageSpContentBox = lstFileSpContentBoxes.ElementAt(currentPageNumber);
            lstCurrentPageGlossary = lstFileGlosary.ElementAt(currentPageNumber);

            // The template is chosen from the lowercased style with diacritics removed; for
            // example, Conexión con Tecnología becomes conexion con tecnologia. Appendix and
            // unknown styles render nothing and leave the template layouts hidden.
            string PageTitle = RemoveDiacritics(pageStyle.ToString().ToLower());
            System.Console.WriteLine("The template is: " + PageTitle.ToString());
            switch (PageTitle)
            {
                case "me preparo para el capitulo":
                    UpdateMePreparo();
                    break;
                case "apertura":
                    InsertApertura();
                    break;

                // Content pages fill the item lists before resetting the left column and drawing
                // the page, so button visibility reflects this page's boxes.
                case "pagina de contenido":
                    
                    AssignItemsToLeftColumn();
                    
                    HideLeftColumImageViews();
                    
                    
                    insertRegularView();

                    break;
                case "estrategias para resolver problemas":
                    InsertProblemSolving();

                    break;
                case "conexion con tecnologia":

                    ImageView ConnectionImageView = FindViewById<ImageView>(Resource.Id.ConnectionImage);
                    // The header image is set before InsertConnection, which does not change it.
                    ConnectionImageView.SetImageResource(Resource.Drawable.tecnologia);
                    InsertConnection();



                    break;
                case "appendix":
                    break;
                case "guia de estudio para el capitulo":
                    InsertStudyGuide();
                    break;
                // Both spellings select the connection template, with a different header drawable
                // from the technology style.
                case "lo que aprenden el capitulo":
                case "lo que aprendi en el capitulo":
                    ImageView PracticaConnectionAprendes = FindViewById<ImageView>(Resource.Id.ConnectionImage);
                    PracticaConnectionAprendes.SetImageResource(Resource.Drawable.conexion);
                    InsertConnection();
                    break;
                case "olimpiadas matematicas":
                    InsertOlyMags();
                    break;
                case "revista matematica":
                    InsertOlyMags();
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Removes the diacritics.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns></returns>
        static string RemoveDiacritics(string text)
        {
            // FormD splits accented letters into a base letter plus a combining mark. Non-spacing
            // marks are dropped and the rest is recomposed with FormC. Example: Página becomes
            // Pagina and ñ becomes n. Characters with no decomposition, such as ¿, pass through
            // unchanged. A null text throws NullReferenceException.
            string normalized = text.Normalize(NormalizationForm.FormD);
            StringBuilder builder = new StringBuilder(); ;
            foreach (char c in normalized)
            {
                System.Globalization.UnicodeCategory cat = System.Globalization.CharUnicodeInfo.GetUnicodeCategory(c);
                if (cat != System.Globalization.UnicodeCategory.NonSpacingMark)
                    builder.Append(c);
            }
            return builder.ToString().Normalize(NormalizationForm.FormC);
        }
        /// <summary>
        /// Updates me prepare.
        /// </summary>
        private void UpdateMePreparo()
        {

            // Prep page template. It shows the main chapter layout with the chapter number and
            // appends each page image followed by a white spacer view 40 pixels tall. The bitmaps
            // are decoded straight into the views, not into the pool.
            RelativeLayout MyMePreparoLayout = FindViewById<RelativeLayout>(Resource.Id.MainChapterLayout);
            MyMePreparoLayout.Visibility = ViewStates.Visible;

            TextView ChapterNumber = FindViewById<TextView>(Resource.Id.PreparoChapterNumber);
            ChapterNumber.Text = this.currentChapterNumber.ToString();

            myParser parser = new myParser();

            LinearLayout MyMePreparoLayoutUni = FindViewById<LinearLayout>(Resource.Id.PreparoLayout);
            MyMePreparoLayoutUni.RemoveAllViews();
            Display display 
= WindowManager.DefaultDisplay; 
Android.Graphics.Point size = new Android.Graphics.Point(); 
display.GetSize(size);
 int width = size.X; 
int height = size.Y;

            foreach (var img in lstCurrentPageImages)
            {
                var uri = parser.ParseForSearch(img.ImgUri, null);
                ImageView showView = new ImageView(this);
                showView.Visibility = ViewStates.Visible;
                GC.Collect();
                Bitmap bmp = BitmapFactory.DecodeFile(uri);
                showView.SetImageBitmap(bmp);

                View borderTop = new View(this);
                View borderBot = new View(this);
                borderTop.Visibility = ViewStates.Visible;
                borderBot.Visibility = ViewStates.Visible;
                borderTop.SetBackgroundColor(Color.ParseColor("#FFFFFF"));
                borderBot.SetBackgroundColor(Color.ParseColor("#FFFFFF"));
                borderTop.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, 40);
                borderBot.LayoutParameters = new ViewGroup.LayoutParams(20, 1000);

                // Only on a 2560 by 1600 display does the image view get explicit parameters:
                // parent width and twice the bitmap height, so 700 pixels becomes 1400. On other
                // displays the view keeps the default parameters the layout assigns in AddView.
                if (width == 2560 && height == 1600)
                {
                    showView.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, bmp.Height * 2);
                }



                View border = new View(this);
                border.Visibility = ViewStates.Visible;

                border.SetBackgroundColor(Color.ParseColor("#D1D2D4"));
                MyMePreparoLayoutUni.AddView(showView);
                border.LayoutParameters = new ViewGroup.LayoutParams(3, 1000);
                MyMePreparoLayoutUni.AddView(borderTop);
            }

        }

        /// <summary>
        /// Adds the menu functionality.
        /// </summary>
        private void AddMenuFunctionality()
        {
            // The help button closes the reader.
            var MyHelpButton = FindViewById<Android.Widget.Button>(Resource.Id.helpButtomShelfMenu);
            MyHelpButton.Click += (object sender, EventArgs e) =>
            {
                Finish();
            };
            MyHelpButton.SetBackgroundDrawable(null);


            var MyEmailButton = FindViewById<Android.Widget.Button>(Resource.Id.emailFind);
            MyEmailButton.Click += (object sender, EventArgs e) =>
            {
                // Saves the position to MainLoadedActivity, finishes, relaunches this activity
                // with the same Intent and then starts a send intent typed as an RFC 822 message.
                // The relaunched OnCreate sees email set and restores the saved page and chapter.
                Android.Content.Intent email = new Android.Content.Intent(Android.Content.Intent.ActionSend);
                email.SetType("message/rfc822");
                MainLoadedActivity.Page = currentPageNumber;
                MainLoadedActivity.Chapter = currentChapterNumber;
                MainLoadedActivity.email = true;
                Finish();
                StartActivity(Intent);
                StartActivity(email);
            };
            MyEmailButton.SetBackgroundDrawable(null);

            // Print, annotate, note and search only show a toast.
            var MyPrintButton = FindViewById<Android.Widget.Button>(Resource.Id.printFind);
            MyPrintButton.Click += (object sender, EventArgs e) =>
            {
                Toast.MakeText(this, "Coming Soon", ToastLength.Short).Show();
            };
            MyPrintButton.SetBackgroundDrawable(null);

            var MyCameraButton = FindViewById<Android.Widget.Button>(Resource.Id.anotBookFind); ;
            MyCameraButton.Click += (object sender, EventArgs e) =>
            {
                Toast.MakeText(this, "Coming Soon", ToastLength.Short).Show();
            };
            MyCameraButton.SetBackgroundDrawable(null);

            var MyNoteButton = FindViewById<Android.Widget.Button>(Resource.Id.noteFind);
            MyNoteButton.SetBackgroundDrawable(null);
            MyNoteButton.Click += (object sender, EventArgs e) =>
            {
                Toast.MakeText(this, "Coming Soon", ToastLength.Short).Show();
            };


            var MySearchButton = FindViewById<Android.Widget.Button>(Resource.Id.searchFind);
            MySearchButton.SetBackgroundDrawable(null);
            MySearchButton.Click += (object sender, EventArgs e) =>
            {
                Toast.MakeText(this, "Coming Soon", ToastLength.Short).Show();
            };

            // The screen and light controls are hidden in this reader.
            var MyScreenButton = FindViewById<Android.Widget.Button>(Resource.Id.ReadButtomScreenBtn);
            var MyLuzButton = FindViewById<Android.Widget.ImageView>(Resource.Id.ReadButtomLuzImgView);
            MyScreenButton.Visibility = ViewStates.Gone;
            MyLuzButton.Visibility = ViewStates.Gone;


        }

        /// <summary>
        /// Called when [options item selected].
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Whichever item is selected, the fly-out menu is toggled open or closed, and the base
            // handler then runs.
            FlyOutMenu.FlyOutContainer MyFlyOutContainer = FindViewById<FlyOutMenu.FlyOutContainer>(Resource.Id.flyOutContainer);
            MyFlyOutContainer.AnimatedOpened = !MyFlyOutContainer.AnimatedOpened;

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Html image getter for guide text. The file is decoded and scaled by width bands that
        /// depend on screen density. Only densities of exactly 1.0 and 2.0 get bands; at any other
        /// density the image keeps its intrinsic size.
        /// </summary>
        public Drawable GetDrawable(string source)
        {
            // Decodes the file without sampling, wraps it in a BitmapDrawable and returns a
            // single-level LevelListDrawable whose bounds set the displayed size. Examples at
            // density 2.0: a 600-pixel width triples to 1800, 700 gives 1750, 900 gives 1800 and
            // 1200 gives 1800. Widths from 1501 to 2000 fall through to the final else and keep
            // their intrinsic size.
            DisplayMetrics metrics = this.Resources.DisplayMetrics;
            BitmapFactory.Options myOptions = new BitmapFactory.Options();

            myOptions.InSampleSize = 1;
            myOptions.InScaled = true;
            LevelListDrawable level = new LevelListDrawable();
            Bitmap bitMapImg = BitmapFactory.DecodeFile(source, myOptions);
            Drawable fromStream = new BitmapDrawable(Resources, bitMapImg);
            if (metrics.Density == 2.0)
            {
                if (fromStream.IntrinsicWidth <= 500)
                {
                    int imgWidth = fromStream.IntrinsicWidth * 2;
                    int height = fromStream.IntrinsicHeight * 2;
                    level.AddLevel(0, 0, fromStream);
                    // Only this band also multiplies by density in SetBounds. A 400-pixel width
                    // doubles to 800 and then becomes 1600, four times the intrinsic size.
                    level.SetBounds(0, 0, (int)(imgWidth * metrics.Density), (int)(height * metrics.Density));
                }
                else if (fromStream.IntrinsicWidth > 500 && fromStream.IntrinsicWidth <= 650)
                {
                    int imgWidth = fromStream.IntrinsicWidth * 3;
                    int height = fromStream.IntrinsicHeight * 3;
                    level.AddLevel(0, 0, fromStream);
                    level.SetBounds(0, 0, imgWidth, height);
                }
                else if (fromStream.IntrinsicWidth > 650 && fromStream.IntrinsicWidth <= 800)
                {
                    int imgWidth = (int)(fromStream.IntrinsicWidth * 2.5);
                    int height = (int)(fromStream.IntrinsicHeight * 2.5);
                    level.AddLevel(0, 0, fromStream);
                    level.SetBounds(0, 0, imgWidth, height);
                }
                else if (fromStream.IntrinsicWidth > 800 && fromStream.IntrinsicWidth <= 1000)
                {
                    int imgWidth = fromStream.IntrinsicWidth * 2;
                    int height = fromStream.IntrinsicHeight * 2;
                    level.AddLevel(0, 0, fromStream);
                    level.SetBounds(0, 0, imgWidth, height);
                }
                else if (fromStream.IntrinsicWidth > 1000 && fromStream.IntrinsicWidth <= 1500)
                {
                    int imgWidth = (int)(fromStream.IntrinsicWidth * 1.5);
                    int height = (int)(fromStream.IntrinsicHeight * 1.5);
                    level.AddLevel(0, 0, fromStream);
                    level.SetBounds(0, 0, imgWidth, height);
                }
                else if (fromStream.IntrinsicWidth > 2000)
                {
                    int imgWidth = (int)(fromStream.IntrinsicWidth / 1.5);
                    int height = (int)(fromStream.IntrinsicHeight / 1.5);
                    level.AddLevel(0, 0, fromStream);
                    level.SetBounds(0, 0, imgWidth, height);
                }
                else
                {
                    int imgWidth = fromStream.IntrinsicWidth;
                    int height = fromStream.IntrinsicHeight;
                    level.AddLevel(0, 0, fromStream);
                    level.SetBounds(0, 0, imgWidth, height);
                }
            }
            else if (metrics.Density == 1.0)
            {
                // At density 1.0, widths under 500 double, and widths from 500 to 1000 inclusive
                // keep their size through the final else. Wider images shrink: 1200 / 1.3 gives
                // 923, 1400 / 1.5 gives 933, 1800 / 2 gives 900 and 2500 / 2.5 gives 1000.
                if (fromStream.IntrinsicWidth < 500)
                {
                    int imgWidth = fromStream.IntrinsicWidth * 2;
                    int height = fromStream.IntrinsicHeight * 2;
                    level.AddLevel(0, 0, fromStream);
                    level.SetBounds(0, 0, imgWidth, height);
                }
                else if (fromStream.IntrinsicWidth > 1000 && fromStream.IntrinsicWidth <= 1300)
                {
                    int imgWidth = (int)(fromStream.IntrinsicWidth / 1.3);
                    int height = (int)(fromStream.IntrinsicHeight / 1.3);
                    level.AddLevel(0, 0, fromStream);
                    level.SetBounds(0, 0, imgWidth, height);
                }
                else if (fromStream.IntrinsicWidth > 1300 && fromStream.IntrinsicWidth <= 1500)
                {
                    int imgWidth = (int)(fromStream.IntrinsicWidth / 1.5);
                    int height = (int)(fromStream.IntrinsicHeight / 1.5);
                    level.AddLevel(0, 0, fromStream);
                    level.SetBounds(0, 0, imgWidth, height);
                }
                else if (fromStream.IntrinsicWidth > 1500 && fromStream.IntrinsicWidth <= 2000)
                {
                    int imgWidth = (int)(fromStream.IntrinsicWidth / 2);
                    int height = (int)(fromStream.IntrinsicHeight / 2);
                    level.AddLevel(0, 0, fromStream);
                    level.SetBounds(0, 0, imgWidth, height);
                }
                else if (fromStream.IntrinsicWidth > 2000)
                {
                    int imgWidth = (int)(fromStream.IntrinsicWidth / 2.5);
                    int height = (int)(fromStream.IntrinsicHeight / 2.5);
                    level.AddLevel(0, 0, fromStream);
                    level.SetBounds(0, 0, imgWidth, height);
                }
                else
                {
                    int imgWidth = fromStream.IntrinsicWidth;
                    int height = fromStream.IntrinsicHeight;
                    level.AddLevel(0, 0, fromStream);
                    level.SetBounds(0, 0, imgWidth, height);
                }

            }
            else
            {
                level.AddLevel(0, 0, fromStream);
                level.SetBounds(0, 0, fromStream.IntrinsicWidth, fromStream.IntrinsicHeight);
            }
            return level;
        }


        #region Loading Actions

        /// <summary>
        /// Loads the XML file.
        /// </summary>
        /// <param name="uri">The URI.</param>
        private void LoadXMLFile(string uri)
        {
                // The path is converted by ParseForSearch and then read with DTDs ignored, no
                // external resolver and whitespace-only nodes dropped. Any failure to open or
                // parse is thrown to the caller, and the chapter loaders rely on that to try the
                // zero-padded file name.
                uri = parser.ParseForSearch(uri, null);
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Ignore;
            settings.XmlResolver = null;
            settings.IgnoreWhitespace = true;
            using (XmlReader reader = XmlReader.Create(uri, settings))
            {
                // xdoc is replaced only after Load succeeds, so a failed attempt leaves the
                // previous document in place.
                xdoc = XDocument.Load(reader);
            }
           
        }
        /// <summary>
        /// Loads the page settings from XML.
        /// </summary>
        private void LoadPageSettingsFromXML()
        {
            // Deferred: this assignment records a query over the current document, and the
            // BookSettings objects are built each time it is enumerated. A missing child element
            // returns null from Element, and .Value then throws NullReferenceException at
            // enumeration time, not here.
            lstpageSettings = xdoc.Descendants("PageSettings")
                .Select(Pages => new BookSettings(Pages.Element("BookName").Value,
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
              ));
            
        }
        /// <summary>
        /// Loads the regular content boxes from XML.
        /// </summary>
        private void LoadRegularContentBoxesFromXML()
        {

            // One entry per PageRgCBoxesList, each a deferred sequence of RegContentBox built from
            // its RgCBox descendants.
            foreach (XElement PageRgCBoxesList in xdoc.Descendants("PageRgCBoxesList"))
            {
                IEnumerable<RegContentBox> lstRegCBoxesFile = PageRgCBoxesList.Descendants("RgCBox")
                    .Select(cBox => new RegContentBox(cBox.Element("Id").Value,
                                                         cBox.Element("Title").Value,
                                                         cBox.Element("TitleLetter").Value,
                                                         cBox.Element("Subtitle").Value,
                                                         cBox.Element("ParagraphText").Value,
                                                         cBox.Element("Style").Value
                                                         ));
                lstFileRegContentBoxes.Add(lstRegCBoxesFile);
            }
            
            

        }
        /// <summary>
        /// Loads the special content boxes from XML.
        /// </summary>
        private void LoadSpecialContentBoxesFromXML()
        {
            // Unlike the other loaders, special boxes are built at once into a new list per
            // PageSpCBoxesList. A List of ExtendedSpecialBox is stored as an IEnumerable of
            // SpContentBox through interface covariance.
            var lstSpCBoxesFile=new List<SpContentBox.ExtendedSpecialBox>();
            foreach (XElement PageSpCBoxesList in xdoc.Descendants("PageSpCBoxesList"))
            {
                lstSpCBoxesFile = new List<LorraRio.Books.BookModels.SpContentBox.ExtendedSpecialBox>();
                foreach (XElement cBox in PageSpCBoxesList.Descendants("SpCBox"))
                {
                    SpContentBox.ExtendedSpecialBox MyCbox;
                    // The box's first attribute, whatever its name, selects the constructor. The
                    // value ExtendedSpecialBox reads seven extra elements; any other value, or no
                    // attribute at all (treated as Normal), uses the ten-argument form. Because
                    // the elements are read immediately, a missing one throws during loading.
                    var MostrarLadoIzquierdoSp = cBox.FirstAttribute == null ? "Normal" : cBox.FirstAttribute.Value;
                    switch (MostrarLadoIzquierdoSp)
                    {
                        case
                 ("ExtendedSpecialBox"):
                            MyCbox = new SpContentBox.ExtendedSpecialBox(cBox.Element("Id").Value,
                                                            cBox.Element("Title").Value,
                                                            cBox.Element("TitleLetter").Value,
                                                            cBox.Element("Subtitle").Value,
                                                            cBox.Element("ParagraphText").Value,
                                                            cBox.Element("Style").Value,
                                                            cBox.Element("ImgUri1").Value,
                                                            cBox.Element("Calce1").Value,
                                                            cBox.Element("ImgUri2").Value,
                                                            cBox.Element("Calce2").Value,
                                                            cBox.Element("SpecialBoolA").Value,
                                                            cBox.Element("SpecialBoolB").Value,
                                                            cBox.Element("SpecialStringA").Value,
                                                            cBox.Element("SpecialStringB").Value,
                                                            cBox.Element("SpecialValueA").Value,
                                                            cBox.Element("SpecialValueB").Value,
                                                            cBox.Element("TemplateOrientation").Value);
                            break;
                        default:
                            MyCbox = new SpContentBox.ExtendedSpecialBox(cBox.Element("Id").Value,
                             cBox.Element("Title").Value,
                             cBox.Element("TitleLetter").Value,
                             cBox.Element("Subtitle").Value,
                             cBox.Element("ParagraphText").Value,
                             cBox.Element("Style").Value,
                             cBox.Element("ImgUri1").Value,
                             cBox.Element("Calce1").Value,
                             cBox.Element("ImgUri2").Value,
                             cBox.Element("Calce2").Value);
                            break;
                    }
                    lstSpCBoxesFile.Add(MyCbox);
                }
                lstFileSpContentBoxes.Add(lstSpCBoxesFile);
            }
            
            
        }
        /// <summary>
        /// Loads the images from XML.
        /// </summary>
        private void LoadImagesFromXML()
        {
            // One deferred sequence per PageImageContentList, each yielding ImageContent built
            // from Id, ImgUri, Calce and ImgThumbUri.
            foreach (XElement PageImageContentList  in xdoc.Descendants("PageImageContentList"))
                {
                    IEnumerable<ImageContent> lstImagesFile = PageImageContentList.Descendants("ImageContent")
                        .Select(img => new ImageContent(img.Element("Id").Value,
                                                             img.Element("ImgUri").Value,
                                                             
                                                             img.Element("Calce").Value,
                                                             img.Element("ImgThumbUri").Value
                 ));
                    lstFileImages.Add(lstImagesFile);

                }
        }
        /// <summary>
        /// Loads the glosary from XML.
        /// </summary>
        private void LoadGlosaryFromXML()
        {

            // Each word gets the id n/a and a trimmed word. The image path starts from the
            // metadata's BookLocation as stored, with /XML/ replaced by /Assets/ and
            // 1/Intro/Glossary/ plus the word and .png appended; the word Suma ends in
            // /Assets/1/Intro/Glossary/Suma.png. Materia and density are read when the sequence is
            // enumerated, so Materia comes from currentPageSettings at that moment.
            foreach (XElement PageGlosaryList in xdoc.Descendants("PageGlosaryList"))
            {
                IEnumerable<Glosary> lstGlosaryFile = PageGlosaryList.Descendants("Glosary")
                    .Select(glo => new Glosary("n/a",
                                                         glo.Element("GlosaryWord").Value.Trim(),
                                                         glo.Element("Definition").Value,
                                                         glo.Element("TextbookPageNumber").Value,
                                                         glo.Element("DigitalPageNumber").Value,
                                                         currentPageSettings.Materia,
                                                         MyBookMetadata.BookLocation.Replace("/XML/","/Assets/") + @"1/Intro/Glossary/" + glo.Element("GlosaryWord").Value.Trim() + ".png"
                                                         , this.Resources.DisplayMetrics.Density
                                                         ));
                lstFileGlosary.Add(lstGlosaryFile);

            }
        }
        /// <summary>
        /// Loads the teacher from XML.
        /// </summary>
        private void LoadTeacherFromXML()
        {
           
                // Each TeacherGuide element becomes a TeacherContent with nine sections. Each
                // section is built from the first Id, Title, IsSubtitle and ParagraphText under
                // that section's element. If any is missing, First throws
                // InvalidOperationException and the catch yields a parameterless TeacherContent
                // instead. The query is deferred, so this runs each time an element is enumerated.
                lstTeacherContent = xdoc.Descendants("TeacherGuide")
                       .Select(teachersguide =>
                       {
                           try
                           {
                               return new TeacherContent(new ContentText(teachersguide
                                                                                    .Descendants("Standards")
                                                                                    .Elements("Id")
                                                                                    .First().Value,
                                                                                    teachersguide
                                                                                    .Descendants("Standards")
                                                                                    .Elements("Title")
                                                                                    .First().Value,
                                                                                  teachersguide
                                                                                    .Descendants("Standards")
                                                                                    .Elements("IsSubtitle")
                                                                                    .First().Value,
                                                                                    teachersguide
                                                                                    .Descendants("Standards")
                                                                                    .Elements("ParagraphText")
                                                                                    .First().Value
                                                                ),
                          new ContentText(teachersguide.Descendants("Concepts")
                                                     .Elements("Id")
                                                     .First().Value,
                                                 teachersguide.Descendants("Concepts")
                                                     .Elements("Title")
                                                     .First().Value,
                                                 teachersguide.Descendants("Concepts")
                                                     .Elements("IsSubtitle")
                                                     .First().Value,
                                                 teachersguide.Descendants("Concepts")
                                                     .Elements("ParagraphText")
                                                     .First().Value),
                          new ContentText(teachersguide.Descendants("InitialText")
                                                     .Elements("Id")
                                                     .First().Value,
                                                 teachersguide.Descendants("InitialText")
                                                     .Elements("Title")
                                                     .First().Value,
                                                 teachersguide.Descendants("InitialText")
                                                     .Elements("IsSubtitle")
                                                     .First().Value,
                                                 teachersguide.Descendants("InitialText")
                                                     .Elements("ParagraphText")
                                                     .First().Value),
                          new ContentText(teachersguide.Descendants("DevelopText")
                                                     .Elements("Id")
                                                     .First().Value,
                                                 teachersguide.Descendants("DevelopText")
                                                     .Elements("Title")
                                                     .First().Value,
                                                 teachersguide.Descendants("DevelopText")
                                                     .Elements("IsSubtitle")
                                                     .First().Value,
                                                 teachersguide.Descendants("DevelopText")
                                                     .Elements("ParagraphText")
                                                     .First().Value),
                          new ContentText(teachersguide.Descendants("FinalText")
                                                     .Elements("Id")
                                                     .First().Value,
                                                teachersguide.Descendants("FinalText")
                                                     .Elements("Title")
                                                     .First().Value,
                                                 teachersguide.Descendants("FinalText")
                                                     .Elements("IsSubtitle")
                                                     .First().Value,
                                                 teachersguide.Descendants("FinalText")
                                                     .Elements("ParagraphText")
                                                     .First().Value),
                          new ContentText(teachersguide.Descendants("ObjectivesText")
                                                     .Elements("Id")
                                                     .First().Value,
                                                teachersguide.Descendants("ObjectivesText")
                                                     .Elements("Title")
                                                     .First().Value,
                                                 teachersguide.Descendants("ObjectivesText")
                                                     .Elements("IsSubtitle")
                                                     .First().Value,
                                                 teachersguide.Descendants("ObjectivesText")
                                                     .Elements("ParagraphText")
                                                     .First().Value),
                          new ContentText(teachersguide.Descendants("ThinkingSkills")
                                                     .Elements("Id")
                                                     .First().Value,
                                                 teachersguide.Descendants("ThinkingSkills")
                                                     .Elements("Title")
                                                     .First().Value,
                                                 teachersguide.Descendants("ThinkingSkills")
                                                     .Elements("IsSubtitle")
                                                     .First().Value,
                                                 teachersguide.Descendants("ThinkingSkills")
                                                     .Elements("ParagraphText")
                                                     .First().Value),
                          new ContentText(teachersguide.Descendants("TeacherInformation")
                                                     .Elements("Id")
                                                     .First().Value,
                                                 teachersguide.Descendants("TeacherInformation")
                                                     .Elements("Title")
                                                     .First().Value,
                                                 teachersguide.Descendants("TeacherInformation")
                                                     .Elements("IsSubtitle")
                                                     .First().Value,
                                                 teachersguide.Descendants("TeacherInformation")
                                                     .Elements("ParagraphText")
                                                     .First().Value),
                          new ContentText(teachersguide.Descendants("CommonErrors")
                                                     .Elements("Id")
                                                     .First().Value,
                                                 teachersguide.Descendants("CommonErrors")
                                                     .Elements("Title")
                                                     .First().Value,
                                                 teachersguide.Descendants("CommonErrors")
                                                     .Elements("IsSubtitle")
                                                     .First().Value,
                                                 teachersguide.Descendants("CommonErrors")
                                                     .Elements("ParagraphText")
                                                     .First().Value)  
                      );
                           }
                           catch
                           {
                               return new TeacherContent();
                           }
                       });
           
        }

        #endregion

        #region Assign ListItem s
        /// <summary>
        /// Assigns the items to left column.
        /// </summary>
        private void AssignItemsToLeftColumn()
        {
          

            // Sorts the current page's special boxes into the five left-column lists by title,
            // compared case-insensitively against an English and a Spanish form, and then shows
            // only the buttons whose list has items. The lists are cleared first so that boxes
            // from the previous content page do not remain.
            lstDidYouKnowItems.Clear();
            lstThinkItems.Clear();
            lstLittleBitItems.Clear();
            lstRememberItems.Clear();
            lstToDo.Clear();
            foreach (var cBox in lstCurrentPageSpContentBox)
            {
                // Think, remember, history and to-do need an exact title. Piensa lowercases to
                // piensa and goes to the think list, while Piensa bien would not.
                if (cBox.Title.ToLower() == "think" || cBox.Title.ToLower() == "piensa")
                {
                    lstThinkItems.Add(cBox);
                }
                // Did-you-know matches by substring, and the Spanish form is compared with
                // diacritics removed: ¿Sabías que...? becomes ¿sabias que...?, which contains
                // sabias que....
                if (cBox.Title.ToLower().Contains("did you know") ||
                    RemoveDiacritics(cBox.Title).ToLower().Contains("sabias que..."))
                {
                    lstDidYouKnowItems.Add(cBox);
                }
                if (cBox.Title.ToLower() == "remember" || cBox.Title.ToLower() == "recuerda")
                {
                    lstRememberItems.Add(cBox);
                }
                if (cBox.Title.ToLower() == "a little bit of history" || cBox.Title.ToLower() == "un poco de historia")
                {
                    lstLittleBitItems.Add(cBox);
                }
                if (cBox.Title.ToLower() == "to do" || cBox.Title.ToLower() == "para hacer")
                {
                    lstToDo.Add(cBox);
                }
            }
            Button DYKBtn = FindViewById<Button>(Resource.Id.DYKBtn);
            Button ThinkBtn = FindViewById<Button>(Resource.Id.ThinkBtn);
            Button RembBtn = FindViewById<Button>(Resource.Id.RembBtn);
            Button HistoryBtn = FindViewById<Button>(Resource.Id.HistoryBtn);
            Button ToDoBtn = FindViewById<Button>(Resource.Id.ToDoBtn);

            // Buttons are first made visible and then hidden if their list is empty, so a button
            // hidden on an earlier page reappears when this page has items.
            DYKBtn.Visibility = ViewStates.Visible;
            ThinkBtn.Visibility = ViewStates.Visible;
            RembBtn.Visibility = ViewStates.Visible;
            HistoryBtn.Visibility = ViewStates.Visible;
            ToDoBtn.Visibility = ViewStates.Visible;


            if (lstDidYouKnowItems.Count == 0)
            {
                DYKBtn.Visibility = ViewStates.Gone;
            }
            if (lstThinkItems.Count == 0)
            {
                ThinkBtn.Visibility = ViewStates.Gone;
            }
            if (lstRememberItems.Count == 0)
            {
                RembBtn.Visibility = ViewStates.Gone;
            }
            if (lstLittleBitItems.Count == 0)
            {
                HistoryBtn.Visibility = ViewStates.Gone;
            }
            if (lstToDo.Count == 0)
            {
                ToDoBtn.Visibility = ViewStates.Gone;
            }
        }
        #endregion

        /// <summary>
        /// After base.OnDestroy, the pooled bitmaps are recycled, the list is cleared and the field
        /// set to null, and a collection is requested.
        /// </summary>
        protected override void OnDestroy()
        { 
            base.OnDestroy();
            for (var c = 0; c <= lstMyUsableBitmaps.Count() - 1; c++)
            {
                if (lstMyUsableBitmaps[c] != null)
                {
                    lstMyUsableBitmaps[c].Recycle();
                    lstMyUsableBitmaps[c] = null;
                }
            }
            lstMyUsableBitmaps.Clear();
            lstMyUsableBitmaps = null;
            GC.Collect();
        }
    }
}
