/*
 * Drives a landscape Android screen for one book, picked from the active profile by the
 * "selectedBook" intent extra. The screen shows a chapter and topic index plus panels for the
 * glossary, credits, a content gallery, appendices, and teacher or student material. OnCreate
 * reads the book's chapters, builds a per-chapter model by loading each chapter's page-settings
 * XML, wires the buttons, and sets the labels by language and user type. Each panel button first
 * hides the other panels through HideLayoutElements, then loads its XML from the book's Assets
 * folder under "1/Intro" and binds it to a ListView or TextView. Choosing a topic packs the book,
 * chapter and page into a Bundle and opens the reader activity that matches the book's type,
 * series or course. Fields such as lstPageSettings, bmp, xdoc and galleryIndex are shared by these
 * handlers, so what they hold depends on which handlers ran before.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Linq;
using System.IO;
using Android.App;
using Android.OS;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;
using Java.Lang;
using Object = Java.Lang.Object;
using LorraRio.Models;
using IxveTor.Classes;
using LorraRio.Books.BookModels;
using LorraRio.Helpers;
using System.Collections.ObjectModel;
using Android.Text.Format;
using ICSharpCode.SharpZipLib.Zip;
using Android.Text.Method;
using Java.IO;
using File = Java.IO.File;
using Console = System.Console;
using Exception = System.Exception;
using Debug = System.Diagnostics.Debug;

using Android.Text;
using Android.Text.Style;
using Android.Views.InputMethods;

namespace IxveTor.Activities
{
    /// <summary>
    /// The screen is locked to sensor landscape. The class implements Html.IImageGetter so it can
    /// resolve img tags when it renders HTML content.
    /// </summary>
    [Activity(Label = "Chapter",  Theme = "@style/myTheme",ScreenOrientation = Android.Content.PM.ScreenOrientation.SensorLandscape)]
    public class ChapterListActivity : Activity, Html.IImageGetter 
    {
        /// <summary>
        /// Holds one entry per chapter, built by LoadChaptersToIndex. Its index is both the
        /// ChapterListAdapter position and the value kept in SelectedChapter.
        /// </summary>
        List<BookChapterForIntro> lstChapterInfoIntro = new List<BookChapterForIntro>();
        /// <summary>
        /// The book's position in Activity1.ActiveProfile.lstMyBookMetadata, kept as the intent's
        /// string and parsed with int.Parse at every use. A missing extra becomes "Data not
        /// available", which int.Parse rejects with a FormatException.
        /// </summary>
        string BookPosition;
        /// <summary>
        /// Static, so the chapter list set in OnCreate outlives this instance and is replaced when
        /// the next instance is created.
        /// </summary>
        public static List<ChapterInfo> myBookChapters;
        public static List<LorraRio.Helpers.BookMetadataWithChapter> myBookMetadataChapters;
        List<ChapterInfo> lstChapterInfo = new List<ChapterInfo>();
        /// <summary>
        /// First-letter keys for the glossary index: '#' for words that start with a digit,
        /// otherwise the upper-case first letter with accents removed.
        /// </summary>
        private HashSet<char> firstLetters;
        /// <summary>
        /// One word list per key of firstLetters, in the order that set enumerates, so a position
        /// in the alphabet list selects its group.
        /// </summary>
        List<List<Glosary>> lstGlosaryListsByAlphabeticalOrder = new List<List<Glosary>>();
        /// <summary>
        /// Names without extension of the entries in the teacher-guide folder, followed by one
        /// "Course=..." entry. An item click's position indexes this list.
        /// </summary>
        List<string> lstTeacherGuideElements;
        /// <summary>
        /// Index into lstPageImagesContent of the image the gallery shows. A thumbnail click sets
        /// it and each arrow moves it by one.
        /// </summary>
        int galleryIndex;
        /// <summary>
        /// Makes sure the arrow handlers are added only once, however many times the gallery is
        /// opened.
        /// </summary>
        private bool galleryArrowsAttached;
        /// <summary>
        /// Page settings of a single chapter, replaced whole by each LoadPageSettings call. After
        /// OnCreate it holds the last chapter's settings, and LoadCredits and LoadStudentLetter
        /// read the Materia of its first entry.
        /// </summary>
        List<BookSettings> lstPageSettings = new List<BookSettings>();
        /// <summary>
        /// A deferred query over the last teacher-guide document. Each enumeration builds new
        /// BookSettings objects.
        /// </summary>
        private IEnumerable<BookSettings> lstGMPageSettings;
        /// <summary>
        /// Gallery entries read from YourBook.xml. It keeps its previous value when that file
        /// yields no image list.
        /// </summary>
        private IEnumerable<ImageContent> lstPageImagesContent = new List<ImageContent>();
        /// <summary>
        /// One sequence of content texts per PageContentTextList in the teacher-guide document, in
        /// document order. It is matched by position with lstGMPageSettings.
        /// </summary>
        ObservableCollection<IEnumerable<ContentText>> lstTeachersGuidelinesContentText = new ObservableCollection<IEnumerable<ContentText>>();
        public BookMetadata MyBookMetadata;
        /// <summary>
        /// Position in lstChapterInfoIntro of the chapter whose topics are showing.
        /// OnListItemClick_Topic reads it.
        /// </summary>
        private int SelectedChapter;
        /// <summary>
        /// All glossary entries gathered across chapters, then sorted by word and passed through
        /// Distinct with VocabComparer.
        /// </summary>
        private HashSet<Glosary> lstGlo = new HashSet<Glosary>();
        /// <summary>
        /// Only loadTeachersGuidelines loads into this field; the other loaders use locals. A
        /// failed load there therefore leaves the previously loaded guide document in place.
        /// </summary>
        private XDocument xdoc = new XDocument();
        private ListView listView;
        private ListView TopicListView;
        private Button TeacherMaterials;
        private Button ContentStructure;
        private Button Chapters;
        private Button Glossary;
        private Button Credits;
        private Button Apendice;
        private TextView Index;
        private TextView ChapterHeader;
        private TextView LetterHeader;
        private TextView CreditsHeader;
        /// <summary>
        /// The last decoded bitmap, shared by the cover image, the gallery loader and the gallery
        /// handlers. The handlers recycle whatever it holds before decoding the next image.
        /// </summary>
        private Bitmap bmp;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.chapterlist);
            // The extra must be a decimal index into the profile's book list, because every later
            // lookup parses it again.
            BookPosition = Intent.GetStringExtra("selectedBook") ?? "Data not available";
            // The chapters come from the profile's metadata, not from the files, so the index
            // shows what the metadata lists.
            myBookChapters = Activity1.ActiveProfile.lstMyBookMetadata[int.Parse(BookPosition)].Chapters;

            // The same asset font is created again in several loaders. Here it styles the menu
            // buttons and, later, the teacher-guide titles.
            Typeface Contentfont = Typeface.CreateFromAsset(Assets, "frutiger-lt-45-light-1361546693.ttf");

            TeacherMaterials = FindViewById<Button>(Resource.Id.btnTeacherMaterial);
            ContentStructure = FindViewById<Button>(Resource.Id.btnContentbook);
            Chapters = FindViewById<Button>(Resource.Id.btnChapters);
            Glossary = FindViewById<Button>(Resource.Id.btnGlossary);
            Credits = FindViewById<Button>(Resource.Id.btnCredits);
            Apendice = FindViewById<Button>(Resource.Id.btnApendice);
            Index = FindViewById<TextView>(Resource.Id.btnIndex);
            ChapterHeader = FindViewById<TextView>(Resource.Id.txtChapter);
            LetterHeader = FindViewById<TextView>(Resource.Id.txtLetter);
            CreditsHeader = FindViewById<TextView>(Resource.Id.txtCredits);

            // Null backgrounds leave the menu buttons drawn as styled text only.
            TeacherMaterials.SetBackgroundDrawable(null);
            ContentStructure.SetBackgroundDrawable(null);
            Chapters.SetBackgroundDrawable(null);
            Glossary.SetBackgroundDrawable(null);
            Credits.SetBackgroundDrawable(null);
            Apendice.SetBackgroundDrawable(null);

            Apendice.SetTypeface(Contentfont, TypefaceStyle.Bold);
            TeacherMaterials.SetTypeface(Contentfont, TypefaceStyle.Bold);
            ContentStructure.SetTypeface(Contentfont, TypefaceStyle.Bold);
            Chapters.SetTypeface(Contentfont, TypefaceStyle.Bold);
            Glossary.SetTypeface(Contentfont, TypefaceStyle.Bold);
            Credits.SetTypeface(Contentfont, TypefaceStyle.Bold);
            Index.SetTypeface(Contentfont, TypefaceStyle.Bold);


            // Each open reloads the glossary from every chapter's XML file before the panel is
            // filled.
            Glossary.Click += delegate
            {
                HideLayoutElements();
                var GlosaryLayout = FindViewById<RelativeLayout>(Resource.Id.GlosaryLayout);
                GlosaryLayout.Visibility = Android.Views.ViewStates.Visible;
                LoadGlossary();
            };

            // Books whose location contains "Para Crecer" have no content-structure gallery. Their
            // button is removed and no gallery or close handlers are attached.
            if ((Activity1.ActiveProfile.lstMyBookMetadata[int.Parse(BookPosition)].BookLocation.Contains("Para Crecer")))
            {
                ContentStructure.Visibility = Android.Views.ViewStates.Gone;
            }
            else
            {
                ContentStructure.Click += delegate
                {
                    var yourbookview = FindViewById<RelativeLayout>(Resource.Id.ContentStructureLayout);
                    yourbookview.Visibility = Android.Views.ViewStates.Visible;
                    // YourBook.xml is reloaded and its first image shown on every open, even after
                    // the arrows are wired.
                    LoadYourBookImages();
                    if (galleryArrowsAttached)
                    {
                        return;
                    }
                    galleryArrowsAttached = true;

                    ImageView YourbookImageView = FindViewById<ImageView>(Resource.Id.imgYourbook);
                    ImageButton rightarrowbutton = FindViewById<ImageButton>(Resource.Id.btnRight);
                    // These handlers are attached inside the ContentStructure click handler, only
                    // on the first open of the gallery.
                    rightarrowbutton.Click += delegate
                    {
                        // The right arrow steps back one image and stops at index 0. From 2 it
                        // shows image 1; from 0 it shows image 0 again.
                        if(!(galleryIndex == 0))
                        {
                            galleryIndex = galleryIndex - 1;
                        }
                        myParser p = new myParser();
                        // ElementAt reads the current lstPageImagesContent, so the arrows follow
                        // whatever the latest LoadYourBookImages call loaded.
                        string path = p.ParseForSearch(lstPageImagesContent.ElementAt(galleryIndex).ImgUri, "Ciencia");

                        // Recycle frees the previous bitmap's pixel memory before the next decode.
                        // InSampleSize 1 decodes at full resolution, so these bitmaps can be
                        // large.
                        if (bmp != null)
                        {
                            bmp.Recycle();
                        }
                        bmp = null;

                        BitmapFactory.Options options = new BitmapFactory.Options();
                        options.InSampleSize = 1;
                        bmp = BitmapFactory.DecodeFile(path, options);
                        YourbookImageView.SetImageBitmap(bmp);
                        
                    };
                    ImageButton leftarrowbutton = FindViewById<ImageButton>(Resource.Id.btnLeft);
                    leftarrowbutton.Click += delegate
                    {
                        // The left arrow steps forward one image and stops at the last one. With 5
                        // images, index 4 stays at 4.
                        if (galleryIndex < (lstPageImagesContent.Count()) -1)
                        {
                            galleryIndex = galleryIndex + 1;
                        }
                        myParser p = new myParser();
                        string path = p.ParseForSearch(lstPageImagesContent.ElementAt(galleryIndex).ImgUri, "Ciencia");
                        if (bmp != null)
                        {
                            bmp.Recycle();
                        }
                        bmp = null;
                        BitmapFactory.Options options = new BitmapFactory.Options();
                        options.InSampleSize = 1;
                        bmp = BitmapFactory.DecodeFile(path, options);
                        YourbookImageView.SetImageBitmap(bmp);
                        
                    };
                };


                // This close button only hides the gallery panel, which HideLayoutElements leaves
                // untouched.
                var closeButton = FindViewById<ImageView>(Resource.Id.img_close_contentbook);
                closeButton.Click += delegate
                {
                    var teacherresourceview = FindViewById<RelativeLayout>(Resource.Id.ContentStructureLayout);
                    teacherresourceview.Visibility = Android.Views.ViewStates.Gone;
                };
            }

            // Must run before the adapter is built, because ChapterListAdapter receives the
            // lstChapterInfoIntro filled here.
            LoadChaptersToIndex();
            listView = FindViewById<ListView>(Resource.Id.listView);
            listView.Visibility = Android.Views.ViewStates.Visible;
            listView.Adapter = new ChapterListAdapter(this, lstChapterInfoIntro);
            // A chapter click fills TopicListView, and a topic click there opens the reader.
            listView.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(OnListItemClick_Chapter);

            TopicListView = FindViewById<ListView>(Resource.Id.TopicListView);

            myParser parser = new myParser();
            // The appendix folder is the book location with "/XML/" swapped for "/Assets/", plus
            // "1", "Intro" and "PF", passed through ParseForSearch. Apendice_Click and
            // apendices_ItemClick build the same path.
            var ApendicesLocation = parser.ParseForSearch(System.IO.Path.Combine(Activity1.ActiveProfile.lstMyBookMetadata[int.Parse(BookPosition)].BookLocation.Replace("/XML/", "/Assets/"), "1", "Intro", "PF"), string.Empty);
            if (!System.IO.Directory.Exists(ApendicesLocation))
            {
                Apendice.Visibility = Android.Views.ViewStates.Gone;
            }
            else
            {
                Apendice.Visibility = Android.Views.ViewStates.Visible;
            }

            Apendice.Visibility = Android.Views.ViewStates.Gone;
            // The folder's XML files are listed only when the button is pressed.
            Apendice.Click += Apendice_Click;



            TeacherMaterials.Click += delegate
            {
                // The user type "Maestro" gets the teacher-guide file list, and every other type
                // gets the student letter.
                if (Activity1.ActiveProfile.UserType == "Maestro")
                {
                    var titleTxt = FindViewById<TextView>(Resource.Id.txtTeacherGuideHeader);
                    titleTxt.SetTypeface(Contentfont, TypefaceStyle.Normal);
                    var AugTitleTxt = FindViewById<TextView>(Resource.Id.txtCourseTitle);
                    AugTitleTxt.SetTypeface(Contentfont, TypefaceStyle.Normal);
                    var lstView = FindViewById<ListView>(Resource.Id.lstViewInternalFiles);
                    lstView.ChoiceMode = ChoiceMode.Single;
                    string gmFilesDir = parser.ParseForSearch(Activity1.ActiveProfile.lstMyBookMetadata[int.Parse(BookPosition)].BookLocation, string.Empty);
                    // Swaps the folder name and appends "1/Intro/GM". For example, ".../XML/B/"
                    // becomes ".../Assets/B/1/Intro/GM".
                    gmFilesDir = gmFilesDir.Replace("XML", "Assets");
                    gmFilesDir = gmFilesDir + "1/Intro/GM";
                    lstTeacherGuideElements = RefreshFileList(gmFilesDir);
                    // Added after the file names, so it is always the last item of the list.
                    lstTeacherGuideElements.Add("Course=" + Activity1.ActiveProfile.lstMyBookMetadata[int.Parse(BookPosition)].Course);
                    HideLayoutElements();
                    // This adapter's positions index lstTeacherGuideElements, which
                    // OnListItemClick_TeacherGuide relies on.
                    lstView.Adapter = new FileDirectoryAdapter(this, lstTeacherGuideElements, Activity1.ActiveProfile.lstMyBookMetadata[int.Parse(BookPosition)].Course);
                    lstView.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(OnListItemClick_TeacherGuide);
                    var teacherresourceview = FindViewById<RelativeLayout>(Resource.Id.TeacherGuideLayout);
                    teacherresourceview.Visibility = ViewStates.Visible;
                }
                else
                {
                    // The letter is loaded before the panels are hidden; afterwards only
                    // visibility changes.
                    LoadStudentLetter();
                    HideLayoutElements();
                    var teacherresourceview = FindViewById<RelativeLayout>(Resource.Id.StudentLetterLayout);
                    teacherresourceview.Visibility = ViewStates.Visible;
                }
            };

            var closeButton1 = FindViewById<ImageView>(Resource.Id.btnCloseTG);
            closeButton1.Click += delegate
            {
                HideLayoutElements();
                var teacherresourceview = FindViewById<RelativeLayout>(Resource.Id.TeacherGuideLayout);
                teacherresourceview.Visibility = ViewStates.Visible;
            };

            // ChaptersLayout holds the chapter and topic lists built in OnCreate, so showing it
            // needs no reload.
            Chapters.Click += delegate
            {
                HideLayoutElements();
                var chaptersLayout = FindViewById<RelativeLayout>(Resource.Id.ChaptersLayout);
                chaptersLayout.Visibility = ViewStates.Visible;
            };


            Button creditsButton = FindViewById<Button>(Resource.Id.btnCredits);

            creditsButton.Click += delegate
            {
                HideLayoutElements();
                var creditsview = FindViewById<RelativeLayout>(Resource.Id.CreditsLayout);
                creditsview.Visibility = ViewStates.Visible;
                // The credits text is loaded after the panel becomes visible, on every open.
                LoadCredits();
            };
            // The cover is decoded at full size into the shared bmp field.
            string myPath = Activity1.ActiveProfile.lstMyBookMetadata[int.Parse(BookPosition)].CoverPicture;
            bmp = BitmapFactory.DecodeFile(myPath);
            ImageView MyImageView = FindViewById<ImageView>(Resource.Id.imgPrinozo);
            MyImageView.SetImageBitmap(bmp);
            // Runs last, after every button and header it relabels has been looked up.
            LanguageManager();
        }

        private void Apendice_Click(object sender, EventArgs e)
        {
            // Lists the appendix XML files in the book's Assets ".../1/Intro/PF" folder and shows
            // their names without ".xml", so "A1.xml" appears as "A1". If the folder is missing,
            // Directory.GetFiles throws DirectoryNotFoundException.
            myParser parser = new myParser();
            HideLayoutElements();
            List<string> lstApendices = new List<string>();
            lstApendices.Clear();
            var closeButton1 = FindViewById<RelativeLayout>(Resource.Id.apendiceLayout);
            closeButton1.Visibility = ViewStates.Visible;
            string apendiceLocation = parser.ParseForSearch(System.IO.Path.Combine(Activity1.ActiveProfile.lstMyBookMetadata[int.Parse(BookPosition)].BookLocation.Replace("/XML/", "/Assets/"), "1", "Intro", "PF"), string.Empty);
            ListView lstView = FindViewById<ListView>(Resource.Id.ApendicelistView);

            string[] apendices = System.IO.Directory.GetFiles(apendiceLocation, "*.xml");
            foreach (string apendice in apendices)
            {
                string filename = System.IO.Path.GetFileName(apendice);
                lstApendices.Add(filename.Replace(".xml",string.Empty));
            }
            lstView.Adapter = new ApendiceAdapter(this, lstApendices);
            lstView.ItemClick += apendices_ItemClick;
        }

        void apendices_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Lists the folder again and takes the file at the clicked position. It relies on this
            // listing returning files in the same order as the listing that built the adapter. The
            // full path goes to AllApendicesActivity under "BookLocation".
            myParser parser = new myParser();
            string apendiceLocation = parser.ParseForSearch(System.IO.Path.Combine(Activity1.ActiveProfile.lstMyBookMetadata[int.Parse(BookPosition)].BookLocation.Replace("/XML/", "/Assets/"), "1", "Intro", "PF"), string.Empty);
            string[] apendices = System.IO.Directory.GetFiles(apendiceLocation, "*.xml");
            Bundle bundle = new Bundle();
            bundle.PutString("BookLocation", apendices[e.Position]);
            var intent = new Intent(this, typeof(AllApendicesActivity));
            intent.AddFlags(ActivityFlags.ReorderToFront);
            intent.AddFlags(ActivityFlags.ResetTaskIfNeeded);
            intent.AddFlags(ActivityFlags.ClearTask);
            intent.PutExtras(bundle);
            StartActivity(intent);
        }

        /// <summary>
        /// This method is needed for parsing html. It captures an img tag and prepares everything to display it.
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public Drawable GetDrawable(string source)
        {
            // Html.FromHtml calls this for each img tag, with the src value used as a file path.
            // The bitmap becomes level 0 of a LevelListDrawable.
            LevelListDrawable d = new LevelListDrawable();

            Bitmap bitmap = BitmapFactory.DecodeFile(source);
            Drawable empty = new BitmapDrawable(Resources, bitmap);
            d.AddLevel(0, 0, empty);
            // Images narrower than 778 px keep their size, and wider ones are drawn at half size.
            // For example, 1200×800 becomes 600×400, while 700×500 stays 700×500.
            if (empty.IntrinsicWidth < 778)
            { d.SetBounds(0, 0, empty.IntrinsicWidth, empty.IntrinsicHeight); }
            else
            { d.SetBounds(0, 0, empty.IntrinsicWidth / 2, empty.IntrinsicHeight / 2); }
            return d;
        }

        private void LanguageManager()
        {

            // Any book whose location contains "/Ing/" gets English labels, and every other book
            // gets Spanish ones. Within each language, "Maestro" users see teacher-material labels
            // and others see student-letter labels.
            string BookLocation = Activity1.ActiveProfile.lstMyBookMetadata[int.Parse(BookPosition)].BookLocation;
           
            {
                if (BookLocation.Contains("/Ing/"))
                {
                    ContentStructure.Text = "Content structure"; 
                    Chapters.Text = "Chapters"; 
                    Glossary.Text = "Glossary"; 
                    Credits.Text = "Credits";
                    Index.Text = "Index";
                    ChapterHeader.Text = "Chapters";
                    CreditsHeader.Text = "Credits";
                    Apendice.Text = "Apendix"; 

                   
                            if (Activity1.ActiveProfile.UserType == "Maestro")
                            {
                                TeacherMaterials.Text = "Teacher's Material";
                                LetterHeader.Text = "Teacher's Material";
                            }
                            else
                            {
                                TeacherMaterials.Text = "Student Letter";
                                LetterHeader.Text = "Student Letter";
                            }
                        }
                else
                {
                    // The user-type branch just below overwrites this value.
                    TeacherMaterials.Text = "Material del Maestro";
                    ContentStructure.Text = "Contenido";
                    Chapters.Text = "Capítulos";
                    Glossary.Text = "Glosario";
                    Credits.Text = "Créditos";
                    Index.Text = "Indice";
                    ChapterHeader.Text = "Capítulos";
                    CreditsHeader.Text = "Créditos";
                    Apendice.Text = "Apéndice"; 
                    if (Activity1.ActiveProfile.UserType == "Maestro")
                    {
                        TeacherMaterials.Text = "Material del Maestro";
                        LetterHeader.Text = "Material del Maestro";
                    }
                    else
                    {
                        TeacherMaterials.Text = "Carta al Estudiante";
                        LetterHeader.Text = "Carta al Estudiante";
                    }

                }
      
            }

            
        }

        void OnListItemClick_Glossary(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The position in the alphabet list picks the matching group built by LoadGlossary.
            // Position 0 shows the words under the first key of firstLetters.
            var position = e.Position;
            var GlossaryListView = FindViewById<ListView>(Resource.Id.GlosaryListView);
            GlossaryListView.Adapter = new GlossaryListItemAdapter(this, lstGlosaryListsByAlphabeticalOrder[position]);
        }

        void OnListItemClick_Yourbook(object sender, AdapterView.ItemClickEventArgs e)
        {
            ImageView YourbookImageView = FindViewById<ImageView>(Resource.Id.imgYourbook);
            myParser parser = new myParser();
            // Choosing a thumbnail also moves galleryIndex, so the arrows continue from that
            // image.
            galleryIndex = e.Position;
            BitmapFactory.Options options = new BitmapFactory.Options();
            options.InSampleSize = 1;

            if (bmp != null)
            {
                bmp.Recycle();
            }
            bmp = null;
            bmp = BitmapFactory.DecodeFile(parser.ParseForSearch(lstPageImagesContent.ElementAt(e.Position).ImgUri, string.Empty), options);
            YourbookImageView.SetImageBitmap(bmp); 
        }

        void OnListItemClick_TeacherGuide(object sender, AdapterView.ItemClickEventArgs e)
        {

            string path;
            // The clicked name is loaded as "1/Intro/GM/<name>.xml". Its page settings then fill
            // the directory list, and the name becomes the title.
            path = lstTeacherGuideElements[e.Position];
            loadTeachersGuidelines(path);

            ListView lstView = FindViewById<ListView>(Resource.Id.lstDirectoryFiles);
            lstView.Adapter = new BookSettingsAdapter(this, lstGMPageSettings);
            lstView.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(OnListItemClick_BookSetting);

            var pageTitleText = FindViewById<TextView>(Resource.Id.txtCourseTitle);
            pageTitleText.Text = path;
        }

        void OnListItemClick_BookSetting(object sender, AdapterView.ItemClickEventArgs e)
        {
            myParser parser = new myParser();
            int position = e.Position;
            // The position indexes both lstGMPageSettings and lstTeachersGuidelinesContentText, so
            // the guide file needs one PageContentTextList per PageSettings, in the same order.
            // The header is TitleLetter joined directly to PageTitle, so "A" and "Intro" give
            // "AIntro".
            string fullPageTitle = lstGMPageSettings.ElementAt(e.Position).TitleLetter + lstGMPageSettings.ElementAt(e.Position).PageTitle;
            IEnumerable<ContentText> lstText = lstTeachersGuidelinesContentText.ElementAt(e.Position);
            // Only the first content text of the chosen page is displayed.
            ContentText textToDisplay = lstText.ElementAt(0);
            TextView txtTGHeader = FindViewById<TextView>(Resource.Id.txtsingleTitleTG);
            txtTGHeader.Text = fullPageTitle;
            HideLayoutElements();
            var singleTeacherGude = FindViewById<RelativeLayout>(Resource.Id.singleTeacherGuide);
            singleTeacherGude.Visibility = ViewStates.Visible;
            TextView StudentLetterparagraphContent = FindViewById<TextView>(Resource.Id.txtpageContentTG);
            string datatoHTML = parser.ParseForSearch(textToDisplay.ParagraphText, "Ciencia");
            // Passing this activity as the image getter routes img tags through GetDrawable.
            StudentLetterparagraphContent.TextFormatted = Android.Text.Html.FromHtml(datatoHTML, this, null);
            StudentLetterparagraphContent.SetTextIsSelectable(true);
            Typeface Contentfont = Typeface.CreateFromAsset(Assets, "frutiger-lt-45-light-1361546693.ttf");
            StudentLetterparagraphContent.SetTypeface(Contentfont, TypefaceStyle.Normal);

        }

        void OnListItemClick_Chapter(object sender, AdapterView.ItemClickEventArgs e)
        {
            BookChapterForIntro lstofChapters = lstChapterInfoIntro[e.Position];
            // Kept so the later topic click can find its chapter in lstChapterInfoIntro.
            SelectedChapter = e.Position;
            TopicListView = FindViewById<ListView>(Resource.Id.TopicListView);
            TopicListView.Adapter = new TopicListAdapter(this, lstofChapters.lstOfTopics);
            TopicListView.Visibility = ViewStates.Visible;
            // The topic handler is detached first, so the ListView keeps a single one.
            TopicListView.ItemClick -= new EventHandler<AdapterView.ItemClickEventArgs>(OnListItemClick_Topic);
            TopicListView.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(OnListItemClick_Topic);
        }
        
        void gotoPage(Bundle bundle) {
           
        }

        void OnListItemClick_Topic(object sender, AdapterView.ItemClickEventArgs e)
        {
            myParser parser = new myParser();
            TopicInformation PageInformation = lstChapterInfoIntro[SelectedChapter].lstOfTopics[e.Position];
            Bundle bundle = new Bundle();
            // Bundle keys for the reader: "SelectedPage" is the topic's position within the
            // chapter, and "ChapterNumber" is the chapter number as a 1-based string.
            bundle.PutString("BookLocation", parser.ParseForSearch(Activity1.ActiveProfile.lstMyBookMetadata[int.Parse(BookPosition)].BookLocation, string.Empty));
            bundle.PutString("SelectedPage", e.Position.ToString());
            bundle.PutString("ChapterNumber", lstChapterInfoIntro[SelectedChapter].ChapterNumber);
            bundle.PutString("BookPosition", BookPosition);
            var course = Activity1.ActiveProfile.lstMyBookMetadata[int.Parse(BookPosition)].Course;
            var series = Activity1.ActiveProfile.lstMyBookMetadata[int.Parse(BookPosition)].Series;
            bundle.PutString("BookSeries", series);
            bundle.PutString("BookCourse", course);

            // The checks run in order: type "Cuaderno" wins over series, and series "Para Crecer"
            // wins over course.
            if (Activity1.ActiveProfile.lstMyBookMetadata[int.Parse(BookPosition)].Type == "Cuaderno")
            {
                var intent = new Intent(this, typeof(CuadernosActivity));
                intent.AddFlags(ActivityFlags.ReorderToFront);
                intent.AddFlags(ActivityFlags.ResetTaskIfNeeded);
                intent.AddFlags(ActivityFlags.ClearTask);
                intent.PutExtras(bundle);
                StartActivity(intent);
            }
            else
            {
                if (series == "Para Crecer")
                {
                    var intent = new Intent(this, typeof(ReadParaCrecer));
                    intent.PutExtras(bundle);
                    intent.AddFlags(ActivityFlags.ReorderToFront);
                    intent.AddFlags(ActivityFlags.ResetTaskIfNeeded);
                    intent.AddFlags(ActivityFlags.ClearTask);
                    StartActivity(intent);
                }
                else{
                // The course is lower-cased and stripped of diacritics before matching, so
                // "Matemáticas" becomes "matematicas" and opens ReadMathActivity. A course that
                // matches no case starts no activity.
                switch (parser.RemoveDiacritics(course.ToLower()))
                {
                    case ("science"):
                    case ("ciencia"):
                    case ("ciencias"):
                        {
                            var intent = new Intent(this, typeof(ReadScienceBook));
                            intent.PutExtras(bundle);
                            intent.AddFlags(ActivityFlags.ReorderToFront);
                            intent.AddFlags(ActivityFlags.ResetTaskIfNeeded);
                            intent.AddFlags(ActivityFlags.ClearTask);
                            StartActivity(intent);
                        } break;
                    case ("math"):
                    case ("matematicas"): // "Matem�ticas"
                        {
                            var intent = new Intent(this, typeof(ReadMathActivity));
                            intent.PutExtras(bundle);
                            intent.AddFlags(ActivityFlags.ReorderToFront);
                            intent.AddFlags(ActivityFlags.ResetTaskIfNeeded);
                            intent.AddFlags(ActivityFlags.ClearTask);
                            StartActivity(intent);
                        } break;
                    case ("para crecer"):
                        {
                            var intent = new Intent(this, typeof(ReadParaCrecer));
                            intent.AddFlags(ActivityFlags.ReorderToFront);
                            intent.AddFlags(ActivityFlags.ResetTaskIfNeeded);
                            intent.AddFlags(ActivityFlags.ClearTask);
                            intent.PutExtras(bundle);
                            StartActivity(intent);
                        } break;
                    case ("estudios sociales"):
                    case ("historia"):
                    case ("estudiossociales"):
                        {
                            var intent = new Intent(this, typeof(SocialesBook));
                            intent.AddFlags(ActivityFlags.ReorderToFront);
                            intent.AddFlags(ActivityFlags.ResetTaskIfNeeded);
                            intent.AddFlags(ActivityFlags.ClearTask);
                            intent.PutExtras(bundle);
                            StartActivity(intent);
                        } break;
                    case ("espanol"):
                        {
                            var intent = new Intent(this, typeof(EspInter));
                            intent.AddFlags(ActivityFlags.ReorderToFront);
                            intent.AddFlags(ActivityFlags.ResetTaskIfNeeded);
                            intent.AddFlags(ActivityFlags.ClearTask);
                            intent.PutExtras(bundle);
                            StartActivity(intent);
                        } break;
                    case ("ingles"):
                    case ("english"):
                        {
                            var intent = new Intent(this, typeof(Ingles));
                            intent.AddFlags(ActivityFlags.ReorderToFront);
                            intent.AddFlags(ActivityFlags.ResetTaskIfNeeded);
                            intent.AddFlags(ActivityFlags.ClearTask);
                            intent.PutExtras(bundle);
                            StartActivity(intent);
                        } break;
                }
                }
            }
        }

        private void LoadGlossary()
        {
            myParser parser = new myParser();
            XDocument xdoc = new XDocument();
            string debugWord = string.Empty;
            string digitalNumber = string.Empty;
            DisplayMetrics Metrics = this.Resources.DisplayMetrics;
            BookMetadata CurrentBook = Activity1.ActiveProfile.lstMyBookMetadata[int.Parse(BookPosition)];
            // Reads chapter files 1 to NumberOfChapters from the metadata, padded to two digits up
            // to 9. Chapter 3 reads "03.xml" and chapter 12 reads "12.xml".
            for (int glosaryPageIndex = 1; glosaryPageIndex <= CurrentBook.NumberOfChapters; glosaryPageIndex++)
            {
                if (glosaryPageIndex <= 9)
                {
                    digitalNumber = "0" + glosaryPageIndex.ToString();
                }
                else
                {
                    digitalNumber = glosaryPageIndex.ToString();
                }
                debugWord += digitalNumber;

                string CurrentChapterPath = parser.ParseForSearch(CurrentBook.BookLocation, string.Empty);
                // A missing or malformed chapter file is not caught here, so its exception leaves
                // the click handler.
                xdoc = XDocument.Load(@CurrentChapterPath + digitalNumber + ".xml");
               
                // Math courses, in any of these three spellings, keep every non-blank word and
                // also get an image path. Other courses keep only entries that have a definition,
                // with the word trimmed.
                if (CurrentBook.Course == "Math" || CurrentBook.Course == "Matematicas" || CurrentBook.Course == "Matemáticas")
                {
                    foreach (XElement cBox in xdoc.Descendants("PageGlosaryList").Descendants("Glosary"))
                    {
                        string GlosaryWordValue = cBox.Element("GlosaryWord").Value;
                        if (GlosaryWordValue != string.Empty && GlosaryWordValue != " " && GlosaryWordValue != string.Empty)
                        {
                            // NodeId is the entry's position among its sibling nodes, as a string.
                            // With no other nodes before it, the third Glosary element gets "2".
                            string NodeId = (cBox.NodesBeforeSelf()).Count().ToString();
                            string ParaphraseWord = cBox.Element("GlosaryWord").Value.ToLower();
                            // At most two leading spaces are removed. "  area" becomes "area",
                            // while three leading spaces leave one.
                            if (ParaphraseWord[0] == ' ')
                            {
                                ParaphraseWord = ParaphraseWord.Substring(1, ParaphraseWord.Length - 1);
                                if (ParaphraseWord[0] == ' ')
                                {
                                    ParaphraseWord = ParaphraseWord.Substring(1, ParaphraseWord.Length - 1);
                                }
                            }
                            string GlosaryPage = cBox.Element("TextbookPageNumber").Value;
                            string TextbookPageNumber = cBox.Element("DigitalPageNumber").Value;
                            string Definition = cBox.Element("Definition").Value;
                            string Course = CurrentBook.Course;
                            // The image path is the book's Assets folder plus "1/Intro/Glossary/",
                            // then the word without diacritics, then ".png". The word "área" gives
                            // ".../Glossary/area.png".
                            string ImagePath = parser.ParseForSearch(CurrentBook.BookLocation.Replace("/XML/", "/Assets/"), string.Empty) + "1/Intro/Glossary/" + parser.RemoveDiacritics(ParaphraseWord) + ".png";
                            // If the constructor throws, only that entry is skipped and the loop
                            // continues with the next word.
                            try
                            {
                                lstGlo.Add(new Glosary(NodeId, ParaphraseWord, Definition, GlosaryPage, TextbookPageNumber, Course, ImagePath, Metrics.Density));
                            }
                            catch
                            {
                                debugWord += " , " + ParaphraseWord;
                            }
                        }
                    }
                }
                else
                {
                    foreach (XElement cBox in xdoc.Descendants("PageGlosaryList").Descendants("Glosary"))
                    {
                        string definition = cBox.Element("Definition").Value;
                        if (definition != string.Empty)
                        {
                            string nodeid = (cBox.NodesBeforeSelf()).Count().ToString();
                            string word = cBox.Element("GlosaryWord").Value.ToLower().Trim();
                            string glosaryPage = cBox.Element("TextbookPageNumber").Value;
                            string digitalnumber = cBox.Element("DigitalPageNumber").Value;
                            string course = CurrentBook.Course;
                            lstGlo.Add(new Glosary(nodeid, word, definition, glosaryPage, digitalnumber, course, Metrics.Density));
                        }
                    }
                }
            }
            // Sorted by word before Distinct runs over the set.
            lstGlo = new HashSet<Glosary>(from x in lstGlo orderby x.GlosaryWord select x);
            //remove duplicates
            lstGlo = new HashSet<Glosary>(lstGlo.Distinct(new VocabComparer()));

            // The key for each word is '#' if its first character is a digit, otherwise its
            // upper-case accent-free first letter. "árbol" gives 'A' and "3d" gives '#'.
            firstLetters = new HashSet<char>(from s in lstGlo select char.IsNumber(s.GlosaryWord[0]) ? '#' : char.ToUpper(myParser.RemoveAccents(s.GlosaryWord)[0]));
            ListView ListAlphabeticalIndex = FindViewById<ListView>(Resource.Id.txtAlphabeticalIndex);
            ListAlphabeticalIndex.Adapter = new AlphabetAdapter(this, firstLetters);
            ListAlphabeticalIndex.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(OnListItemClick_Glossary);
            //transfer all glosary list into a group of lists by alphabetical order
            
            for (int i = 0; i < firstLetters.Count(); i++)
            {
                List<Glosary> lstByAlphabeticalOrder = new List<Glosary>();
                foreach (Glosary glo in lstGlo)
                {
                    // A word joins a group when its accent-free first character equals the key in
                    // lower case. Words are lower-cased on load, so "árbol" gives 'a', which
                    // equals ToLower('A'). Digit-initial words go to '#'.
                    if (myParser.RemoveAccents(glo.GlosaryWord)[0] == char.ToLower(firstLetters.ElementAt(i)))
                    {
                        lstByAlphabeticalOrder.Add(glo);
                    }
                    else if (char.IsNumber(glo.GlosaryWord[0]) && firstLetters.ElementAt(i) == '#')
                    {
                        lstByAlphabeticalOrder.Add(glo);
                    }
                }
                lstGlosaryListsByAlphabeticalOrder.Add(lstByAlphabeticalOrder);
            }
        }

        class VocabComparer : IEqualityComparer<Glosary>
        {
            public VocabComparer()
            {
            }

            public bool Equals(Glosary n1, Glosary n2)
            {
                return n1.GlosaryWord == n1.GlosaryWord;
            }

            /// <summary>
            /// Hashes by GlosaryWord, so Distinct only compares entries whose words share a hash
            /// code.
            /// </summary>
            public int GetHashCode(Glosary n)
            {
                return n.GlosaryWord.GetHashCode();
            }
        }

        private void LoadCredits()
        {
            // Reads "1/Intro/Credits.xml" from the book's Assets folder and joins every paragraph
            // into one HTML string. A failed load leaves an empty document, so the view gets empty
            // text and lstPageSettings is never read.
            IEnumerable<ContentText> lstText = new List<ContentText>();
            XDocument xdoc = new XDocument();
            Typeface Contentfont = Typeface.CreateFromAsset(Assets, "frutiger-lt-45-light-1361546693.ttf");
            myParser parser = new myParser();
            string CurrentChapterLocation = parser.ParseForSearch(Activity1.ActiveProfile.lstMyBookMetadata[int.Parse(BookPosition)].BookLocation, string.Empty);
            // Replace swaps every "XML" in the path, not only the folder name.
            CurrentChapterLocation = CurrentChapterLocation.Replace("XML", "Assets");
            try
            {
                xdoc = XDocument.Load(@CurrentChapterLocation + "1/Intro/Credits.xml");
            }
            catch { 
            
            }

            foreach (XElement el in xdoc.Descendants("PageContentTextList"))
            {
                // Each pass replaces lstText, so only the last PageContentTextList's paragraphs
                // are kept.
                lstText = from cBox in el.Descendants("ContentText")
                          select new ContentText(cBox.Element("Id").Value, cBox.Element("Title").Value, cBox.Element("IsSubtitle").Value, cBox.Element("ParagraphText").Value);
            }
            // lstText is a deferred query, so Count and each ElementAt re-run it over the
            // document.
            int lstTextCount = lstText.Count();
            TextView StudentLetterparagraphContent = FindViewById<TextView>(Resource.Id.txtcreditscontent);
            string datatoHTML = string.Empty;
            for (int index = 0; index < lstTextCount; index++)
            {
                // The argument to ParseForSearch is the Materia of the first page setting of the
                // last chapter loaded by LoadChaptersToIndex.
                datatoHTML += parser.ParseForSearch(lstText.ElementAt(index).ParagraphText, lstPageSettings.ElementAt(0).Materia);
            }
            StudentLetterparagraphContent.TextFormatted = Android.Text.Html.FromHtml(datatoHTML, this, null);
            StudentLetterparagraphContent.SetTextIsSelectable(true);
            StudentLetterparagraphContent.SetTypeface(Contentfont, TypefaceStyle.Normal);

            TextView CreditsTextView = FindViewById<TextView>(Resource.Id.txtCredits);
            CreditsTextView.SetTypeface(Contentfont, TypefaceStyle.Bold);
        }

        public void loadTeachersGuidelines(string file)
        {
            myParser parser = new myParser();
            string CurrentChapterLocation = parser.ParseForSearch(Activity1.ActiveProfile.lstMyBookMetadata[int.Parse(BookPosition)].BookLocation, string.Empty);
            CurrentChapterLocation = CurrentChapterLocation.Replace("XML", "Assets");
            try
            {
                xdoc = XDocument.Load(@CurrentChapterLocation + "1" + "/Intro/GM/" + file + ".xml");
            }
            catch
            { 

            }
            // Cleared so that positions start again at 0 for the new document.
            lstTeachersGuidelinesContentText.Clear();
            foreach (XElement el in xdoc.Descendants("PageContentTextList"))
            {
                IEnumerable<ContentText> lst = from cBox in el.Descendants("ContentText")
                                               select new ContentText(cBox.Element("Id").Value, cBox.Element("Title").Value, cBox.Element("IsSubtitle").Value, cBox.Element("ParagraphText").Value);
                lstTeachersGuidelinesContentText.Add(lst);
            }
            ;
            // The query is bound to the current document but runs again each time the adapter or a
            // click handler reads it. Every PageSettings element needs all sixteen child elements,
            // or .Value throws NullReferenceException during enumeration.
            lstGMPageSettings = from Pages in xdoc.Descendants("PageSettings")
                                select new BookSettings(Pages.Element("BookName").Value, Pages.Element("PageTitle").Value, Pages.Element("TitleLetter").Value, Pages.Element("Epigraph").Value,
                                    Pages.Element("FundamentoPedagogico").Value, Pages.Element("DigitalPageNumber").Value, Pages.Element("TextbookPageStart").Value, Pages.Element("TextbookPageEnd").Value, Pages.Element("Chapter").Value,
                                    Pages.Element("Grado").Value, Pages.Element("Materia").Value, Pages.Element("ContentType").Value, Pages.Element("PageStyle").Value,
                                    Pages.Element("NumberImages").Value, Pages.Element("NumberTitles").Value, Pages.Element("NumberGlosaryWords").Value);
        }

        private void LoadChaptersToIndex()
        {
            // For each chapter, the page settings are loaded by 1-based number, and topic i is
            // paired with page setting i for its start pages. The chapter's own start pages come
            // from page setting 0, so the file needs at least one page setting and at least as
            // many as the chapter has topics.
            lstChapterInfo = myBookChapters;
            for (int chapter = 0; chapter < lstChapterInfo.Count; chapter++)
            {
                LoadPageSettings((chapter + 1).ToString());
                List<TopicInformation> lst = new List<TopicInformation>();
                for (int page = 0; page < (lstChapterInfo[chapter].lstOfTopics.Count()); page++)
                {
                    lst.Add(new TopicInformation(
                        lstChapterInfo[chapter].lstOfTopics[page],
                        lstPageSettings[page].TextbookPageStart,
                        lstPageSettings[page].DigitalPageNumber)); 
                }
                
                lstChapterInfoIntro.Add(new BookChapterForIntro(
                    lstChapterInfo[chapter].ChapterName,
                    Activity1.ActiveProfile.lstMyBookMetadata[int.Parse(BookPosition)].BookLocation.Replace("XML", "Assets") + "1/Intro/ChapterOpening/" + (chapter + 1) + ".png",
                    lstPageSettings[0].TextbookPageStart,
                    lstPageSettings[0].DigitalPageNumber,
                    lst,
                    chapter + 1,
                    Activity1.ActiveProfile.lstMyBookMetadata[int.Parse(BookPosition)].Course));
            }
        }
        private void LoadStudentLetter()
        {
            // Shows the first content text of "1/Intro/StudentLetter.xml" as HTML. A failed load
            // returns early and leaves the view unchanged. A file without any ContentText makes
            // ElementAt(0) throw.
            myParser parser = new myParser();
            IEnumerable<ContentText> lstText = new List<ContentText>();
            XDocument xdoc = new XDocument();
            TextView StudentLetterparagraphContent = FindViewById<TextView>(Resource.Id.txtpageContent);
            Typeface Contentfont = Typeface.CreateFromAsset(Assets, "frutiger-lt-45-light-1361546693.ttf");
            string CurrentChapterLocation = parser.ParseForSearch(Activity1.ActiveProfile.lstMyBookMetadata[int.Parse(BookPosition)].BookLocation, string.Empty);
            CurrentChapterLocation = CurrentChapterLocation.Replace("XML", "Assets");
            try
            {
                xdoc = XDocument.Load(@CurrentChapterLocation + "1/Intro/StudentLetter.xml");
            }
            catch { 
                return; 
            }

            foreach (XElement el in xdoc.Descendants("PageContentTextList"))
            {
                lstText = from cBox in el.Descendants("ContentText")
                          select new ContentText(cBox.Element("Id").Value, cBox.Element("Title").Value, cBox.Element("IsSubtitle").Value, cBox.Element("ParagraphText").Value);
            }
            ContentText paraText = lstText.ElementAt(0);
            // Uses the Materia of the first page setting of the last loaded chapter, so
            // lstPageSettings must not be empty.
            string datatoHTML = parser.ParseForSearch(paraText.ParagraphText, lstPageSettings.ElementAt(0).Materia);
            // No image getter is passed here, so GetDrawable is not called for this text.
            StudentLetterparagraphContent.TextFormatted = Android.Text.Html.FromHtml(datatoHTML);
            StudentLetterparagraphContent.SetTypeface(Contentfont, TypefaceStyle.Normal);
            StudentLetterparagraphContent.SetTextIsSelectable(true);
       }

        private void LoadYourBookImages()
        {
            // Loads the gallery entries from "1/Intro/YourBook.xml", binds them to the thumbnail
            // list and shows the first image. If the list is empty or the first decode throws, the
            // catch hides the whole gallery panel.
            myParser parser = new myParser();
            XDocument xdoc = new XDocument();
            string CurrentChapterLocation = parser.ParseForSearch(Activity1.ActiveProfile.lstMyBookMetadata[int.Parse(BookPosition)].BookLocation, string.Empty);
            CurrentChapterLocation = CurrentChapterLocation.Replace("XML", "Assets");
            try
            {
                xdoc = XDocument.Load(@CurrentChapterLocation + "1/Intro/YourBook.xml");
            }
            catch { 
                 
            }
            foreach (XElement el in xdoc.Descendants("PageImageContentList"))
            {
                // Each pass replaces the sequence, so only the last PageImageContentList is kept.
                lstPageImagesContent = from img in el.Descendants("ImageContent")
                                       select new ImageContent(img.Element("Id").Value, img.Element("ImgUri").Value,img.Element("Calce").Value, img.Element("ImgThumbUri").Value,img.Element("Type").Value);
            }
            
            ListView ListOfImages = FindViewById<ListView>(Resource.Id.lstview_yourbook);
            ListOfImages.Adapter = new GalleryListView(this, lstPageImagesContent);
            ImageView YourbookImageView = FindViewById<ImageView>(Resource.Id.imgYourbook);
            try
            {
                bmp = BitmapFactory.DecodeFile(@parser.ParseForSearch(lstPageImagesContent.ElementAt(0).ImgUri, string.Empty));
                YourbookImageView.SetImageBitmap(bmp);
                ListOfImages.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(OnListItemClick_Yourbook);
            }
            catch
            {
                var yourbookview = FindViewById<RelativeLayout>(Resource.Id.ContentStructureLayout);
                yourbookview.Visibility = Android.Views.ViewStates.Gone; 
            }
        }
/// <summary>
/// Returns a list of files from a directory.
/// </summary>
/// <param name="directory"></param>
/// <returns></returns>
        public List<string> RefreshFileList(string directory)
        {

            IList<FileSystemInfo> lstInfo = new List<FileSystemInfo>();
            List<string> directories = new List<string>();
           
            // Collects the name without extension of each existing file and subfolder. Any
            // exception, such as a missing directory, ends the scan and returns what was collected
            // so far, which may be an empty list.
            DirectoryInfo Directoryinfo = new DirectoryInfo(directory);
            try 
            {
                foreach (FileSystemInfo info in Directoryinfo.GetFileSystemInfos().Where(item => item.Exists))
                {
                    lstInfo.Add(info);
                    directories.Add(System.IO.Path.GetFileNameWithoutExtension(info.Name));
                }
            }
            catch { }

            return directories;
        }
        
        private void HideLayoutElements()
        {
            // Hides seven panels so the caller can show just one. ContentStructureLayout is not
            // among them and keeps whatever state it has.
            var closeButton12 = FindViewById<RelativeLayout>(Resource.Id.GlosaryLayout);
            closeButton12.Visibility = ViewStates.Gone;

            var closeButton1 = FindViewById<RelativeLayout>(Resource.Id.ChaptersLayout);
            closeButton1.Visibility = ViewStates.Gone;

            var closeButton2 = FindViewById<RelativeLayout>(Resource.Id.StudentLetterLayout);
            closeButton2.Visibility = ViewStates.Gone;

            var closeButton3 = FindViewById<RelativeLayout>(Resource.Id.TeacherGuideLayout);
            closeButton3.Visibility = ViewStates.Gone;

            var closeButton4 = FindViewById<RelativeLayout>(Resource.Id.singleTeacherGuide);
            closeButton4.Visibility = ViewStates.Gone;

            var closeButton5 = FindViewById<RelativeLayout>(Resource.Id.CreditsLayout);
            closeButton5.Visibility = ViewStates.Gone;

            var closeButton6 = FindViewById<RelativeLayout>(Resource.Id.apendiceLayout);
            closeButton6.Visibility = ViewStates.Gone;

        }

        private void LoadPageSettings(string chapter)
        {
            // Replaces lstPageSettings with one chapter file's PageSettings. The number is padded
            // to two digits first, so "3" tries "03.xml". If that load throws, "3.xml" is tried,
            // and a second failure propagates. For "12", both attempts use "12.xml".
            int chapterNumber = int.Parse(chapter);
            if (chapterNumber <= 9)
            {
                chapter = "0" + chapter;
            }
            string rawNumber = chapterNumber.ToString();
            myParser parser = new myParser();
            lstPageSettings.Clear();
            XDocument xdoc = new XDocument();
            string CurrentChapterLocation = parser.ParseForSearch(Activity1.ActiveProfile.lstMyBookMetadata[int.Parse(BookPosition)].BookLocation, string.Empty);

            // For the "Para Crecer" series, a "/Para Crecer/" segment is inserted before "/Esp/"
            // if it is missing. ".../Esp/..." becomes ".../Para Crecer/Esp/...".
            if (Activity1.ActiveProfile.lstMyBookMetadata[int.Parse(BookPosition)].Series == "Para Crecer")
            {
                if (!CurrentChapterLocation.Contains("/Para Crecer/"))
                {
                    CurrentChapterLocation = CurrentChapterLocation.Replace("/Esp/", "/Para Crecer/Esp/");
                }
            }

            try {
                xdoc = XDocument.Load(@CurrentChapterLocation + chapter + ".xml");
            }
            catch { 
                xdoc = XDocument.Load(@CurrentChapterLocation + rawNumber + ".xml");
                //get a raw number and try again
            }

            IEnumerable<BookSettings> lstSettings = from Pages in xdoc.Descendants("PageSettings")
                                                    select new BookSettings(Pages.Element("BookName").Value, Pages.Element("PageTitle").Value, Pages.Element("TitleLetter").Value, Pages.Element("Epigraph").Value,
                                                        Pages.Element("FundamentoPedagogico").Value, Pages.Element("DigitalPageNumber").Value, Pages.Element("TextbookPageStart").Value, Pages.Element("TextbookPageEnd").Value,
                                                        Pages.Element("Chapter").Value,
                                                        Pages.Element("Grado").Value, Pages.Element("Materia").Value, Pages.Element("ContentType").Value, Pages.Element("PageStyle").Value,
                                                        Pages.Element("NumberImages").Value, Pages.Element("NumberTitles").Value, Pages.Element("NumberGlosaryWords").Value);
            // ToList runs the query once, so the index lookups that follow do not re-read the
            // document.
            lstPageSettings = lstSettings.ToList();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Any menu item closes this screen and starts MyCustomListViewActivity.
            Finish();
            var intent = new Intent(this, typeof(MyCustomListViewActivity));
            StartActivity(intent);
            return base.OnOptionsItemSelected(item);
            
        }

        /// <summary>
        /// The chapter row model for ChapterListAdapter, holding the topics that TopicListAdapter
        /// shows. ChapterNumber stores the 1-based number as a string.
        /// </summary>
        public class BookChapterForIntro
        {
            public BookChapterForIntro(string chapterName, 
                                        string chapterImg, 
                                        string printedStartPage, 
                                        string digitalStartPage,
                                        List<TopicInformation> lstTopics,
                                        int chapterNum,
                                        string course) 
            {
                this.lstOfTopics = new List<TopicInformation>();
                this.ChapterName = chapterName;
                this.ChapterImg = chapterImg;
                this.PrintedBookStartPage = printedStartPage;
                this.DigitalBookStartPage = digitalStartPage;
                // The caller's list is stored by reference, not copied.
                this.lstOfTopics = lstTopics;
                this.ChapterNumber = Convert.ToString(chapterNum);
                this.Course = course;
            }

            public BookChapterForIntro() { }
            
            public string ChapterName{get;set;}
            public string ChapterNumber {get;set;}
            public string ChapterImg {get;set;}
            public string PrintedBookStartPage {get;set;}
            public string DigitalBookStartPage {get;set;}
            public List<TopicInformation> lstOfTopics {get;set;}
            public string Course { get; set; }
        }
        /// <summary>
        /// A topic row: the topic name plus the printed and digital start pages taken from the page
        /// setting at the topic's index.
        /// </summary>
        public class TopicInformation
        {
            public TopicInformation(
                                        string topicName, 
                                        string printedStartPage, 
                                        string topicDigitalPage)
            {
                this.TopicName = topicName;
                this.TopicPrintedBookStartPage = printedStartPage;
                this.TopicDigitalBookStartPage = topicDigitalPage;
            }

            public string TopicName{get;set;}
            public string TopicPrintedBookStartPage {get;set;}
            public string TopicDigitalBookStartPage {get;set;}
        }
    }
}
