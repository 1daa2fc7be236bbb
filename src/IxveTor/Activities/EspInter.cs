/*
 * Shows one page of a chapter from a teacher's book in landscape and overlays an optional
 * teacher-guide panel on it. On creation, startFunctions takes the chapter and page from intent
 * extras, or from static fields on MainLoadedActivity when the activity is re-entered after an
 * email or a font-size change. It then resolves the book folder from the active profile's
 * metadata, loads the chapter XML into the page lists, counts the pages and renders the current
 * page. The guide panel is offered only for books stored under a teacher-resources folder.
 * BtnMaestroEsp_Click fills the panel's three section buttons from lstTeacherContent at the
 * current page index, and CerrarGuia_Click hides the panel again. The show/hide handlers for the
 * sections are attached on the first opening only, guarded by the unavez flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.IO;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Graphics;
using Android.Text;
using Android.Widget;
using LorraRio.Books.BookModels;
using IxveTor.Activities;
using IxveTor.Classes;
using Android.Views;
using ICSharpCode.SharpZipLib.Zip;
using LorraRio.Models;
using System.Collections.ObjectModel;

namespace IxveTor.Activities
{
    [Activity(Label = "EspInter", Theme = "@style/myTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.SensorLandscape)]
    public partial class EspInter : Activity, Android.Text.Html.IImageGetter
    {
        #region Page Elements
        private XDocument xdoc = new XDocument();
        /// <summary>
        /// Turns teacher paragraph text into HTML through ParseForSearch with the "espanol"
        /// argument, before Html.FromHtml renders it into the guide text views.
        /// </summary>
        myParser parser = new myParser();

        private ObservableCollection<Annotation> lstAnnotations = new ObservableCollection<Annotation>();

        IEnumerable<ContentText> lstPageContentText; 
        private Typeface RegularFont;

        Bitmap bmp1;
        Bitmap bmp2;
        Bitmap tmpBmp;


        //Book Metadata
        public BookMetadata MyBookMetadata;

        private bool IsBookmarked;

        #endregion

        #region Toolbar Elements

        const int MAX_FONTSIZE = 21;
        const int MIN_FONTSIZE = 17;

        ImageButton btnNext;
        ImageButton btnBack;

        /// <summary>
        /// Set once in startFunctions and used to build the chapter file name; chapters 1 to 9 get
        /// a leading zero so the name always has at least two digits.
        /// </summary>
        int currentChapterNumber;
        int NumberBookChapters;
        private BookSettings currentPageSettings = new BookSettings();
        #endregion

        #region "Page Content"

        IEnumerable<ContentText> lstCurrentPageContentText;
        IEnumerable<RegContentBox> lstCurrentPageRegContentBox;
        IEnumerable<SpContentBox> lstcurrentPageSpContentBox;
        IEnumerable<Glosary> lstCurrentPageGlosary;
        IEnumerable<ImageContent> lstcurrentPageImages;

        private string myBookLocation;

        /// <summary>
        /// Used as a zero-based index: BtnMaestroEsp_Click passes it straight to ElementAt on
        /// lstTeacherContent.
        /// </summary>
        int currentPageNumber;

        private ObservableCollection<BookSettings> lstFilePageSettings = new ObservableCollection<BookSettings>();
        private ObservableCollection<IEnumerable<ContentText>> lstFileContentText = new ObservableCollection<IEnumerable<ContentText>>();
        private ObservableCollection<IEnumerable<RegContentBox>> lstFileRegContentBoxes = new ObservableCollection<IEnumerable<RegContentBox>>();
        private ObservableCollection<IEnumerable<SpContentBox>> lstFileSpContentBoxes = new ObservableCollection<IEnumerable<SpContentBox>>();
        private ObservableCollection<IEnumerable<ImageContent>> lstFileImages = new ObservableCollection<IEnumerable<ImageContent>>();
        private ObservableCollection<IEnumerable<Glosary>> lstFileGlosary = new ObservableCollection<IEnumerable<Glosary>>();
#endregion
        
        #region "Page Settings"

       /// <summary>
       /// Its element count becomes pageCount, so it is expected to hold one settings entry per
       /// page of the loaded chapter.
       /// </summary>
       IEnumerable<BookSettings> lstpageSettings;
        #endregion

        #region "Teacher Content"

        /// <summary>
        /// Read by position in BtnMaestroEsp_Click, so it needs at least currentPageNumber + 1
        /// entries; ElementAt throws ArgumentOutOfRangeException for a shorter sequence.
        /// </summary>
        IEnumerable<TeacherContent> lstTeacherContent;
        #endregion
        int pageCount; //Total number of pages for the current selected chapter.

        Button btn1;
        Button btn2;
        Button btn3;
        Button btn4;
        Button btn5;
        Button btn6;

        ImageView BtnMaestroEsp;
        RelativeLayout GuiasMaestro;
        Button CerrarGuia;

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

        View Linea3;
        View Linea4;
        View Linea5;

        /// <summary>
        /// Becomes true after the guide is first opened so that maestroBtncontrol attaches its
        /// handlers only once; a second set would make one tap toggle twice and leave each section
        /// where it started.
        /// </summary>
        bool unavez;
        int indexsp;
        bool tf;
        bool btncr;
        bool ys1;

        public EspInter()
        {

        }//end default constructor

        /// <summary>
        /// The layout has to be set before startFunctions runs, because every FindViewById call
        /// there looks up views in this content view.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);


            SetContentView(Resource.Layout.TeacherBookPagesInter);

            //Start the application funtions
            startFunctions();

        }



        //method that contains all of the page functions
        public void startFunctions()
        {
            // When an extra is missing, the fallback text is not a number, so int.Parse in the
            // first branch below throws FormatException for that case.
            string stringParameter = Intent.GetStringExtra("SelectedPage") ?? "Data not available";
            string stringChapter = Intent.GetStringExtra("ChapterNumber") ?? "Data Not Avalible";

            // Returning from an email or a font-size change takes the page and chapter from
            // MainLoadedActivity instead of the intent; both flags are cleared so the next
            // creation reads the intent again.
            if (!MainLoadedActivity.email && !MainLoadedActivity.fontSizeChanged)
            {
                //Initializing current page number and current page number.
                currentPageNumber = int.Parse(stringParameter);
                currentChapterNumber = int.Parse(stringChapter);
            }
            else
            {
                //Initializing current page number and current page number.
                currentPageNumber = MainLoadedActivity.Page;
                currentChapterNumber = MainLoadedActivity.Chapter;
                MainLoadedActivity.email = false;
                MainLoadedActivity.fontSizeChanged = false;
            }

            btn1 = FindViewById<Button>(Resource.Id.btn1);
            btn2 = FindViewById<Button>(Resource.Id.btn2);
            btn3 = FindViewById<Button>(Resource.Id.btn3);
            btn4 = FindViewById<Button>(Resource.Id.btn4);
            btn5 = FindViewById<Button>(Resource.Id.btn5);
            btn6 = FindViewById<Button>(Resource.Id.btn6);

            AddMenuFunctionality();

            // Buttons btn1 to btn5 pass the zero-based indices 0 to 4 to loadButtonFunction.
            btn1.Click += delegate
            {
                loadButtonFunction(0);
            };

            btn2.Click += delegate
            {
                loadButtonFunction(1);
            };

            btn3.Click += delegate
            {
                loadButtonFunction(2);
            };

            btn4.Click += delegate
            {
                loadButtonFunction(3);
            };

            btn5.Click += delegate
            {
                loadButtonFunction(4);
            };

            btnBack = FindViewById<ImageButton>(Resource.Id.btnBack);
            btnNext = FindViewById<ImageButton>(Resource.Id.btnNext);

            // Back and next only delegate; page bounds and chapter changes are handled inside
            // LoadPreviousPage and LoadNextPage.
            btnBack.Click += delegate
            {
                LoadPreviousPage();
            };


            btnNext.Click += delegate
            {
                LoadNextPage();
            };

            //Getting Book Position
            String stringBookPostion = Intent.GetStringExtra("BookPosition") ?? "Data not available";

            String myFileName = string.Empty;


            //Getting the current book location
            myBookLocation = Activity1.ActiveProfile.lstMyBookMetadata[Int16.Parse(stringBookPostion)].BookLocation;

            myBookLocation = myBookLocation.Replace("ms-appdata:///local/", Android.OS.Environment.ExternalStorageDirectory.Path + "/.ValreTra/");

                        
            //Saving the active Book Metadata.
            MyBookMetadata = Activity1.ActiveProfile.lstMyBookMetadata[Int16.Parse(stringBookPostion)];
            NumberBookChapters = MyBookMetadata.NumberOfChapters;

            //Formatting the name of the first chapter to be loaded.
            if (currentChapterNumber <= 9)
            { myFileName = "0" + currentChapterNumber.ToString() + ".xml"; }
            else
            { myFileName = currentChapterNumber.ToString() + ".xml"; }

            //Loading the chapter XML file based on the current chapter and parsing in the XElements to later be load in their respective object Enumerable
            LoadXML(myBookLocation + myFileName);
            // These loaders run after LoadXML, and lstpageSettings must be filled by now, since
            // Count() on it below throws if it is still null.
            LoadPageSettingsFromXML();
            LoadGlosaryFromXML();
            LoadTeacherFromXML();
            LoadRegularContentBoxesFromXML();
            LoadImagesFromXML();
            ReloadNoteList();
            LoadSpecialContentBoxesFromXML();

            //setting Page Count
            pageCount = lstpageSettings.Count();


            GuiasMaestro = FindViewById<RelativeLayout>(Resource.Id.GuiasMaestro);

            BtnMaestroEsp = FindViewById<ImageView>(Resource.Id.BtnMaestroEsp);

            CerrarGuia = FindViewById<Button>(Resource.Id.CerrarGuia);
            // Label shown on the button that closes the guide panel.
            CerrarGuia.Text = "Guía de Maestro";

            // The page is rendered before the guide buttons, text views and divider lines are
            // looked up below, so those fields are still null at this point.
            UpdateCurrentPage();

            // The guide opener is offered only when the book path contains the teacher-resources
            // folder name. In that case the panel keeps the visibility it has in the layout; every
            // other book hides both the panel and its opener.
            if (myBookLocation.Contains("/Recursos para el docente/"))
            {
                BtnMaestroEsp.Visibility = Android.Views.ViewStates.Visible;
            }
            else
            {
                GuiasMaestro.Visibility = Android.Views.ViewStates.Gone;
                BtnMaestroEsp.Visibility = Android.Views.ViewStates.Gone;
            }




            Linea3 = FindViewById<View>(Resource.Id.Linea3);
            Linea4 = FindViewById<View>(Resource.Id.Linea4);
            Linea5 = FindViewById<View>(Resource.Id.Linea5);
            StandardBtn = FindViewById<Button>(Resource.Id.StandardBtn);
            ConceptBtn = FindViewById<Button>(Resource.Id.ConceptBtn);
            InitialBtn = FindViewById<Button>(Resource.Id.InitialBtn);
            DevelopBtn = FindViewById<Button>(Resource.Id.DevelopBtn);
            FinalBtn = FindViewById<Button>(Resource.Id.FinalBtn);
            objectivesBtn = FindViewById<Button>(Resource.Id.objectivesBtn);
            ThinkBtn = FindViewById<Button>(Resource.Id.ThinkBtn);
            TeacherInfoBtn = FindViewById<Button>(Resource.Id.TeacherInfoBtn);
            ErrorsBtn = FindViewById<Button>(Resource.Id.ErrorsBtn);
            StandardTxt = FindViewById<TextView>(Resource.Id.StandardTxt);
            ConceptTxt = FindViewById<TextView>(Resource.Id.ConceptTxt);
            InitialTxt = FindViewById<TextView>(Resource.Id.InitialTxt);
            DevelopTxt = FindViewById<TextView>(Resource.Id.DevelopTxt);
            FinalTxt = FindViewById<TextView>(Resource.Id.FinalTxt);
            objectivesTxt = FindViewById<TextView>(Resource.Id.objectivesTxt);
            ThinkTxt = FindViewById<TextView>(Resource.Id.ThinkTxt);
            TeacherInfoTxt = FindViewById<TextView>(Resource.Id.TeacherInfoTxt);
            ErrorsTxt = FindViewById<TextView>(Resource.Id.ErrorsTxt);


            // Removes the default button background so the section buttons look flat until a
            // toggle colors them.
            StandardBtn.SetBackgroundDrawable(null);
            ConceptBtn.SetBackgroundDrawable(null);
            InitialBtn.SetBackgroundDrawable(null);
            DevelopBtn.SetBackgroundDrawable(null);
            FinalBtn.SetBackgroundDrawable(null);
            objectivesBtn.SetBackgroundDrawable(null);
            ThinkBtn.SetBackgroundDrawable(null);
            TeacherInfoBtn.SetBackgroundDrawable(null);
            ErrorsBtn.SetBackgroundDrawable(null);

            // Both handlers are attached last because they use the guide views fetched just above.
            CerrarGuia.Click += CerrarGuia_Click;

            BtnMaestroEsp.Click += BtnMaestroEsp_Click;
        }

        /// <summary>
        /// Closing swaps the panel back for its opener and resets the three content-driven section
        /// buttons to transparent with black text. The section text views are not hidden here;
        /// btnMaestrogone hides them on the next opening.
        /// </summary>
        private void CerrarGuia_Click(object sender, EventArgs e)
        {
            BtnMaestroEsp.Visibility = Android.Views.ViewStates.Visible;
            GuiasMaestro.Visibility = Android.Views.ViewStates.Gone;
            InitialBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
            InitialBtn.SetTextColor(Android.Graphics.Color.Black);
            DevelopBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
            DevelopBtn.SetTextColor(Android.Graphics.Color.Black);
            FinalBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
            FinalBtn.SetTextColor(Android.Graphics.Color.Black);
        }

        /// <summary>
        /// The order matters here. Everything is hidden first, the toggles are attached once, the
        /// panel is shown, and only then are the Initial, Develop and Final sections revealed, each
        /// only if its paragraph text is not blank. Their text views stay collapsed until the user
        /// taps the matching button.
        /// </summary>
        private void BtnMaestroEsp_Click(object sender, EventArgs e)
        {
            btnMaestrogone();
            if (!unavez)
            {
                maestroBtncontrol();
                unavez = true;
            }
            BtnMaestroEsp.Visibility = Android.Views.ViewStates.Gone;
            GuiasMaestro.Visibility = Android.Views.ViewStates.Visible;

            InitialBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
            InitialBtn.SetTextColor(Android.Graphics.Color.Black);
            DevelopBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
            DevelopBtn.SetTextColor(Android.Graphics.Color.Black);
            FinalBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
            FinalBtn.SetTextColor(Android.Graphics.Color.Black);

            // Titles are set for all three sections, even ones that stay hidden because their text
            // is blank.
            InitialBtn.Text = lstTeacherContent.ElementAt(currentPageNumber).InitialText.Title;
            DevelopBtn.Text = lstTeacherContent.ElementAt(currentPageNumber).DevelopText.Title;
            FinalBtn.Text = lstTeacherContent.ElementAt(currentPageNumber).FinalText.Title;

            // Text made only of whitespace, such as "   ", trims to empty, so that section's
            // button and divider line stay hidden.
            if (lstTeacherContent.ElementAt(currentPageNumber).InitialText.ParagraphText.Trim() != string.Empty)
            {
                InitialBtn.Visibility = Android.Views.ViewStates.Visible;
                Linea3.Visibility = Android.Views.ViewStates.Visible;
                // This activity is passed as the image getter, so image tags in the parsed HTML
                // are resolved through it; the null tag handler means no custom handling for
                // unknown tags.
                InitialTxt.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstTeacherContent.ElementAt(currentPageNumber).InitialText.ParagraphText, "espanol"), this, null);
            }

            if (lstTeacherContent.ElementAt(currentPageNumber).DevelopText.ParagraphText.Trim() != string.Empty)
            {
                DevelopBtn.Visibility = Android.Views.ViewStates.Visible;
                Linea4.Visibility = Android.Views.ViewStates.Visible;
                DevelopTxt.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstTeacherContent.ElementAt(currentPageNumber).DevelopText.ParagraphText, "espanol"), this, null);
            }

            if (lstTeacherContent.ElementAt(currentPageNumber).FinalText.ParagraphText.Trim() != string.Empty)
            {
                FinalBtn.Visibility = Android.Views.ViewStates.Visible;
                Linea5.Visibility = Android.Views.ViewStates.Visible;
                FinalTxt.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstTeacherContent.ElementAt(currentPageNumber).FinalText.ParagraphText, "espanol"), this, null);
            }
        }


        /// <summary>
        /// Each handler uses its text view's current visibility as the toggle state: a Gone view is
        /// expanded and its button is highlighted with Rgb(194, 33, 38), and a visible view is
        /// collapsed. Standard and Concept go back to a black background. Initial, Develop and
        /// Final go back to transparent with black text, which matches the reset in the open and
        /// close handlers.
        /// </summary>
        public void maestroBtncontrol()
        {
            StandardBtn.Click += (c, d) =>
            {
                if (StandardTxt.Visibility == Android.Views.ViewStates.Gone)
                {
                    StandardBtn.SetBackgroundColor(Android.Graphics.Color.Rgb(194, 33, 38));
                    StandardTxt.Visibility = Android.Views.ViewStates.Visible;
                }
                else
                {
                    StandardBtn.SetBackgroundColor(Android.Graphics.Color.Black);
                    StandardTxt.Visibility = Android.Views.ViewStates.Gone;
                }
            };
            ConceptBtn.Click += (c, d) =>
            {
                if (ConceptTxt.Visibility == Android.Views.ViewStates.Gone)
                {
                    ConceptBtn.SetBackgroundColor(Android.Graphics.Color.Rgb(194, 33, 38));
                    ConceptTxt.Visibility = Android.Views.ViewStates.Visible;
                }
                else
                {
                    ConceptBtn.SetBackgroundColor(Android.Graphics.Color.Black);
                    ConceptTxt.Visibility = Android.Views.ViewStates.Gone;
                }
            };
            InitialBtn.Click += (c, d) =>
            {
                if (InitialTxt.Visibility == Android.Views.ViewStates.Gone)
                {
                    InitialBtn.SetBackgroundColor(Android.Graphics.Color.Rgb(194, 33, 38));
                    InitialBtn.SetTextColor(Android.Graphics.Color.White);
                    InitialTxt.Visibility = Android.Views.ViewStates.Visible;
                }
                else
                {
                    InitialBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
                    InitialBtn.SetTextColor(Android.Graphics.Color.Black);
                    InitialTxt.Visibility = Android.Views.ViewStates.Gone;
                }
            };
            DevelopBtn.Click += (c, d) =>
            {
                if (DevelopTxt.Visibility == Android.Views.ViewStates.Gone)
                {
                    DevelopBtn.SetBackgroundColor(Android.Graphics.Color.Rgb(194, 33, 38));
                    DevelopBtn.SetTextColor(Android.Graphics.Color.White);
                    DevelopTxt.Visibility = Android.Views.ViewStates.Visible;
                }
                else
                {
                    DevelopBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
                    DevelopBtn.SetTextColor(Android.Graphics.Color.Black);
                    DevelopTxt.Visibility = Android.Views.ViewStates.Gone;
                }
            };
            FinalBtn.Click += (c, d) =>
            {
                if (FinalTxt.Visibility == Android.Views.ViewStates.Gone)
                {
                    FinalBtn.SetBackgroundColor(Android.Graphics.Color.Rgb(194, 33, 38));
                    FinalBtn.SetTextColor(Android.Graphics.Color.White);
                    FinalTxt.Visibility = Android.Views.ViewStates.Visible;
                }
                else
                {
                    FinalBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
                    FinalBtn.SetTextColor(Android.Graphics.Color.Black);
                    FinalTxt.Visibility = Android.Views.ViewStates.Gone;
                }
            };
            objectivesBtn.Click += (c, d) =>
            {
                if (objectivesTxt.Visibility == Android.Views.ViewStates.Gone)
                {
                    objectivesBtn.SetBackgroundColor(Android.Graphics.Color.Rgb(194, 33, 38));
                    objectivesTxt.Visibility = Android.Views.ViewStates.Visible;
                }
                else
                {
                    objectivesBtn.SetTextColor(Android.Graphics.Color.Black);
                    objectivesTxt.Visibility = Android.Views.ViewStates.Gone;
                }
            };
            ThinkBtn.Click += (c, d) =>
            {
                if (ThinkTxt.Visibility == Android.Views.ViewStates.Gone)
                {
                    ThinkBtn.SetBackgroundColor(Android.Graphics.Color.Rgb(194, 33, 38));
                    ThinkTxt.Visibility = Android.Views.ViewStates.Visible;
                }
                else
                {
                    ThinkBtn.SetTextColor(Android.Graphics.Color.Black);
                    ThinkTxt.Visibility = Android.Views.ViewStates.Gone;
                }
            };
            TeacherInfoBtn.Click += (c, d) =>
            {
                if (TeacherInfoTxt.Visibility == Android.Views.ViewStates.Gone)
                {
                    TeacherInfoBtn.SetBackgroundColor(Android.Graphics.Color.Rgb(194, 33, 38));
                    TeacherInfoTxt.Visibility = Android.Views.ViewStates.Visible;
                }
                else
                {
                    TeacherInfoBtn.SetTextColor(Android.Graphics.Color.Black);
                    TeacherInfoTxt.Visibility = Android.Views.ViewStates.Gone;
                }
            };
            // This section marks its expanded state with the text color only, leaving the button
            // background unchanged.
            ErrorsBtn.Click += (c, d) =>
                        {
                            if (ErrorsTxt.Visibility == Android.Views.ViewStates.Gone)
                            {
                                ErrorsBtn.SetTextColor(Android.Graphics.Color.Rgb(194, 33, 38));
                                ErrorsTxt.Visibility = Android.Views.ViewStates.Visible;
                            }
                            else
                            {
                                ErrorsBtn.SetTextColor(Android.Graphics.Color.Black);
                                ErrorsTxt.Visibility = Android.Views.ViewStates.Gone;
                            }
                        };
        }


        /// <summary>
        /// Hides all nine section buttons, all nine text views and the three divider lines, so each
        /// opening starts fully collapsed. Of these, only the Initial, Develop and Final buttons
        /// and their dividers are made visible again by BtnMaestroEsp_Click.
        /// </summary>
        public void btnMaestrogone()
        {
            StandardBtn.Visibility = Android.Views.ViewStates.Gone;
            ConceptBtn.Visibility = Android.Views.ViewStates.Gone;
            InitialBtn.Visibility = Android.Views.ViewStates.Gone;
            DevelopBtn.Visibility = Android.Views.ViewStates.Gone;
            FinalBtn.Visibility = Android.Views.ViewStates.Gone;
            objectivesBtn.Visibility = Android.Views.ViewStates.Gone;
            ThinkBtn.Visibility = Android.Views.ViewStates.Gone;
            TeacherInfoBtn.Visibility = Android.Views.ViewStates.Gone;
            ErrorsBtn.Visibility = Android.Views.ViewStates.Gone;

            StandardTxt.Visibility = Android.Views.ViewStates.Gone;
            ConceptTxt.Visibility = Android.Views.ViewStates.Gone;
            InitialTxt.Visibility = Android.Views.ViewStates.Gone;
            DevelopTxt.Visibility = Android.Views.ViewStates.Gone;
            FinalTxt.Visibility = Android.Views.ViewStates.Gone;
            objectivesTxt.Visibility = Android.Views.ViewStates.Gone;
            ThinkTxt.Visibility = Android.Views.ViewStates.Gone;
            TeacherInfoTxt.Visibility = Android.Views.ViewStates.Gone;
            ErrorsTxt.Visibility = Android.Views.ViewStates.Gone;

            Linea3.Visibility = Android.Views.ViewStates.Gone;
            Linea4.Visibility = Android.Views.ViewStates.Gone;
            Linea5.Visibility = Android.Views.ViewStates.Gone;
        }


    }
}
