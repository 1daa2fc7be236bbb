/*
 * Shows one chapter of a science book as styled Android pages: the chapter's XML file is loaded,
 * and the page at currentPageNumber is drawn into one of eight layouts chosen by its PageStyle
 * text. The Load…FromXML methods split the document into per-page groups held in parallel
 * collections, so those collections must all be indexed by the same zero-based page number.
 * UpdateCurrentPage takes each page's slice from them and calls the matching Insert method. Paging
 * past either end of a chapter loads the neighbouring chapter file and rebuilds all groups.
 * Bookmarks and notes are saved to the active profile through Datamanager, while font size
 * changes, email and bookmark jumps restart the activity with its own Intent and pass page and
 * chapter through static MainLoadedActivity fields.
 */
using System;
using Android.Content;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Collections.ObjectModel;
using Android.Graphics.Drawables;
using System.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Text;
using FlyOutMenu;

namespace IxveTor.Activities
{
    /// <summary>
    /// Registered as an Android activity locked to landscape, with the sensor choosing which way
    /// up. It also implements Html.IImageGetter, so Html.FromHtml calls that pass this can resolve
    /// img tags through GetDrawable.
    /// </summary>
    [Activity(Label = "Science Book", ScreenOrientation = ScreenOrientation.SensorLandscape, Theme = "@style/myTheme")]
    public class ReadScienceBook : Activity, Html.IImageGetter
    {
        /// <summary>
        /// Parsed chapter file, replaced by LoadXML on every chapter change. Queries built from an
        /// earlier document keep reading that old document until their loader runs again.
        /// </summary>
        private XDocument xdoc = new XDocument();

        //OBTENGO TODA LA INFORMACION DEL XML
        private ObservableCollection<LorraRio.Books.BookModels.BookSettings> lstFilePageSettings = new ObservableCollection<LorraRio.Books.BookModels.BookSettings>();
        /// <summary>
        /// Per-page groups: each entry holds one page's ContentText items, in the document order of
        /// the PageContentTextList elements, so ElementAt(currentPageNumber) gives that page. The
        /// other per-page collections below use the same indexing and have to stay aligned with the
        /// PageSettings order.
        /// </summary>
        private ObservableCollection<IEnumerable<LorraRio.Books.BookModels.ContentText>> lstFileContentText = new ObservableCollection<IEnumerable<LorraRio.Books.BookModels.ContentText>>();
        private ObservableCollection<IEnumerable<LorraRio.Books.BookModels.RegContentBox>> lstFileRegContentBoxes = new ObservableCollection<IEnumerable<LorraRio.Books.BookModels.RegContentBox>>();
        private ObservableCollection<IEnumerable<LorraRio.Books.BookModels.SpContentBox>> lstFileSpContentBoxes = new ObservableCollection<IEnumerable<LorraRio.Books.BookModels.SpContentBox>>();
        /// <summary>
        /// Per-page image groups. A page's group is copied into lstcurrentPageImages, which the
        /// Lab, team-work and convergent page styles then extend with images from their special
        /// boxes.
        /// </summary>
        private ObservableCollection<IEnumerable<LorraRio.Books.BookModels.ImageContent>> lstFileImages = new ObservableCollection<IEnumerable<LorraRio.Books.BookModels.ImageContent>>();
        private ObservableCollection<IEnumerable<LorraRio.Books.BookModels.Glosary>> lstFileGlosary = new ObservableCollection<IEnumerable<LorraRio.Books.BookModels.Glosary>>();
        /// <summary>
        /// This book's notes for the current chapter, rebuilt from the profile by ReloadNoteList.
        /// The note dialogs index this filtered list with the tapped position, not the profile
        /// list.
        /// </summary>
        private ObservableCollection<LorraRio.Models.Annotation> lstAnnotations = new ObservableCollection<LorraRio.Models.Annotation>();

        /// <summary>
        /// Position in lstcurrentPageImages of the full-size image shown in the gallery overlay. It
        /// is reset to 0 on every page change, and the arrow buttons keep it between 0 and Count -
        /// 1.
        /// </summary>
        private int galleryIndex=0;

        /// <summary>
        /// Deferred LINQ query over the PageSettings elements. Count() and ElementAt() re-run it,
        /// build fresh BookSettings objects and only then read the child elements, so a missing
        /// child shows up as a NullReferenceException at that point rather than when the file is
        /// loaded.
        /// </summary>
        IEnumerable<LorraRio.Books.BookModels.BookSettings> lstpageSettings;
        IEnumerable<LorraRio.Books.BookModels.ContentText> lstPageContentText;
        /// <summary>
        /// One TeacherContent per TeacherGuide element, also deferred. BtnMaestroEsp_Click indexes
        /// it by page number.
        /// </summary>
        IEnumerable<LorraRio.Books.BookModels.TeacherContent> lstTeacherContent;
        /// <summary>
        /// Settings of the displayed page, a snapshot taken by UpdateCurrentPage. Before the first
        /// page update it is a default-constructed object.
        /// </summary>
        LorraRio.Books.BookModels.BookSettings currentPageSettings = new LorraRio.Books.BookModels.BookSettings();
        /// <summary>
        /// Annotation being created, viewed or edited by the note dialogs. The save handlers set it
        /// back to null.
        /// </summary>
        private LorraRio.Models.Annotation note;
        //PAGE variables
        private Bitmap bmp1;
        /// <summary>
        /// Together with bmp1, these slot bitmaps hold the decoded images shown in the page views.
        /// Each Insert method recycles a slot before decoding into it again, so at most one bitmap
        /// per slot stays in memory across page changes.
        /// </summary>
        private Bitmap bmp2;
        private Bitmap bmp3;
        private Bitmap bmp4;
        /// <summary>
        /// Full-size bitmap shown in the gallery overlay. Every overlay handler recycles the
        /// previous one before decoding the next, so only one full image is held at a time.
        /// </summary>
        private Bitmap tmpBmp;
        /// <summary>
        /// Metadata of the open book, taken from the profile's book list at the BookPosition extra.
        /// Its Title is the key that links bookmarks and notes to this book.
        /// </summary>
        public LorraRio.Models.BookMetadata MyBookMetadata;
        /// <summary>
        /// Number of pages in the loaded chapter, read from lstpageSettings after each chapter
        /// load. Navigation treats page indexes 0 to pageCount - 1 as valid.
        /// </summary>
        int pageCount;
        /// <summary>
        /// Slices of the per-page collections for the displayed page. UpdateCurrentPage assigns
        /// them together and the Insert methods read them.
        /// </summary>
        IEnumerable<LorraRio.Books.BookModels.ContentText> lstCurrentPageContentText;
        IEnumerable<LorraRio.Books.BookModels.RegContentBox> lstCurrentPageRegContentBox;
        IEnumerable<LorraRio.Books.BookModels.SpContentBox> lstcurrentPageSpContentBox;
        IEnumerable<LorraRio.Books.BookModels.ImageContent> lstcurrentPageImages;
        /// <summary>
        /// Folder of the book's chapter files, with the local app-data prefix rewritten to external
        /// storage. A chapter file name is appended to it.
        /// </summary>
        private string myBookLocation = string.Empty;
        /// <summary>
        /// Zero-based index into the page groups. It is shown in toasts, stored in bookmarks and
        /// put in note titles as currentPageNumber + 1.
        /// </summary>
        private int currentPageNumber = 0;
        /// <summary>
        /// Chapter number as used in file names. The navigation methods treat 1 as the first
        /// chapter.
        /// </summary>
        private int currentChapterNumber;
        /// <summary>
        /// Upper limit LoadNextPage checks before moving on to the next chapter file.
        /// </summary>
        private int NumberBookChapters;
        /// <summary>
        /// Layout inflated for the note dialogs. BindNoteListView reads its ListView, so it must be
        /// inflated first.
        /// </summary>
        View NoteView;
        /// <summary>
        /// Guard that lets the note menu handler be attached at most once.
        /// </summary>
        bool noteBinded = false;
        /// <summary>
        /// Whether this book has a bookmark for the displayed chapter and one-based page.
        /// UpdateBookmarksList sets it and BookMarkToogle flips it.
        /// </summary>
        bool IsBookmarked;
        TextView Textview;
        ImageButton btnNext, btnBack;
        ImageView imageBookMarkadd, imageBookmarked;
        /// <summary>
        /// Limits in sp of the font size cycle in SetTextSize: 17, then 19, then 21, then back to
        /// 17.
        /// </summary>
        private const int MAX_FONTSIZE = 21;
        private const int MIN_FONTSIZE = 17;
        /// <summary>
        /// UI texts set in OnCreate: English when the book path contains /Ing/, Spanish otherwise.
        /// </summary>
        string NoteTitle;
        string WidgetMarkAdd;
        string WidgetMarkDelete;
        string NoMark;
        string NomarkMessage;
        string cancel;
        string addNote;
        string save;
        string NoNote;
        string NoNoteMessage;
        string edita;
        string noteEdit;
        string noSpace;
        string NoteAdd;
        string warningDelete;
        string agreed;
        string noteDelete;
        //OBJECTS FOR MAESTRO
        ImageView BtnMaestroEsp,BtnMaestroIng;
        /// <summary>
        /// Teacher-guide panel. It is only shown for books whose path contains /Recursos para el
        /// docente/.
        /// </summary>
        RelativeLayout GuiasMaestro;
        Button CerrarGuia;
        /// <summary>
        /// Section buttons of the teacher-guide panel. Only the first five are filled and get
        /// toggles; btnMaestrogone hides the other four along with the rest.
        /// </summary>
        Button StandardBtn, ConceptBtn, InitialBtn, DevelopBtn, FinalBtn, objectivesBtn, ThinkBtn, TeacherInfoBtn, ErrorsBtn;
        TextView StandardTxt, ConceptTxt, InitialTxt, DevelopTxt, FinalTxt, objectivesTxt, ThinkTxt, TeacherInfoTxt, ErrorsTxt;
        /// <summary>
        /// Dividers shown next to each filled teacher-guide section, in the same order as the first
        /// five buttons.
        /// </summary>
        View Linea1, Linea2, Linea3, Linea4, Linea5;
        /// <summary>
        /// Set once maestroBtncontrol has attached the section toggles, so they are attached only
        /// once per activity.
        /// </summary>
        bool unavez;
        /// <summary>
        /// Current note list dialog. mainnotepopup disposes it before creating a new one, and the
        /// note handlers dismiss or reshow it.
        /// </summary>
        AlertDialog alert;

        /// <summary>
        /// These flags stop the page-image tap handlers from being attached again each time the
        /// same views are refilled for a new page. The handlers read lstcurrentPageImages when
        /// tapped, so one handler serves every later page.
        /// </summary>
        bool ImageView1Binded, ImageView2Binded, ImageView3Binded, imagePonder;
        bool ImageLab1, ImageLab2, ImageLab3;

        bool imageSci;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.ScienceBook);

            // The extras are strings: SelectedPage is a zero-based page index and ChapterNumber
            // the chapter. If either is missing, the fallback text makes int.Parse below throw
            // FormatException, so callers must supply both.
            String SelectedPage = Intent.GetStringExtra("SelectedPage") ?? "Data not available";
            String chapter = Intent.GetStringExtra("ChapterNumber") ?? "Data Not Avalible";

            // After a restart caused by email, a font size change or a bookmark jump, the page and
            // chapter come from the static MainLoadedActivity fields instead of the extras. Both
            // flags are cleared, so a later ordinary launch reads the extras again.
            if (MainLoadedActivity.email || MainLoadedActivity.fontSizeChanged)
            {
                currentPageNumber = MainLoadedActivity.Page;
                currentChapterNumber = MainLoadedActivity.Chapter;
                MainLoadedActivity.email = false;
                MainLoadedActivity.fontSizeChanged = false;
            }
            else
            {
                currentPageNumber = int.Parse(SelectedPage);
                currentChapterNumber = int.Parse(chapter);
            }
            // The menu handlers read page state only when tapped, so they can be wired before any
            // page is loaded.
            AddMenuFunctionality();

            

            // Both icon views must be found before UpdateCurrentPage, because UpdateBookmarksList
            // switches their visibility.
            imageBookMarkadd = FindViewById<ImageView>(Resource.Id.imageBookMarkadd);
            imageBookmarked = FindViewById<ImageView>(Resource.Id.imageBookMarked);

            // Both icons call the same toggle. Only one of them is visible at a time, and which
            // one shows tells the user the current state.
            imageBookMarkadd.Click += delegate
            {
                BookMarkToogle();
            };

            imageBookmarked.Click += delegate
            {
                BookMarkToogle();
            };

            btnBack = FindViewById<ImageButton>(Resource.Id.btnBackPage);
            btnNext = FindViewById<ImageButton>(Resource.Id.btnNextPage);

            // The arrows move within the chapter and cross into the neighbouring chapter file at
            // either end.
            btnBack.Click += delegate
            {
                LoadPreviousPage();
            };

            btnNext.Click += delegate
            {
                LoadNextPage();
            };
            // BookPosition indexes the active profile's book list. short.Parse throws on the
            // fallback text, so this extra is required as well.
            String BookPosition = Intent.GetStringExtra("BookPosition") ?? "Data not available";
            String chapterSelected = string.Empty;

            myBookLocation = Activity1.ActiveProfile.lstMyBookMetadata[short.Parse(BookPosition)].BookLocation;
            // The ms-appdata local prefix is replaced with the .ValreTra folder on external
            // storage, so chapter files are read from there.
            myBookLocation = myBookLocation.Replace("ms-appdata:///local/", Android.OS.Environment.ExternalStorageDirectory.Path + "/.ValreTra/");
            MyBookMetadata = Activity1.ActiveProfile.lstMyBookMetadata[short.Parse(BookPosition)];
            NumberBookChapters = MyBookMetadata.NumberOfChapters;
            // Chapter files use two digits for chapters up to 9: chapter 3 loads 03.xml, chapter
            // 12 loads 12.xml.
            if (currentChapterNumber <= 9)
            {
                chapterSelected = "0" + currentChapterNumber.ToString() + ".xml";
            }
            else {
                chapterSelected = currentChapterNumber.ToString() + ".xml";
            }
            
            // LoadXML fills xdoc, the page settings query and the content text groups. All the
            // loaders after it read the same xdoc, so it has to run first.
            LoadXML(myBookLocation + chapterSelected);

            LoadPageSettingsFromXML();
            LoadGlosaryFromXML();
            LoadTeacherFromXML();
            LoadRegularContentBoxesFromXML();
            LoadImagesFromXML();
            // Notes are filtered by currentPageSettings.ChapterNumber, which at this point is
            // still the default object. mainnotepopup reloads the list before showing it anyway.
            ReloadNoteList();
            LoadSpecialContentBoxesFromXML();

            // Page limit used by LoadNextPage and LoadPreviousPage.
            pageCount = lstpageSettings.Count();



            


            GuiasMaestro = FindViewById<RelativeLayout>(Resource.Id.Guias);
            BtnMaestroEsp = FindViewById<ImageView>(Resource.Id.btnMaestroEsp);
            BtnMaestroIng = FindViewById<ImageView>(Resource.Id.btnMaestroIng);
            CerrarGuia = FindViewById<Button>(Resource.Id.CerrarGuia);
            // The guide label's language is taken from the book path: /Esp/ gives the Spanish
            // text, anything else the English one.
            if (myBookLocation.Contains("/Esp/"))
            {
                CerrarGuia.Text = "Guía de Maestro";
            }
            else {
                CerrarGuia.Text = "Teacher's Guide";
            }


            // First render of the selected page. It needs every per-page collection loaded above
            // and the bookmark icons already found.
            UpdateCurrentPage();
            
            // The teacher guide is offered only for paths containing /Recursos para el docente/,
            // with the button matching the path language. Any other book hides the panel and both
            // buttons.
            if (myBookLocation.Contains("/Recursos para el docente/"))
            {
                if (myBookLocation.Contains("/Esp/"))
                {
                    BtnMaestroEsp.Visibility = ViewStates.Visible;
                    BtnMaestroIng.Visibility = ViewStates.Gone;
                }
                else {
                    BtnMaestroIng.Visibility = ViewStates.Visible;
                    BtnMaestroEsp.Visibility = ViewStates.Gone;
                }
                
            }
            else { GuiasMaestro.Visibility = ViewStates.Gone; BtnMaestroIng.Visibility = ViewStates.Gone; BtnMaestroEsp.Visibility = ViewStates.Gone; }

            Linea1 = FindViewById<View>(Resource.Id.LineaRoja);
            Linea2 = FindViewById<View>(Resource.Id.LineaRoja2);
            Linea3 = FindViewById<View>(Resource.Id.LineaRoja3);
            Linea4 = FindViewById<View>(Resource.Id.LineaRoja4);
            Linea5 = FindViewById<View>(Resource.Id.LineaRoja5);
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

            // With their backgrounds cleared, the section buttons look like plain text until a
            // toggle colours them.
            StandardBtn.SetBackgroundDrawable(null);
            ConceptBtn.SetBackgroundDrawable(null);
            InitialBtn.SetBackgroundDrawable(null);
            DevelopBtn.SetBackgroundDrawable(null);
            FinalBtn.SetBackgroundDrawable(null);
            objectivesBtn.SetBackgroundDrawable(null);
            ThinkBtn.SetBackgroundDrawable(null);
            TeacherInfoBtn.SetBackgroundDrawable(null);
            ErrorsBtn.SetBackgroundDrawable(null);

            CerrarGuia.Click += CerrarGuia_Click;



            // Both language buttons open the same panel. Each time, the handler fills the texts
            // from the current page.
            BtnMaestroEsp.Click += BtnMaestroEsp_Click;
            BtnMaestroIng.Click += BtnMaestroEsp_Click;
            // Attaches the Apertura thumbnail and overlay-close handlers once. The thumbnail
            // handlers read lstcurrentPageImages when tapped.
            MakeImagesClickable();


            ImageButton btnGalleryNext = FindViewById<ImageButton>(Resource.Id.btnGalleryNext);
            ImageButton btnGalleryBack = FindViewById<ImageButton>(Resource.Id.btnGalleryBack);

            ImageView GalleryImageView = FindViewById<ImageView>(Resource.Id.GalleryImageView);
            String book = MyBookMetadata.BookLocation;
            // Language is decided here from MyBookMetadata.BookLocation, the path before
            // rewriting, by looking for /Ing/. NoteTitle is built once, with the page and chapter
            // current at this moment.
            if (book.Contains("/Ing/"))
            {
                // For page index 4 in chapter 2, the title starts with "  Page: 5 Chapter: 2".
                NoteTitle = "  Page: " + (currentPageNumber + 1) + " Chapter: " + currentChapterNumber + "  Date: " + DateTime.Now.ToShortDateString();
                WidgetMarkAdd = "Bookmark Added";
                WidgetMarkDelete = "Bookmark Deleted";
                NoMark = "No bookmarks available";
                NomarkMessage = "No bookmarks has been added to this book";
                cancel = "Cancel";
                addNote = "Add a note";
                save = "Save";
                NoNote = "No notes";
                NoNoteMessage = "No notes has been added to this book";
                edita = "Edit";
                noteEdit = "Note Edited";
                noSpace = "Cannot leave blank fields";
                NoteAdd = "Note added";
                warningDelete = "Are you sure you want to delete this note?";
                agreed = "Yes";
                noteDelete = "Delete";
            }
            else
            {
                NoteTitle = "  Pagina: " + (currentPageNumber + 1) + " Capitulo: " + currentChapterNumber + "  Fecha: " + DateTime.Now.ToShortDateString();
                WidgetMarkAdd = "Bookmark agregado";
                WidgetMarkDelete = "Bookmark Borrado";
                NoMark = "No bookmarks disponibles";
                NomarkMessage = "No se han agregado ningun bookmark a este libro";
                cancel = "Cancelar";
                addNote = "Agregar anotacion";
                save = "Grabar";
                NoNote = "no hay Anotaciones";
                NoNoteMessage = "No se han agregado anotaciones para este libro";
                edita = "Editar";
                noteEdit = "anotacion editada";
                noSpace = "NO se pueden dejar campor en blancos";
                NoteAdd = "Anotacion agregada";
                warningDelete = "Estas Seguro que deseas borrar esta anotacion?";
                agreed = "Si";
                noteDelete = "Borrar";
            }
            // Moves the overlay to the next image and stops at the last one: with three images and
            // galleryIndex 2, the index stays at 2 and that image is shown again. With no images
            // on the page, ElementAt throws ArgumentOutOfRangeException.
            btnGalleryNext.Click += delegate
            {
                if (galleryIndex < lstcurrentPageImages.Count() - 1)
                {
                    galleryIndex = galleryIndex + 1;
                }
                IxveTor.Classes.myParser parser = new IxveTor.Classes.myParser();
                    var filePath = parser.ParseForSearch(lstcurrentPageImages.ElementAt(galleryIndex).ImgUri, "Ciencia");
                    // Recycle releases the previous full-size bitmap's pixel memory before the
                    // next decode. The view receives the new bitmap in this same handler, before
                    // it can redraw the recycled one.
                    if (tmpBmp != null)
                    {
                        tmpBmp.Recycle();
                    }
                    tmpBmp = null;
                    BitmapFactory.Options options = new BitmapFactory.Options();
                    // A sample size of 1 decodes the image at full resolution, unlike the reduced
                    // page thumbnails.
                    options.InSampleSize = 1;
                    tmpBmp = BitmapFactory.DecodeFile(filePath, options);
                    GalleryImageView.SetImageBitmap(tmpBmp);

                    TextView CalceGallery = FindViewById<TextView>(Resource.Id.CalceGallery);
                    CalceGallery.Text = lstcurrentPageImages.ElementAt(galleryIndex).Calce;

                
            };

            // Steps back one image and stops at index 0. The rest repeats the Next handler's
            // decode and caption update.
            btnGalleryBack.Click += delegate {
                if(galleryIndex != 0)
                {
                    galleryIndex = galleryIndex - 1;
                    
                }
                IxveTor.Classes.myParser parser = new IxveTor.Classes.myParser();
                
                
                var filePath = parser.ParseForSearch(lstcurrentPageImages.ElementAt(galleryIndex).ImgUri, "Ciencia");
                if(tmpBmp != null)
                {
                    tmpBmp.Recycle();
                }
                tmpBmp = null;
                BitmapFactory.Options options = new BitmapFactory.Options();
                options.InSampleSize = 1;
                tmpBmp = BitmapFactory.DecodeFile(filePath, options);
                GalleryImageView.SetImageBitmap(tmpBmp);

                TextView CalceGallery = FindViewById<TextView>(Resource.Id.CalceGallery);
                CalceGallery.Text = lstcurrentPageImages.ElementAt(galleryIndex).Calce;

                
            };

        }

        /// <summary>
        /// Closes the teacher-guide panel, brings back the language button and resets the five
        /// section buttons to the unselected look. The section texts keep their visibility until
        /// btnMaestrogone hides them on the next open.
        /// </summary>
        private void CerrarGuia_Click(object sender, EventArgs e)
        {
            if (myBookLocation.Contains("/Esp/"))
            {
                BtnMaestroEsp.Visibility = ViewStates.Visible;
            }
            else
            {
                BtnMaestroIng.Visibility = ViewStates.Visible;
            }
            GuiasMaestro.Visibility = ViewStates.Gone;
            StandardBtn.SetBackgroundColor(Color.Transparent);
            StandardBtn.SetTextColor(Color.Black);
            ConceptBtn.SetBackgroundColor(Color.Transparent);
            ConceptBtn.SetTextColor(Color.Black);
            InitialBtn.SetBackgroundColor(Color.Transparent);
            InitialBtn.SetTextColor(Color.Black);
            DevelopBtn.SetBackgroundColor(Color.Transparent);
            DevelopBtn.SetTextColor(Color.Black);
            FinalBtn.SetBackgroundColor(Color.Transparent);
            FinalBtn.SetTextColor(Color.Black);
        }

        /// <summary>
        /// Opens the teacher-guide panel for the current page. btnMaestrogone first hides every
        /// section; then only the sections whose ParagraphText is not blank after Trim are shown
        /// again, each as a collapsed button with its divider. The text itself stays hidden until
        /// its button is tapped.
        /// </summary>
        private void BtnMaestroEsp_Click(object sender, EventArgs e)
        {
            IxveTor.Classes.myParser Parser = new IxveTor.Classes.myParser();
            btnMaestrogone();
            // The toggles are attached only on the first open. Two handlers on one button would
            // each flip the text, so a tap would show it and hide it again with no visible change.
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
            InitialBtn.SetTextColor(Color.Black);
            DevelopBtn.SetBackgroundColor(Color.Transparent);
            DevelopBtn.SetTextColor(Color.Black);
            FinalBtn.SetBackgroundColor(Color.Transparent);
            FinalBtn.SetTextColor(Color.Black);

            // The Standards and Concepts titles come from the first TeacherGuide entry, while
            // their texts and the other three sections come from the entry at currentPageNumber.
            // This needs one TeacherGuide per page, in page order, or ElementAt throws.
            StandardBtn.Text = lstTeacherContent.ElementAt(0).Standards.Title;
            ConceptBtn.Text = lstTeacherContent.ElementAt(0).Concepts.Title;
            InitialBtn.Text = lstTeacherContent.ElementAt(currentPageNumber).InitialText.Title;
            DevelopBtn.Text = lstTeacherContent.ElementAt(currentPageNumber).DevelopText.Title;
            FinalBtn.Text = lstTeacherContent.ElementAt(currentPageNumber).FinalText.Title;

            if (lstTeacherContent.ElementAt(currentPageNumber).Standards.ParagraphText.Trim() != string.Empty)
            {
                StandardBtn.Visibility = ViewStates.Visible; Linea1.Visibility = ViewStates.Visible;
                // Passing this as the image getter lets img tags in the guide text load through
                // GetDrawable.
                StandardTxt.TextFormatted = Html.FromHtml(Parser.ParseForSearch(lstTeacherContent.ElementAt(currentPageNumber).Standards.ParagraphText, "ciencias"), this, null);
            }

            
            if (lstTeacherContent.ElementAt(currentPageNumber).Concepts.ParagraphText.Trim() != string.Empty)
            {
                ConceptBtn.Visibility = ViewStates.Visible; Linea2.Visibility = ViewStates.Visible;
                ConceptTxt.TextFormatted = Html.FromHtml(Parser.ParseForSearch(lstTeacherContent.ElementAt(currentPageNumber).Concepts.ParagraphText, "ciencias"), this, null);
            }


            if (lstTeacherContent.ElementAt(currentPageNumber).InitialText.ParagraphText.Trim() != string.Empty)
            {
                InitialBtn.Visibility = ViewStates.Visible; Linea3.Visibility = ViewStates.Visible;
                InitialTxt.TextFormatted = Html.FromHtml(Parser.ParseForSearch(lstTeacherContent.ElementAt(currentPageNumber).InitialText.ParagraphText, "ciencias"), this, null);
            }


            if (lstTeacherContent.ElementAt(currentPageNumber).DevelopText.ParagraphText.Trim() != string.Empty)
            {
                DevelopBtn.Visibility = ViewStates.Visible; Linea4.Visibility = ViewStates.Visible;
                DevelopTxt.TextFormatted = Html.FromHtml(Parser.ParseForSearch(lstTeacherContent.ElementAt(currentPageNumber).DevelopText.ParagraphText, "ciencias"), this, null);
            }


            if (lstTeacherContent.ElementAt(currentPageNumber).FinalText.ParagraphText.Trim() != string.Empty)
            {
                FinalBtn.Visibility = ViewStates.Visible; Linea5.Visibility = ViewStates.Visible;
                FinalTxt.TextFormatted = Html.FromHtml(Parser.ParseForSearch(lstTeacherContent.ElementAt(currentPageNumber).FinalText.ParagraphText, "ciencias"), this, null);
            }



        }

        /// <summary>
        /// Attaches a toggle to each of the five filled section buttons. Tapping a collapsed
        /// section colours the button #A6CC4A with white text and shows its text; tapping an open
        /// one restores the transparent, black-text look and hides it. The state is read from the
        /// text view's visibility, so it stays correct after btnMaestrogone hides the texts.
        /// </summary>
        public void maestroBtncontrol()
        {
            StandardBtn.Click += delegate
            {
                if (StandardTxt.Visibility == ViewStates.Gone)
                {
                    StandardBtn.SetBackgroundColor(Color.ParseColor("#A6CC4A"));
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

            ConceptBtn.Click += delegate
            {
                if (ConceptTxt.Visibility == ViewStates.Gone)
                {
                    ConceptBtn.SetBackgroundColor(Color.ParseColor("#A6CC4A"));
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

            InitialBtn.Click += delegate
            {
                if (InitialTxt.Visibility == ViewStates.Gone)
                {
                    InitialBtn.SetBackgroundColor(Color.ParseColor("#A6CC4A"));
                    InitialBtn.SetTextColor(Color.White);
                    InitialTxt.Visibility = ViewStates.Visible;
                }
                else
                {
                    InitialBtn.SetBackgroundColor(Color.Transparent);
                    InitialBtn.SetTextColor(Color.Black);
                    InitialTxt.Visibility = ViewStates.Gone;
                }

            };

            DevelopBtn.Click += delegate
            {
                if (DevelopTxt.Visibility == ViewStates.Gone)
                {
                    DevelopBtn.SetBackgroundColor(Color.ParseColor("#A6CC4A"));
                    DevelopBtn.SetTextColor(Color.White);
                    DevelopTxt.Visibility = ViewStates.Visible;
                }
                else
                {
                    DevelopBtn.SetBackgroundColor(Color.Transparent);
                    DevelopBtn.SetTextColor(Color.Black);
                    DevelopTxt.Visibility = ViewStates.Gone;
                }

            };

            FinalBtn.Click += delegate
            {
                if (FinalTxt.Visibility == ViewStates.Gone)
                {
                    FinalBtn.SetBackgroundColor(Color.ParseColor("#A6CC4A"));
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
        }

        /// <summary>
        /// Hides all nine section buttons, their texts and the five dividers, leaving a blank panel
        /// for BtnMaestroEsp_Click to fill for the current page.
        /// </summary>
        public void btnMaestrogone()
        {
            StandardBtn.Visibility = ViewStates.Gone;
            ConceptBtn.Visibility = ViewStates.Gone;
            InitialBtn.Visibility = ViewStates.Gone;
            DevelopBtn.Visibility = ViewStates.Gone;
            FinalBtn.Visibility = ViewStates.Gone;
            objectivesBtn.Visibility = ViewStates.Gone;
            ThinkBtn.Visibility = ViewStates.Gone;
            TeacherInfoBtn.Visibility = ViewStates.Gone;
            ErrorsBtn.Visibility = ViewStates.Gone;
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
        }


        /// <summary>
        /// Adds or removes the bookmark for the displayed page, depending on IsBookmarked. The
        /// profile is saved at once and the two icons are swapped.
        /// </summary>
        private void BookMarkToogle()
        {
            if (!IsBookmarked)
            {
                LorraRio.Models.Bookmarks myBook;
                // Outside Apertura pages, the stored title is TitleLetter followed by PageTitle;
                // Apertura pages store PageTitle alone. The page is stored one-based, so index 0
                // is saved as page 1.
                if (currentPageSettings.PageStyle != "Apertura")
                {
                    // Convert.ToInt32 on DigitalPageNumber throws FormatException if the XML text
                    // is not an integer.
                    myBook = new LorraRio.Models.Bookmarks(MyBookMetadata.Title, (currentPageNumber + 1), currentChapterNumber, currentPageSettings.TitleLetter + currentPageSettings.PageTitle, System.Convert.ToInt32(currentPageSettings.DigitalPageNumber));
                }
                else
                {
                    myBook = new LorraRio.Models.Bookmarks(MyBookMetadata.Title, (currentPageNumber + 1), currentChapterNumber, currentPageSettings.PageTitle, System.Convert.ToInt32(currentPageSettings.DigitalPageNumber));
                }
                IxveTor.Classes.Datamanager.ActiveProfile.lstMyBookmarks.Add(myBook);
                IxveTor.Classes.Datamanager.SaveProfilesToIsolatedStorage();
                Toast.MakeText(this, WidgetMarkAdd, ToastLength.Short).Show();
                imageBookMarkadd.Visibility = ViewStates.Gone;
                imageBookmarked.Visibility = ViewStates.Visible;
                IsBookmarked = true;
            }
            else
            {
                // Removal matches on book title, one-based page and chapter. The break ends the
                // loop right after Remove, so the enumeration does not continue over the changed
                // list. If nothing matches, the icons still switch back.
                foreach (var ss in IxveTor.Classes.Datamanager.ActiveProfile.lstMyBookmarks)
                {
                    if (ss.PageNumber == currentPageNumber + 1 && ss.ChapterNumber == currentChapterNumber && IsBookmarked && ss.Book == MyBookMetadata.Title)
                    {
                        IxveTor.Classes.Datamanager.ActiveProfile.lstMyBookmarks.Remove(ss);
                        IxveTor.Classes.Datamanager.SaveProfilesToIsolatedStorage();
                        Toast.MakeText(this, WidgetMarkDelete, ToastLength.Short).Show();
                        break;
                    }
                }
                imageBookmarked.Visibility = ViewStates.Gone;
                imageBookMarkadd.Visibility = ViewStates.Visible;
                IsBookmarked = false;
            }
        }

        /// <summary>
        /// Wires the flyout menu buttons. Each handler acts only while the FlyOutContainer is open,
        /// so taps on the closed menu are ignored.
        /// </summary>
        private void AddMenuFunctionality()
        {
            Button CloseButton = FindViewById<Button>(Resource.Id.closeMenuBtn);
            // Finishes the activity, which returns to whatever activity started it.
            CloseButton.Click += delegate
            {
                FlyOutContainer root = FindViewById<FlyOutContainer>(Resource.Id.FlyOutContainer);
                bool mybool = root.Opened;
                if (mybool)
                {
                    Finish();
                }
            };
            CloseButton.SetBackgroundDrawable(null);

            Button MailSend = FindViewById<Button>(Resource.Id.sendEmailBtn);
            // Restarts this reader with its own Intent, then opens an email intent of type
            // message/rfc822 with no extras. The static page, chapter and email flag are set
            // before this handler returns, and the new instance's OnCreate reads them afterwards
            // to reopen the same page.
            MailSend.Click += delegate
            {
                FlyOutContainer root = FindViewById<FlyOutContainer>(Resource.Id.FlyOutContainer);
                bool mybool = root.Opened;
                if (mybool)
                {
                    Intent emailIntent = new Intent(Intent.ActionSend);
                    emailIntent.SetType("message/rfc822");

                    Finish();
                    StartActivity(Intent);
                    StartActivity(emailIntent);

                    MainLoadedActivity.Page = currentPageNumber;
                    MainLoadedActivity.Chapter = currentChapterNumber;
                    MainLoadedActivity.email = true;
                }
            };
            MailSend.SetBackgroundDrawable(null);

            Button BookmarkPop = FindViewById<Button>(Resource.Id.createBkBtn);
            // Closes the menu, then shows either a no-bookmarks notice or a list of every bookmark
            // in the profile. The empty test counts the whole profile, not just this book, and the
            // list also shows bookmarks of other books.
            BookmarkPop.Click += delegate
            {
                FlyOutContainer root = FindViewById<FlyOutContainer>(Resource.Id.FlyOutContainer);
                bool mybool = root.Opened;
                if (mybool)
                {
                    root.Opened = false;

                    if (IxveTor.Classes.Datamanager.ActiveProfile.lstMyBookmarks.Count == 0)
                    {
                        AlertDialog.Builder alert_NoMark = new AlertDialog.Builder(this);
                        AlertDialog alert3 = alert_NoMark.Create();
                        alert3.SetTitle(NoMark);
                        alert3.SetMessage(NomarkMessage);
                        alert3.SetButton("OK", (s, d) =>
                        {
                            Console.WriteLine("OK Button clicked, alert dismissed");
                        });

                        alert3.Show();
                    }
                    else
                    {
                        View bookmarkView = LayoutInflater.Inflate(Resource.Layout.Popupbookmark, null);
                        AlertDialog.Builder alert_Mark = new AlertDialog.Builder(this);
                        AlertDialog alert4 = alert_Mark.Create();
                        alert4.SetView(bookmarkView);
                        alert4.SetButton("Ok", (s, d) =>
                        {
                            Console.WriteLine("ok button clicked, alert dismissed");
                        });


                        alert4.Show();

                        // The list is found and bound after Show, on the view set into the dialog.
                        // Taps go to bookmarklistview_Click, whose position indexes the same
                        // profile list given to the adapter.
                        ListView bookmarkViewListView = bookmarkView.FindViewById<ListView>(Resource.Id.mainbookmarklistview);
                        bookmarkViewListView.Adapter = new BooksmarkListviewAdapter(this, IxveTor.Classes.Datamanager.ActiveProfile.lstMyBookmarks);
                        bookmarkViewListView.ItemClick += new EventHandler<Android.Widget.AdapterView.ItemClickEventArgs>(bookmarklistview_Click);
                    }





                }
            };
            BookmarkPop.SetBackgroundDrawable(null);

            Button NotePop = FindViewById<Button>(Resource.Id.makeANoteBtn);
            // The flag keeps a second call from adding another handler, which would open the note
            // dialog twice.
            if (!noteBinded)
            {
                noteBinded = true;
                NotePop.Click += delegate
                {
                    FlyOutContainer root = FindViewById<FlyOutContainer>(Resource.Id.FlyOutContainer);
                    bool mybool = root.Opened;
                    if (mybool)
                    {
                        root.Opened = false;
                        mainnotepopup();
                    }
                };
            }
            
            NotePop.SetBackgroundDrawable(null);

            Button enlacebtn = FindViewById<Button>(Resource.Id.enlaceBtn);
            enlacebtn.SetBackgroundDrawable(null);
            // Only shows a "Coming Soon" toast while the menu is open; recursosbtn below does the
            // same.
            enlacebtn.Click += delegate
            {
                FlyOutContainer root = FindViewById<FlyOutContainer>(Resource.Id.FlyOutContainer);
                bool mybool = root.Opened;
                if (mybool)
                {
                    Toast.MakeText(this, "Coming Soon", ToastLength.Short).Show();
                }
            };

            Button recursosbtn = FindViewById<Button>(Resource.Id.linkBtn);
            recursosbtn.SetBackgroundDrawable(null);
            recursosbtn.Click += delegate
            {
                FlyOutContainer root = FindViewById<FlyOutContainer>(Resource.Id.FlyOutContainer);
                bool mybool = root.Opened;
                if (mybool)
                {
                    Toast.MakeText(this, "Coming Soon", ToastLength.Short).Show();
                }
            };

            Button textSizebtn = FindViewById<Button>(Resource.Id.TextSzBtn);
            textSizebtn.SetBackgroundDrawable(null);
            // SetTextSize finishes and restarts the activity; the toast is then shown on this
            // finishing instance's context.
            textSizebtn.Click += delegate
            {
                FlyOutContainer root = FindViewById<FlyOutContainer>(Resource.Id.FlyOutContainer);
                bool mybool = root.Opened;
                if (mybool)
                {
                    SetTextSize();
                    Toast.MakeText(this, "Coming Soon", ToastLength.Short).Show();
                }
            };
        }

        /// <summary>
        /// Gives the note list a new adapter over lstAnnotations. NoteView must already be
        /// inflated.
        /// </summary>
        private void BindNoteListView()
        {
            ListView listView = NoteView.FindViewById<ListView>(Resource.Id.mainnotelistview);
            listView.Adapter = null;
            listView.Adapter = new NoteListViewAdapter(this, lstAnnotations);
        }

        /// <summary>
        /// Shows this chapter's notes, or a no-notes message, with Cancel and Add buttons. Add
        /// swaps the list dialog for an entry form whose title starts as NoteTitle; Cancel on the
        /// form shows the list dialog again.
        /// </summary>
        private void mainnotepopup()
        {
            // The previous dialog object is disposed before a new one is created and stored in
            // alert.
            if (alert != null)
            {
                alert.Dispose();
            }
            // The list is rebuilt from the profile first, so the dialog includes notes saved or
            // deleted since it was last opened.
            ReloadNoteList();

            NoteView = LayoutInflater.Inflate(Resource.Layout.markanote, null);
            AlertDialog.Builder alert_MakeNote = new AlertDialog.Builder(this);
            alert = alert_MakeNote.Create();

            // With no notes, the dialog only gets a title and message, so NoteView is not attached
            // and no item handler is needed.
            if (lstAnnotations.Count == 0)
            {
                alert.SetTitle(NoNote);
                alert.SetMessage(NoNoteMessage);
            }
            else
            {
                alert.SetView(NoteView);
                ListView noteViewListView = NoteView.FindViewById<ListView>(Resource.Id.mainnotelistview);
                BindNoteListView();
                noteViewListView.ItemClick += new EventHandler<Android.Widget.AdapterView.ItemClickEventArgs>(Notelistview_Click);
            }


            alert.SetButton(cancel, (s, d) =>
            {
                Console.WriteLine("Cancelar Button clicked, alert dismissed");
            });



            alert.SetButton2(addNote, (s, d) =>
            {
                Console.WriteLine("Añadir anotación Button clicked, alert dismissed");
                alert.Dismiss();
                Android.Views.View NoteViewPopUp = LayoutInflater.Inflate(Resource.Layout.markanote, null);
                // The markanote layout serves as both list and form: hiding the list and showing
                // MakeNoteLayout turns it into the entry form.
                NoteViewPopUp.FindViewById<ListView>(Resource.Id.mainnotelistview).Visibility = ViewStates.Gone;
                NoteViewPopUp.FindViewById<LinearLayout>(Resource.Id.MakeNoteLayout).Visibility = ViewStates.Visible;
                AlertDialog.Builder popUpAnnotationBuilder = new AlertDialog.Builder(this);
                AlertDialog alert3 = popUpAnnotationBuilder.Create();
                alert3.SetView(NoteViewPopUp);

                EditText noteTitleEditText = NoteViewPopUp.FindViewById<EditText>(Resource.Id.notetitleeditText);
                noteTitleEditText.Text = NoteTitle;
                NoteViewPopUp.FindViewById<EditText>(Resource.Id.noteEditText).RequestFocus();
                alert3.SetButton(cancel, (s1, d1) =>
                {
                    Console.WriteLine("Cancelar Button clicked, alert dismissed");
                    alert.Show();
                });

                alert3.SetButton2(save, (s2w, d2e) =>
                {
                    EditText NoteTitle = NoteViewPopUp.FindViewById<EditText>(Resource.Id.notetitleeditText);
                    EditText TextNote = NoteViewPopUp.FindViewById<EditText>(Resource.Id.noteEditText);
                    // The new note's ID is the profile's annotation count before the add, which
                    // equals its index in lstMyAnnotations at that moment; the edit and delete
                    // handlers use ID as that index. Example: with 4 notes saved, the new note
                    // gets ID 4.
                    int identify = IxveTor.Classes.Datamanager.ActiveProfile.lstMyAnnotations.Count();
                    var Title = NoteTitle.Text;
                    var Text = TextNote.Text;
                    var Book = MyBookMetadata.Title;
                    // Chapter and page come from the displayed page's settings. Convert.ToInt32
                    // throws FormatException on text that is not an integer.
                    var chapter = System.Convert.ToInt32(currentPageSettings.ChapterNumber);
                    var pageNumber = System.Convert.ToInt32(currentPageSettings.DigitalPageNumber);
                    var image = currentPageSettings.TitleLetter + currentPageSettings.PageTitle;
                    // Only a field that is exactly empty is refused; a title made of spaces passes
                    // this test.
                    if (TextNote.Text != string.Empty && NoteTitle.Text != string.Empty)
                    {
                        // The note also stores the book's ISBN and cover, plus the page's letter
                        // and title as its image text.
                        note = new LorraRio.Models.Annotation(identify, Text, Title, Book, MyBookMetadata.ISBN, chapter, pageNumber, MyBookMetadata.CoverPicture, image);
                        IxveTor.Classes.Datamanager.ActiveProfile.lstMyAnnotations.Add(note);
                        IxveTor.Classes.Datamanager.SaveProfilesToIsolatedStorage();
                        note = null;

                        AlertDialog.Builder bookaddnote = new AlertDialog.Builder(this);
                        AlertDialog alert_nodok = bookaddnote.Create();
                        alert_nodok.SetMessage(NoteAdd);
                        alert_nodok.SetButton("OK", (s12, d34) =>
                        {
                            Console.WriteLine("OK Button clicked, alert dismissed");
                        });
                        alert_nodok.Show();
                    }
                    else
                    {

                        AlertDialog.Builder book_noSpace = new AlertDialog.Builder(this);
                        AlertDialog alert_noSpace = book_noSpace.Create();
                        alert_noSpace.SetMessage(noSpace);
                        // On OK the form is shown again with its entries still in NoteViewPopUp,
                        // so the user can fill in the empty field.
                        alert_noSpace.SetButton("OK", (sioh, duioh) =>
                        {
                            Console.WriteLine("OK Button clicked, alert dismissed");
                            alert3.Show();
                            note = null;
                            return;
                        });
                        alert_noSpace.Show();
                    }

                    note = null;
                });

                alert3.Show();
            });
            alert.Show();
        }

        /// <summary>
        /// Opens the tapped note in a read-only view built from the markanote layout, with Cancel,
        /// Edit and Delete buttons. e.Position indexes lstAnnotations, the filtered list the
        /// adapter shows, while edit and delete reach the profile list through note.ID.
        /// </summary>
        public void Notelistview_Click(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            alert.Dismiss();

            NoteView = LayoutInflater.Inflate(Resource.Layout.markanote, null);
            AlertDialog.Builder countnote = new AlertDialog.Builder(this);
            AlertDialog alert2 = countnote.Create();
            alert2.SetView(NoteView);
            note = lstAnnotations.ElementAt(e.Position);
            // The note is shown in the TextViews; the EditTexts and the list are hidden, so
            // nothing can be typed in this view.
            NoteView.FindViewById<TextView>(Resource.Id.noteEditTextView).Text = note.NoteTitle;
            NoteView.FindViewById<TextView>(Resource.Id.notetextEditText).Text = note.Content;
            NoteView.FindViewById<EditText>(Resource.Id.noteEditText).Visibility = ViewStates.Gone;
            NoteView.FindViewById<EditText>(Resource.Id.notetitleeditText).Visibility = ViewStates.Gone;
            NoteView.FindViewById<ListView>(Resource.Id.mainnotelistview).Visibility = ViewStates.Gone;
            NoteView.FindViewById<LinearLayout>(Resource.Id.MakeNoteLayout).Visibility = ViewStates.Visible;
            TextView Titulo = NoteView.FindViewById<TextView>(Resource.Id.noteEditTextView);
            TextView Nota = NoteView.FindViewById<TextView>(Resource.Id.notetextEditText);
            NoteView.FindViewById<TextView>(Resource.Id.notetextEditText).RequestFocus();
            note.NoteTitle = Titulo.Text;
            note.Content = Nota.Text;
            ReloadNoteList();

            alert2.SetButton(cancel, (s1, d1) =>
            {
                Console.WriteLine("Cancelar Button clicked, alert dismissed");
            });

            alert2.SetButton2(edita, (s2w, d2e) =>
            {
                alert2.Dismiss();
                Android.Views.View EditView = LayoutInflater.Inflate(Resource.Layout.markanote, null);
                EditView.FindViewById<ListView>(Resource.Id.mainnotelistview).Visibility = ViewStates.Gone;
                EditView.FindViewById<LinearLayout>(Resource.Id.MakeNoteLayout).Visibility = ViewStates.Visible;
                AlertDialog.Builder EditNote = new AlertDialog.Builder(this);
                AlertDialog DialogAlert = EditNote.Create();
                DialogAlert.SetView(EditView);
                // The note is read again by position because the save handler below sets note to
                // null when it finishes.
                note = lstAnnotations.ElementAt(e.Position);
                // The edit form starts with the title and content currently shown.
                EditView.FindViewById<EditText>(Resource.Id.notetitleeditText).Text = Titulo.Text;
                EditView.FindViewById<EditText>(Resource.Id.noteEditText).Text = Nota.Text;
                EditView.FindViewById<EditText>(Resource.Id.noteEditText).RequestFocus();
                DialogAlert.SetButton(cancel, (s, d) =>
                {
                    Console.WriteLine("boton de cancelar apretado, alert dismissed");
                    alert2.Show();
                });

                DialogAlert.SetButton2(save, (s1, d1) =>
                {
                    // ElementAtOrDefault returns null when note.ID is past the end of the profile
                    // list, so an out-of-range ID skips the update instead of throwing. For an ID
                    // in range, the entry at that index is changed in place.
                    if (IxveTor.Classes.Datamanager.ActiveProfile.lstMyAnnotations.ElementAtOrDefault(note.ID) != null)
                    {
                        // Same empty-field rule as when adding; on failure only the warning shows,
                        // and the edit form is closed by the button press.
                        if (EditView.FindViewById<EditText>(Resource.Id.noteEditText).Text != String.Empty && EditView.FindViewById<EditText>(Resource.Id.notetitleeditText).Text != String.Empty)
                        {
                            IxveTor.Classes.Datamanager.ActiveProfile.lstMyAnnotations[note.ID].NoteTitle = EditView.FindViewById<EditText>(Resource.Id.notetitleeditText).Text;
                            IxveTor.Classes.Datamanager.ActiveProfile.lstMyAnnotations[note.ID].Content = EditView.FindViewById<EditText>(Resource.Id.noteEditText).Text;

                            IxveTor.Classes.Datamanager.SaveProfilesToIsolatedStorage();
                            //show ok
                            DialogAlert.Dismiss();
                            AlertDialog.Builder Bld = new AlertDialog.Builder(this);
                            AlertDialog alert_noFocus = Bld.Create();
                            alert_noFocus.SetMessage(noteEdit);
                            alert_noFocus.SetButton("OK", (ss, dd) =>
                            {
                                Console.WriteLine("OK Button clicked, alert dismissed");
                                // After the confirmation, the note list dialog is rebuilt so it
                                // shows the edited title.
                                mainnotepopup();
                                alert.Show();
                            });
                            alert_noFocus.Show();
                        }
                        else
                        {
                            AlertDialog.Builder noTitle = new AlertDialog.Builder(this);
                            AlertDialog noTitleAlert = noTitle.Create();
                            noTitleAlert.SetMessage(noSpace);
                            noTitleAlert.SetButton("OK", (sw, de) =>
                            {
                                Console.WriteLine("OK Button clicked, alert dismissed");
                            });
                            noTitleAlert.Show();
                        }
                    }
                    note = null;
                });

                DialogAlert.Show();
            });

            // Asks for confirmation first. No shows the note view again; Yes removes the profile
            // entry at note.ID, calls UpdateAnnotationListID, saves and reopens the list.
            alert2.SetButton3(noteDelete, (s3, d3) =>
            {
                AlertDialog.Builder Bld = new AlertDialog.Builder(this);
                AlertDialog CheckDelete = Bld.Create();
                CheckDelete.SetMessage(warningDelete);
                CheckDelete.SetButton("No", (s, d) =>
                {
                    alert2.Show();
                });
                CheckDelete.SetButton2(agreed, (s2, d2) =>
                {
                    IxveTor.Classes.Datamanager.ActiveProfile.lstMyAnnotations.RemoveAt(note.ID);
                    IxveTor.Classes.Datamanager.UpdateAnnotationListID();
                    IxveTor.Classes.Datamanager.SaveProfilesToIsolatedStorage();
                    mainnotepopup();
                });

                CheckDelete.Show();
            });

            alert2.Show();
        }

        /// <summary>
        /// Jumps to a bookmark by restarting the activity. The bookmark's one-based page becomes
        /// the zero-based MainLoadedActivity.Page (page 7 becomes 6), and fontSizeChanged is set so
        /// that OnCreate takes page and chapter from the static fields.
        /// </summary>
        private void bookmarklistview_Click(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            MainLoadedActivity.Page = (IxveTor.Classes.Datamanager.ActiveProfile.lstMyBookmarks.ElementAt(e.Position).PageNumber - 1);
            MainLoadedActivity.Chapter = IxveTor.Classes.Datamanager.ActiveProfile.lstMyBookmarks.ElementAt(e.Position).ChapterNumber;
            MainLoadedActivity.fontSizeChanged = true;
            // The restart opens the bookmark's own book, found by title in the profile's books.
            string markBook = IxveTor.Classes.Datamanager.ActiveProfile.lstMyBookmarks.ElementAt(e.Position).Book;
            // If no book in the profile has the bookmark's title, BookPosition keeps its value and
            // the current book is reopened at the bookmark's page and chapter.
            for (int i = 0; i < Activity1.ActiveProfile.lstMyBookMetadata.Count(); i++)
            {
                if (Activity1.ActiveProfile.lstMyBookMetadata[i].Title == markBook)
                {
                    Intent.PutExtra("BookPosition", i.ToString());
                    break;
                }
            }
            Finish();
            StartActivity(Intent);
        }


        /// <summary>
        /// Works out IsBookmarked and the icon pair for the displayed page. It starts from not
        /// bookmarked and switches on at the first bookmark of this book whose one-based page and
        /// chapter match. UpdateCurrentPage calls it first, so the icons follow page changes.
        /// </summary>
        private void UpdateBookmarksList()
        {
            IsBookmarked = false;
            imageBookMarkadd.Visibility = ViewStates.Visible;
            imageBookmarked.Visibility = ViewStates.Gone;

            List<LorraRio.Models.Bookmarks> lstMyBookmarks = new List<LorraRio.Models.Bookmarks>();

            foreach (var ss in IxveTor.Classes.Datamanager.ActiveProfile.lstMyBookmarks)
            {
                if (ss.Book == MyBookMetadata.Title)
                {
                    lstMyBookmarks.Add(ss);
                    if (ss.PageNumber == currentPageNumber + 1 && ss.ChapterNumber == currentChapterNumber && !IsBookmarked)
                    {
                        imageBookMarkadd.Visibility = ViewStates.Gone;
                        imageBookmarked.Visibility = ViewStates.Visible;
                        IsBookmarked = true;
                    }
                }
            }
        }


        /// <summary>
        /// Any options item toggles the flyout menu with animation before the base handling runs.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            FlyOutContainer root = FindViewById<FlyOutContainer>(Resource.Id.FlyOutContainer);
            root.AnimatedOpened = !root.AnimatedOpened;

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Binds the three Apertura thumbnails and the overlay close button. The thumbnails open
        /// the full-screen overlay at images 1, 2 and 3 of lstcurrentPageImages, which matches
        /// InsertImageApertura: image 0 goes into the large NoGallery view and images 1 to 3 into
        /// these thumbnails. The arrows stay hidden while a thumbnail image is open and come back
        /// on close.
        /// </summary>
        private void MakeImagesClickable()
        {
            RelativeLayout GalleryLayout = FindViewById<RelativeLayout>(Resource.Id.GalleryLayout);
            ImageView GalleryImageView = FindViewById<ImageView>(Resource.Id.GalleryImageView);
            ImageView Close = FindViewById<ImageView>(Resource.Id.btnCloseGallery);
            RelativeLayout Arrows = FindViewById<RelativeLayout>(Resource.Id.ArrowsBack);
            TextView CalceGallery = FindViewById<TextView>(Resource.Id.CalceGallery);
            // The caption can be selected, so its text can be copied.
            CalceGallery.SetTextIsSelectable(true);

            ImageView LogoGallery = FindViewById<ImageView>(Resource.Id.LogoGallery);
            LogoGallery.Click += delegate
            {
                IxveTor.Classes.myParser parser = new IxveTor.Classes.myParser();
                Arrows.Visibility = ViewStates.Gone;
                // Index 1 is the image whose thumbnail sits in LogoGallery. A page with fewer than
                // two images makes ElementAt throw.
                galleryIndex = 1;
                GalleryLayout.Visibility = ViewStates.Visible;
                var galleryImg = lstcurrentPageImages.ElementAt(galleryIndex);
                var filePath = parser.ParseForSearch(galleryImg.ImgUri, string.Empty);
                if (tmpBmp != null)
                {
                    tmpBmp.Recycle();
                }
                tmpBmp = null;
                BitmapFactory.Options options = new BitmapFactory.Options();
                options.InSampleSize = 1;
                tmpBmp = BitmapFactory.DecodeFile(filePath, options);
                GalleryImageView.SetImageBitmap(tmpBmp);
                CalceGallery.Text = galleryImg.Calce;
            };

            ImageView scienceImage = FindViewById<ImageView>(Resource.Id.ScienceImage);
            scienceImage.Click += delegate
            {
                Arrows.Visibility = ViewStates.Gone;
                // Index 2 matches the thumbnail InsertImageApertura put into ScienceImage.
                galleryIndex = 2;
                GalleryLayout.Visibility = ViewStates.Visible;
                IxveTor.Classes.myParser parser = new IxveTor.Classes.myParser();
                var galleryImg = lstcurrentPageImages.ElementAt(galleryIndex);
                var filePath = parser.ParseForSearch(galleryImg.ImgUri, string.Empty);
                if (tmpBmp != null)
                {
                    tmpBmp.Recycle();
                }
                tmpBmp = null;
                BitmapFactory.Options options = new BitmapFactory.Options();
                options.InSampleSize = 1;
                tmpBmp = BitmapFactory.DecodeFile(filePath, options);
                GalleryImageView.SetImageBitmap(tmpBmp);

                CalceGallery.Text = galleryImg.Calce;
            };

            ImageView techImage = FindViewById<ImageView>(Resource.Id.TechImage);
            techImage.Click += delegate
            {
                IxveTor.Classes.myParser parser = new IxveTor.Classes.myParser();
                Arrows.Visibility = ViewStates.Gone;
                // Index 3 matches the thumbnail in TechImage; pages with fewer than four images
                // make ElementAt throw.
                galleryIndex = 3;
                GalleryLayout.Visibility = ViewStates.Visible;
                var galleryImg = lstcurrentPageImages.ElementAt(galleryIndex);
                var filePath = parser.ParseForSearch(galleryImg.ImgUri, string.Empty);
                if (tmpBmp != null)
                {
                    tmpBmp.Recycle();
                }
                tmpBmp = null;
                BitmapFactory.Options options = new BitmapFactory.Options();
                options.InSampleSize = 1;
                tmpBmp = BitmapFactory.DecodeFile(filePath, options);
                GalleryImageView.SetImageBitmap(tmpBmp);

                CalceGallery.Text = galleryImg.Calce;

            };

            
            // Closing only hides the overlay and restores the arrows; tmpBmp stays decoded until
            // the next overlay image replaces it.
            Close.Click += delegate
            {
                GalleryLayout.Visibility = ViewStates.Gone;
                Arrows.Visibility = ViewStates.Visible;
            };


        }




        /// <summary>
        /// Fills the Apertura layout from the page settings and the first two regular content
        /// boxes. Box 0 supplies the upper title letter, title and paragraph, and box 1 the lower
        /// ones. A page of this style needs at least two regular boxes, or ElementAt throws.
        /// </summary>
        private void InsertContentApertura()
        {
            IxveTor.Classes.myParser Parser = new IxveTor.Classes.myParser();
            // Both fonts are loaded from the app assets on every call: the light one for body
            // text, the bold one for titles.
            Typeface FutigerityTypeface = Typeface.CreateFromAsset(this.Assets, "frutiger-lt-45-light-1361546693.ttf");
            Typeface EurostileTypeface = Typeface.CreateFromAsset(this.Assets, "Eurostile Bold.ttf");
            var lstTitle = lstCurrentPageRegContentBox.ElementAt(0);
            var lstSubTitle = lstCurrentPageRegContentBox.ElementAt(1);
            TextView Title = FindViewById<TextView>(Resource.Id.AperturaPageTitleEditTxt);
            TextView subTitle = FindViewById<TextView>(Resource.Id.AperturaPageEphigraphEditTxt);
            TextView chaptertitle = FindViewById<TextView>(Resource.Id.AperturaPageChapterNumEditTxt);

            Title.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);
            chaptertitle.SetTypeface(FutigerityTypeface, TypefaceStyle.Bold);
            subTitle.SetTypeface(FutigerityTypeface, TypefaceStyle.Normal);


            Title.TextFormatted = Html.FromHtml(Parser.ParseForSearch(currentPageSettings.PageTitle, "Ciencia"));
            subTitle.TextFormatted = Html.FromHtml(Parser.ParseForSearch(currentPageSettings.Epigraph, "Ciencia"));
            // The chapter number is shown as plain digits, passed through the same parsing as the
            // other texts.
            chaptertitle.TextFormatted = Html.FromHtml(Parser.ParseForSearch(currentChapterNumber.ToString(), "Ciencia"));

            TextView TitleOnlyView = FindViewById<TextView>(Resource.Id.AperturaTxtView);
            TextView SubTitleOnlyView = FindViewById<TextView>(Resource.Id.AperturaPageMiddleTitleEdittxtsubtitle);

            TitleOnlyView.TextFormatted = Html.FromHtml(Parser.ParseForSearch(lstTitle.LetraTitulo, "Ciencia"));
            SubTitleOnlyView.TextFormatted = Html.FromHtml(Parser.ParseForSearch(lstSubTitle.LetraTitulo, "Ciencia"));

            TitleOnlyView.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);
            SubTitleOnlyView.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);

            TextView ImportantTextTitleView = FindViewById<TextView>(Resource.Id.AperturaPageMiddleTitleEdittxt);
            TextView ImportantTextSubtitleView = FindViewById<TextView>(Resource.Id.AperturaPageSubtitleEditTxt);

            ImportantTextTitleView.TextFormatted = Html.FromHtml(Parser.ParseForSearch(lstTitle.Title, "Ciencia"));
            ImportantTextSubtitleView.TextFormatted = Html.FromHtml(Parser.ParseForSearch(lstSubTitle.Title, "Ciencia"));

            ImportantTextTitleView.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);
            ImportantTextSubtitleView.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);

            
            
            TextView TitleOnlyViewParagraph = FindViewById<TextView>(Resource.Id.AperturaParagraphView);
            TextView SubTitleOnlyViewParagraph = FindViewById<TextView>(Resource.Id.AperturaPageBottomParagraphEditText);
            TitleOnlyViewParagraph.SetTypeface(FutigerityTypeface, TypefaceStyle.Normal);
            SubTitleOnlyViewParagraph.SetTypeface(FutigerityTypeface, TypefaceStyle.Normal);

            TitleOnlyViewParagraph.TextFormatted = Html.FromHtml(Parser.ParseForSearch(lstTitle.ParagraphText, "Ciencia"));

            SubTitleOnlyViewParagraph.TextFormatted = Html.FromHtml(Parser.ParseForSearch(lstSubTitle.ParagraphText, "Ciencia"));


            TitleOnlyViewParagraph.SetTextIsSelectable(true);
            // Only the two paragraphs follow the user's font size; the titles keep the size set in
            // the layout.
            TitleOnlyViewParagraph.SetTextSize(Android.Util.ComplexUnitType.Sp, MainLoadedActivity.currentFontSize);
            SubTitleOnlyViewParagraph.SetTextSize(Android.Util.ComplexUnitType.Sp, MainLoadedActivity.currentFontSize);


        }

        /// <summary>
        /// Places up to four images by position. Image 0 decodes its full ImgUri into NoGallery,
        /// and images 1 to 3 decode their thumbnails into the three views that MakeImagesClickable
        /// binds. Images after index 3 are not shown. Decode errors on the thumbnails are caught
        /// and leave the view empty; for image 0 they are not caught.
        /// </summary>
        private void InsertImageApertura()
        {
            IxveTor.Classes.myParser Parser = new IxveTor.Classes.myParser();

            ImageView logoImage = FindViewById<ImageView>(Resource.Id.LogoGallery);
            ImageView scienceImage = FindViewById<ImageView>(Resource.Id.ScienceImage);
            ImageView techImage = FindViewById<ImageView>(Resource.Id.TechImage);

            ImageView NoGallery = FindViewById<ImageView>(Resource.Id.NoGallery);
            
            BitmapFactory.Options options = new BitmapFactory.Options();
            options.InSampleSize = 1;

            for (int i = 0; i <= lstcurrentPageImages.Count() - 1; i++)
            {
                if (i == 0)
                {
                    var imagen = lstcurrentPageImages.ElementAt(i);
                    var filepath = Parser.ParseForSearch(imagen.ImgUri, "Ciencia");
                    if (bmp1 != null)
                    {
                        bmp1.Recycle();
                    }
                    bmp1 = null;
                    // Decoded without options, so at full resolution.
                    bmp1 = BitmapFactory.DecodeFile(filepath);
                    NoGallery.SetImageBitmap(bmp1);
                    
                }
                if (i == 1)
                {
                    var imagen = lstcurrentPageImages.ElementAt(i);
                    var filepath = Parser.ParseForSearch(imagen.ImgThumbnail, "Ciencia");
                    if (bmp2 != null)
                    {
                        bmp2.Recycle();
                    }
                    bmp2 = null;
                    try
                    {
                        bmp2 = BitmapFactory.DecodeFile(filepath, options);
                        logoImage.SetImageBitmap(bmp2);
                    }
                    catch { }
                }

                if (i == 2)
                {
                    var imagen = lstcurrentPageImages.ElementAt(i);
                    var filepath = Parser.ParseForSearch(imagen.ImgThumbnail, "Ciencia");
                    if (bmp3 != null)
                    {
                        bmp3.Recycle();
                    }
                    bmp3 = null;
                    try
                    {
                        bmp3 = BitmapFactory.DecodeFile(filepath, options);
                        scienceImage.SetImageBitmap(bmp3);
                    }
                    catch { }
                }

                if (i == 3)
                {
                    var imagen = lstcurrentPageImages.ElementAt(i);
                    var filepath = Parser.ParseForSearch(imagen.ImgThumbnail, "Ciencia");
                    if (bmp4 != null)
                    {
                        bmp4.Recycle();
                    }
                    bmp4 = null;
                    try
                    {
                        bmp4 = BitmapFactory.DecodeFile(filepath, options);
                        techImage.SetImageBitmap(bmp4);
                    }
                    catch { }
                }
            }
        }


        /// <summary>
        /// Shows up to three thumbnails on a regular page: image 0 in imgleft, 1 in imgrighttop and
        /// 2 in imgrightbottom. All three start Invisible, which keeps their layout space, and each
        /// becomes visible only if its image exists. Example: with two images, imgleft and
        /// imgrighttop show and imgrightbottom stays invisible.
        /// </summary>
        private void InsertImageContent()
        {
            IxveTor.Classes.myParser Parser = new IxveTor.Classes.myParser();
            BitmapFactory.Options options = new BitmapFactory.Options();
            // A sample size above 1 decodes a reduced bitmap, which is enough for thumbnails and
            // uses less memory.
            options.InSampleSize = 3;

            ImageView bottomImage = FindViewById<ImageView>(Resource.Id.imgrightbottom);
            ImageView techImage = FindViewById<ImageView>(Resource.Id.imgrighttop);
            ImageView scienceImage = FindViewById<ImageView>(Resource.Id.imgleft);

            scienceImage.Visibility = ViewStates.Invisible;
            techImage.Visibility = ViewStates.Invisible;
            bottomImage.Visibility = ViewStates.Invisible;
            bool doImage1 = false;
            bool doImage2 = false;
            bool doImage3 = false;

            for (int i = 0; i <= lstcurrentPageImages.Count() - 1; i++)//Obtiene las imagenes y las asigna por medio de el arreglo
            {

                if (i == 0)
                {
                    scienceImage.Visibility = ViewStates.Visible;
                    var imagen = lstcurrentPageImages.ElementAt(i);
                    var filepath = Parser.ParseForSearch(imagen.ImgThumbnail, "Ciencia");
                    if (bmp1 != null)
                    {
                        bmp1.Recycle();
                    }
                    bmp1 = null;
                    bmp1 = BitmapFactory.DecodeFile(filepath, options);
                    scienceImage.SetImageBitmap(bmp1);
                    // One handler per view is attached, on the first page that uses it. It reads
                    // lstcurrentPageImages when tapped, so later pages reuse it.
                    if (!ImageView1Binded)
                    {
                        ImageView1Binded = true;
                        scienceImage.Click += delegate
                        {
                            // GalleryActivity gets the start index as a string extra and the image
                            // list through the static Activity1.lstGalleryImages.
                            Intent myintent = new Intent(this, typeof(GalleryActivity));
                            myintent.PutExtra("index", "0");
                            Activity1.lstGalleryImages = null;
                            Activity1.lstGalleryImages = lstcurrentPageImages;
                            StartActivity(myintent);
                        };
                    }

                    doImage1 = true;
                }
                else { if (!doImage1) { scienceImage.Visibility = ViewStates.Invisible; } }
                if (i == 1)
                {
                    techImage.Visibility = ViewStates.Visible;
                    var imagen = lstcurrentPageImages.ElementAt(i);
                    var filepath = Parser.ParseForSearch(imagen.ImgThumbnail, "Ciencia");
                    if (bmp2 != null)
                    {
                        bmp2.Recycle();
                    }
                    bmp2 = null;
                    bmp2 = BitmapFactory.DecodeFile(filepath, options);
                    techImage.SetImageBitmap(bmp2);
                    doImage2 = true;
                    if (!ImageView2Binded)
                    {
                        ImageView2Binded = true;
                        techImage.Click += delegate
                        {
                            Intent myintent = new Intent(this, typeof(GalleryActivity));
                            myintent.PutExtra("index", "1");
                            Activity1.lstGalleryImages = null;
                            Activity1.lstGalleryImages = lstcurrentPageImages;
                            StartActivity(myintent);
                        };
                    }


                }
                else { if (!doImage2) { techImage.Visibility = ViewStates.Invisible; } }
                if (i == 2)
                {
                    bottomImage.Visibility = ViewStates.Visible;
                    var imagen = lstcurrentPageImages.ElementAt(i);
                    var filepath = Parser.ParseForSearch(imagen.ImgThumbnail, "Ciencia");
                    if (bmp3 != null)
                    {
                        bmp3.Recycle();
                    }
                    bmp3 = null;
                    bmp3 = BitmapFactory.DecodeFile(filepath, options);
                    bottomImage.SetImageBitmap(bmp3);
                    doImage3 = true;
                    if (!ImageView3Binded)
                    {
                        ImageView3Binded = true;
                        bottomImage.Click += delegate
                        {
                            Intent myintent = new Intent(this, typeof(GalleryActivity));
                            myintent.PutExtra("index", "2");
                            Activity1.lstGalleryImages = null;
                            Activity1.lstGalleryImages = lstcurrentPageImages;
                            StartActivity(myintent);
                        };
                    }

                }
                else { if (!doImage3) { bottomImage.Visibility = ViewStates.Invisible; } }


            }


            
        }

        /// <summary>
        /// Fills the padded box of a regular page from the first special content box. Title and
        /// paragraph are hidden when the paragraph is empty, a single space or null; a paragraph of
        /// two spaces still shows the box.
        /// </summary>
        private void InsertSpecialContent()
        {
            Typeface FutigerityTypeface = Typeface.CreateFromAsset(this.Assets, "frutiger-lt-45-light-1361546693.ttf");
            Typeface EurostileTypeface = Typeface.CreateFromAsset(this.Assets, "Eurostile Bold.ttf");
            IxveTor.Classes.myParser Parser = new IxveTor.Classes.myParser();
            var datamain = lstcurrentPageSpContentBox.ElementAt(0);
            TextView spTitle = FindViewById<TextView>(Resource.Id.paddedtitle);
            spTitle.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);

            TextView spParagraph = FindViewById<TextView>(Resource.Id.paddedparagraph);
            spParagraph.SetTypeface(FutigerityTypeface, TypefaceStyle.Normal);
            spParagraph.SetTextSize(Android.Util.ComplexUnitType.Sp, MainLoadedActivity.currentFontSize);

            if (datamain.ParagraphText == string.Empty || datamain.ParagraphText == " " || datamain.ParagraphText == null)
            {
                spParagraph.Visibility = ViewStates.Gone;
                spTitle.Visibility = ViewStates.Gone;
            }
            else
            {
                spParagraph.Visibility = ViewStates.Visible;
                spTitle.Visibility = ViewStates.Visible;
                spParagraph.TextFormatted = Html.FromHtml(Parser.ParseForSearch(datamain.ParagraphText, "Ciencia"));
                spParagraph.SetTextIsSelectable(true);
                // Title letter and title are both coloured #A6CC4A, the same colour as a selected
                // teacher-guide button.
                spTitle.TextFormatted = Html.FromHtml("<font color='#A6CC4A'>" + datamain.LetraTitulo + "</font>" + "<font  color='#A6CC4A'>" + datamain.Title + "</font>");
            }
         }

        /// <summary>
        /// Sets the page header from the page settings and the lab box from the first regular
        /// content box. A regular page without any regular box makes ElementAt throw.
        /// </summary>
        private void InsertRegularContent()
        {
            IxveTor.Classes.myParser Parser = new IxveTor.Classes.myParser();
            Typeface FutigerityTypeface = Typeface.CreateFromAsset(this.Assets, "frutiger-lt-45-light-1361546693.ttf");
            Typeface EurostileTypeface = Typeface.CreateFromAsset(this.Assets, "Eurostile Bold.ttf");
            string pageChapterTitle = currentPageSettings.PageTitle;
            string letraTitle = currentPageSettings.TitleLetter;
            TextView tpageTitle = FindViewById<TextView>(Resource.Id.regularpageTitle);
            tpageTitle.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);

            // The title letter goes into regularpageTitle and the page title into
            // regularpageChapterTitle.
            tpageTitle.Text = letraTitle;

            TextView tchapterTitle = FindViewById<TextView>(Resource.Id.regularpageChapterTitle);
            tchapterTitle.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);
            tchapterTitle.Text = pageChapterTitle;

            var datamain = lstCurrentPageRegContentBox.ElementAt(0);
            TextView labTitle = FindViewById<TextView>(Resource.Id.regulartitle);
            labTitle.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);
            labTitle.TextFormatted = Html.FromHtml("<font color='#A6CC4A'>" + datamain.Title + "</font>");

            TextView labParagraph = FindViewById<TextView>(Resource.Id.regularparagraph);
            labParagraph.SetTypeface(FutigerityTypeface, TypefaceStyle.Normal);
            labParagraph.TextFormatted = Html.FromHtml(Parser.ParseForSearch(datamain.ParagraphText, "Ciencia"));
            labParagraph.SetTextIsSelectable(true);
            labParagraph.SetTextSize(Android.Util.ComplexUnitType.Sp, MainLoadedActivity.currentFontSize);
        }

        /// <summary>
        /// Builds one HTML string from all the page's ContentText items and shows it in the main
        /// text view. Item 0 adds only its paragraph. Each later item adds its title between marker
        /// strings (one pair for subtitles, another for titles) and then its paragraph, with a
        /// double &lt;br/&gt; before every piece. The whole string goes through ParseForSearch
        /// before Html.FromHtml renders it.
        /// </summary>
        private void InsertContentPage()
        {
            // Reads the page group again itself rather than relying on the slice UpdateCurrentPage
            // already took.
            lstCurrentPageContentText = lstFileContentText.ElementAt(currentPageNumber);
            IxveTor.Classes.myParser Parser = new IxveTor.Classes.myParser();

            string ContentTextString = string.Empty;

            for (int i = 0; i < lstCurrentPageContentText.Count(); i++)
            {
                if (i < lstCurrentPageContentText.Count())
                {
                    var ContentText = lstCurrentPageContentText.ElementAt(i);
                    if (i == 0)
                    {
                        ContentTextString = ContentTextString + "<br/> <br/>" + lstCurrentPageContentText.ElementAt(i).ParagraphText.ToString();
                    }
                    else
                    {
                        if (ContentText.IsSubtitle)
                        {
                            ContentTextString = ContentTextString + "<br/> <br/>" + "ǢæƇ" + ContentText.Title + "ǢǣƇ";
                        }
                        else
                        {
                            ContentTextString = ContentTextString + "<br/> <br/>" + "ǢæƁ" + ContentText.Title + "ǢǣƁ";
                        }
                        ContentTextString = ContentTextString + "<br/> <br/>" + lstCurrentPageContentText.ElementAt(i).ParagraphText.ToString();
                    }
                }
            }
            // Passing this as the image getter lets img tags in the page text load through
            // GetDrawable.
            Textview.TextFormatted = Html.FromHtml(Parser.ParseForSearch(ContentTextString, "Ciencia"), this, null);
            Textview.SetTextSize(Android.Util.ComplexUnitType.Sp, MainLoadedActivity.currentFontSize);
            Typeface FutigerityTypeface = Typeface.CreateFromAsset(this.Assets, "frutiger-lt-45-light-1361546693.ttf");
            Textview.SetTypeface(FutigerityTypeface, TypefaceStyle.Normal);
            Textview.SetTextIsSelectable(true);
        }

        /// <summary>
        /// Loads a chapter file into xdoc and rebuilds the page settings query and the content text
        /// groups from it. XDocument.Load throws if the file is missing or is not well-formed XML.
        /// The content text groups are added to lstFileContentText without clearing it first.
        /// </summary>
        private void LoadXML(string path)
        {
            // The main text view is looked up here because LoadXML is the first loader OnCreate
            // runs.
            Textview = FindViewById<TextView>(Resource.Id.bookTextView);
            xdoc = XDocument.Load(path);
            LoadPageSettingsFromXML();
            LoadContentTextFromXML();
        }

        /// <summary>
        /// Builds the deferred query that maps each PageSettings element to a BookSettings. Every
        /// child listed must exist, because .Value on a missing one throws NullReferenceException
        /// when the query runs. All values stay strings, so numeric fields are converted where they
        /// are used.
        /// </summary>
        private void LoadPageSettingsFromXML()
        {
            lstpageSettings = from Pages in xdoc.Descendants("PageSettings")
                              select new LorraRio.Books.BookModels.BookSettings
                              {
                                  BookName = Pages.Element("BookName").Value,
                                  PageTitle = Pages.Element("PageTitle").Value,
                                  TitleLetter = Pages.Element("TitleLetter").Value,
                                  Epigraph = Pages.Element("Epigraph").Value,
                                  PedagogicFundament = Pages.Element("FundamentoPedagogico").Value,
                                  DigitalPageNumber = Pages.Element("DigitalPageNumber").Value,
                                  TextbookPageStart = Pages.Element("TextbookPageStart").Value,
                                  TextbookPageEnd = Pages.Element("TextbookPageEnd").Value,
                                  ChapterNumber = Pages.Element("Chapter").Value,
                                  Grade = Pages.Element("Grado").Value,
                                  Materia = Pages.Element("Materia").Value,
                                  ContentType = Pages.Element("ContentType").Value,
                                  PageStyle = Pages.Element("PageStyle").Value,
                                  NumberOfImages = Pages.Element("NumberImages").Value,
                                  NumberOfTitles = Pages.Element("NumberTitles").Value,
                                  NumberOfGlosaryWords = Pages.Element("NumberGlosaryWords").Value,
                                  Language = Pages.Element("Language").Value
                              };
        }

        /// <summary>
        /// Adds one group per PageContentTextList element, in document order, so group i belongs to
        /// page i. Each group is itself a deferred query over its element.
        /// </summary>
        private void LoadContentTextFromXML()
        {
            foreach (var itemGroup in xdoc.Descendants("PageContentTextList"))
            {
                lstPageContentText = from lstGrp in itemGroup.Descendants("ContentText")
                                     select new LorraRio.Books.BookModels.ContentText(
                                         lstGrp.Element("Id").Value,
                                         lstGrp.Element("Title").Value,
                                         lstGrp.Element("IsSubtitle").Value,
                                         lstGrp.Element("ParagraphText").Value);
                lstFileContentText.Add(lstPageContentText);
            }
        }

        /// <summary>
        /// Html.IImageGetter callback for img tags; source is used directly as a file path. The
        /// decoded bitmap is wrapped in a level-list drawable with bounds of half its natural size,
        /// so a 400 by 300 image takes 200 by 150 in the text.
        /// </summary>
        public Drawable GetDrawable(string source)
        {
            LevelListDrawable d = new LevelListDrawable();
            Bitmap empty = BitmapFactory.DecodeFile(source);
            Drawable dempty = new BitmapDrawable(Resources, empty);
            d.AddLevel(0, 0, dempty);
            d.SetBounds(0, 0, dempty.IntrinsicWidth / 2, dempty.IntrinsicHeight / 2);
            return d;
        }

        /// <summary>
        /// Adds one group of regular content boxes per PageRgCBoxesList element, in document order,
        /// so group i belongs to page i. The XML element TitleLetter is mapped to LetraTitulo.
        /// </summary>
        private void LoadRegularContentBoxesFromXML()
        {
            foreach (var itemGroup in xdoc.Descendants("PageRgCBoxesList"))
            {
                var lstRgCBox = from cBox in itemGroup.Descendants("RgCBox")
                                select new LorraRio.Books.BookModels.RegContentBox
                                {
                                    Id = cBox.Element("Id").Value,
                                    Title = cBox.Element("Title").Value,
                                    LetraTitulo = cBox.Element("TitleLetter").Value,
                                    Subtitle = cBox.Element("Subtitle").Value,
                                    ParagraphText = cBox.Element("ParagraphText").Value,
                                    Style = cBox.Element("Style").Value
                                };
                lstFileRegContentBoxes.Add(lstRgCBox);
            }
        }

        /// <summary>
        /// Adds one glossary group per PageGlosaryList element, aligned with the pages like the
        /// other groups. TextbookPageNumber feeds TextBookPageNumber and DigitalPageNumber feeds
        /// DigitalBookPageNumber.
        /// </summary>
        private void LoadGlosaryFromXML()
        {
            foreach (var itemGroup in xdoc.Descendants("PageGlosaryList"))
            {
                var lisGlosary = from glo in itemGroup.Descendants("Glosary")
                                 select new LorraRio.Books.BookModels.Glosary
                                 {
                                     GlosaryWord = glo.Element("GlosaryWord").Value,
                                     Definition = glo.Element("Definition").Value,
                                     TextBookPageNumber = glo.Element("TextbookPageNumber").Value,
                                     DigitalBookPageNumber = glo.Element("DigitalPageNumber").Value
                                 };
                lstFileGlosary.Add(lisGlosary);
            }
        }

        /// <summary>
        /// Special boxes carry up to two images with captions in ImgUri1/Calce1 and ImgUri2/Calce2,
        /// which the lab, team-work and convergent pages read.
        /// </summary>
        private void LoadSpecialContentBoxesFromXML()
        {
            foreach (var itemGroup in xdoc.Descendants("PageSpCBoxesList"))
            {
                var lstSpCBox = from cBox in itemGroup.Descendants("SpCBox")
                                select new LorraRio.Books.BookModels.SpContentBox
                                {
                                    Id = cBox.Element("Id").Value,
                                    Title = cBox.Element("Title").Value,
                                    LetraTitulo = cBox.Element("TitleLetter").Value,
                                    Subtitle = cBox.Element("Subtitle").Value,
                                    ParagraphText = cBox.Element("ParagraphText").Value,
                                    Style = cBox.Element("Style").Value,
                                    ImgUri1 = cBox.Element("ImgUri1").Value,
                                    Calce1 = cBox.Element("Calce1").Value,
                                    ImgUri2 = cBox.Element("ImgUri2").Value,
                                    Calce2 = cBox.Element("Calce2").Value,
                                };
                lstFileSpContentBoxes.Add(lstSpCBox);
            }
        }

        /// <summary>
        /// The ImgThumbUri element becomes ImgThumbnail. Pages show thumbnails, while the gallery
        /// overlay decodes ImgUri.
        /// </summary>
        private void LoadImagesFromXML()
        {
            foreach (var itemGroup in xdoc.Descendants("PageImageContentList"))
            {
                var lstImgCont = from img in itemGroup.Descendants("ImageContent")
                                 select new LorraRio.Books.BookModels.ImageContent
                                 {
                                     Id = img.Element("Id").Value,
                                     ImgUri = img.Element("ImgUri").Value,
                                     Calce = img.Element("Calce").Value,
                                     ImgThumbnail = img.Element("ImgThumbUri").Value
                                 };
                lstFileImages.Add(lstImgCont);
            }
        }

        /// <summary>
        /// Maps each TeacherGuide element to a TeacherContent with five sections, each read from
        /// the first matching descendant's Id, Title, IsSubtitle and ParagraphText. If any of these
        /// is missing, First throws and the catch returns an empty TeacherContent for that guide
        /// only. The Select is deferred, so this runs again on every ElementAt.
        /// </summary>
        private void LoadTeacherFromXML()
        {
            lstTeacherContent = xdoc.Descendants("TeacherGuide").Select(teachersguide =>
            {
                try
                {
                    return new LorraRio.Books.BookModels.TeacherContent()
                    {
                        Standards = new LorraRio.Books.BookModels.ContentText(
                          teachersguide.Descendants("Standards").Elements("Id").First().Value,
                         teachersguide.Descendants("Standards").Elements("Title").First().Value,
                         teachersguide.Descendants("Standards").Elements("IsSubtitle").First().Value,
                         teachersguide.Descendants("Standards").Elements("ParagraphText").First().Value),
                        Concepts = new LorraRio.Books.BookModels.ContentText(
                         teachersguide.Descendants("Concepts").Elements("Id").First().Value,
                         teachersguide.Descendants("Concepts").Elements("Title").First().Value,
                         teachersguide.Descendants("Concepts").Elements("IsSubtitle").First().Value,
                         teachersguide.Descendants("Concepts").Elements("ParagraphText").First().Value),
                        InitialText = new LorraRio.Books.BookModels.ContentText(
                         teachersguide.Descendants("InitialText").Elements("Id").First().Value,
                         teachersguide.Descendants("InitialText").Elements("Title").First().Value,
                         teachersguide.Descendants("InitialText").Elements("IsSubtitle").First().Value,
                         teachersguide.Descendants("InitialText").Elements("ParagraphText").First().Value),
                        DevelopText = new LorraRio.Books.BookModels.ContentText(
                         teachersguide.Descendants("DevelopText").Elements("Id").First().Value,
                         teachersguide.Descendants("DevelopText").Elements("Title").First().Value,
                         teachersguide.Descendants("DevelopText").Elements("IsSubtitle").First().Value,
                         teachersguide.Descendants("DevelopText").Elements("ParagraphText").First().Value),
                        FinalText = new LorraRio.Books.BookModels.ContentText(
                         teachersguide.Descendants("FinalText").Elements("Id").First().Value,
                         teachersguide.Descendants("FinalText").Elements("Title").First().Value,
                         teachersguide.Descendants("FinalText").Elements("IsSubtitle").First().Value,
                         teachersguide.Descendants("FinalText").Elements("ParagraphText").First().Value)
                    };
                }
                catch
                {
                    return new LorraRio.Books.BookModels.TeacherContent();
                }
            });
        }


        /// <summary>
        /// Fills lstAnnotations with the profile notes for this book whose chapter, turned into
        /// text, equals the page's ChapterNumber string. The match is on text: a note in chapter 3
        /// matches "3" but not "03".
        /// </summary>
        private void ReloadNoteList()
        {
            lstAnnotations.Clear();
            foreach (var a in Activity1.ActiveProfile.lstMyAnnotations)
            {
                if (a.BookTitle == this.MyBookMetadata.Title)
                {
                    if (a.BookChapter.ToString() == currentPageSettings.ChapterNumber)
                    {
                        lstAnnotations.Add(a);
                    }
                }
            }
        }


        /// <summary>
        /// Moves the shared font size along 17, 19, 21 and back to 17; any other value is left
        /// unchanged. The activity then restarts with its own Intent, and fontSizeChanged makes
        /// OnCreate reopen the same page and chapter at the new size.
        /// </summary>
        private void SetTextSize()
        {
            if (MainLoadedActivity.currentFontSize == MIN_FONTSIZE)
            {
                MainLoadedActivity.currentFontSize = MainLoadedActivity.currentFontSize + 2;
            }
            else if (MainLoadedActivity.currentFontSize == 19)
            {
                MainLoadedActivity.currentFontSize = MainLoadedActivity.currentFontSize + 2;
            }
            else if (MainLoadedActivity.currentFontSize == MAX_FONTSIZE)
            {
                MainLoadedActivity.currentFontSize = MIN_FONTSIZE;
            }


            MainLoadedActivity.Page = currentPageNumber;
            MainLoadedActivity.Chapter = currentChapterNumber;
            MainLoadedActivity.fontSizeChanged = true;
            Finish();
            StartActivity(Intent);
        }


        /// <summary>
        /// Moves one page forward. From the last page of a chapter it loads the next chapter at
        /// page 0, and on the last page of the last chapter it does nothing. Example: with 12
        /// pages, index 10 goes to 11, and from 11 the next chapter opens if currentChapterNumber
        /// is below NumberBookChapters.
        /// </summary>
        private void LoadNextPage()
        {
            // Forces a garbage collection before a new set of bitmaps and texts is built.
            System.GC.Collect();

            if (currentPageNumber < pageCount-1)
            {
                currentPageNumber = currentPageNumber + 1;
                Toast.MakeText(this, "Next " + (currentPageNumber + 1), ToastLength.Short).Show();
                UpdateCurrentPage();
            }
            else if (currentChapterNumber < NumberBookChapters)
            {
                currentChapterNumber = currentChapterNumber + 1;
                // Same two-digit file naming as in OnCreate: chapter 4 loads 04.xml.
                if (currentChapterNumber <= 9)
                {
                    LoadXML(myBookLocation + "0" + currentChapterNumber.ToString() + ".xml");
                }
                else {
                    LoadXML(myBookLocation + currentChapterNumber.ToString() + ".xml");
                }
                
                // Clearing drops the previous chapter's groups, including those LoadXML has just
                // added, before the loaders rebuild every collection from the new xdoc.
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
                // The limit is taken from the new chapter's page settings before the page is
                // drawn.
                pageCount = lstpageSettings.Count();
                UpdateCurrentPage();
            }
        }

        /// <summary>
        /// Moves one page back. From page 0 it loads the previous chapter and shows its last page;
        /// on page 0 of chapter 1 it does nothing.
        /// </summary>
        private void LoadPreviousPage()
        {
            System.GC.Collect();


            if (currentPageNumber < pageCount && currentPageNumber > 0)
            {
                currentPageNumber = currentPageNumber - 1;
                Toast.MakeText(this, "Back " + (currentPageNumber + 1), ToastLength.Short).Show();
                UpdateCurrentPage();
            }
            else if (currentChapterNumber > 1)
            {
                IxveTor.Classes.myParser parser = new IxveTor.Classes.myParser();
                currentChapterNumber = currentChapterNumber - 1;
                // Here the folder goes through ParseForSearch before the file name is added;
                // chapter 5 ends in 05.xml.
                String FullPath = parser.ParseForSearch(myBookLocation, "Ciencia") + (currentChapterNumber <= 9 ? "0" : string.Empty) + currentChapterNumber.ToString() + ".xml";
                LoadXML(FullPath);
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
                pageCount = lstpageSettings.Count();
                // The last page is chosen once pageCount comes from the new chapter: with 8 pages
                // the index becomes 7.
                currentPageNumber = pageCount - 1;
                UpdateCurrentPage();
            }
        }

        /// <summary>
        /// Draws the page at currentPageNumber, and the order matters. Bookmark state is set first.
        /// Next come the per-page slices from every collection, which throw
        /// ArgumentOutOfRangeException if any collection has fewer groups than the index. Then the
        /// gallery list is bound, and finally one layout is filled.
        /// </summary>
        private void UpdateCurrentPage()
        {
            UpdateBookmarksList();
            // The overlay index restarts at the first image of the new page.
            galleryIndex = 0;
            lstCurrentPageContentText = lstFileContentText.ElementAt(currentPageNumber);
            lstCurrentPageRegContentBox = lstFileRegContentBoxes.ElementAt(currentPageNumber);
            currentPageSettings = lstpageSettings.ElementAt(currentPageNumber);
            lstcurrentPageSpContentBox = lstFileSpContentBoxes.ElementAt(currentPageNumber);
            // lstcurrentPageImages is reset from the stored group here, which drops any images a
            // page style added for the previous page.
            lstcurrentPageImages = lstFileImages.ElementAt(currentPageNumber);

            // The gallery list is first bound to the page's own images. The lab, team-work and
            // convergent inserters add box images and bind it again.
            BindlistViewGallery();
            RelativeLayout RegularPage = FindViewById<RelativeLayout>(Resource.Id.regularlayout);
            RelativeLayout AperturaPage = FindViewById<RelativeLayout>(Resource.Id.AperturaPage);
            RelativeLayout LabsPage = FindViewById<RelativeLayout>(Resource.Id.LabsPage);
            RelativeLayout PonderPage = FindViewById<RelativeLayout>(Resource.Id.PonderPage);
            RelativeLayout ActividadesFinalesPage = FindViewById<RelativeLayout>(Resource.Id.ActividadesFinalesPage);
            RelativeLayout Convergente = FindViewById<RelativeLayout>(Resource.Id.Convergente);
            RelativeLayout TrabajoEnEquipo = FindViewById<RelativeLayout>(Resource.Id.TrabajoEnEquipo);
            RelativeLayout ScientificPage = FindViewById<RelativeLayout>(Resource.Id.ScientificPage);

            // All eight layouts are hidden, then the PageStyle text picks one to show and fill.
            // Some styles accept two spellings, and an unknown style leaves the page blank.
            HideEverything();
            if (currentPageSettings.PageStyle == "Apertura")
            {
                AperturaPage.Visibility = ViewStates.Visible;
                InsertImageApertura();
                InsertContentApertura();
            }
            else if (currentPageSettings.PageStyle == "Regular")
            {
                RegularPage.Visibility = ViewStates.Visible;
                InsertContentPage();
                InsertRegularContent();
                InsertSpecialContent();
                InsertImageContent();
            }
            else if (currentPageSettings.PageStyle == "Laboratorio")
            {
                LabsPage.Visibility = ViewStates.Visible;
                InsertLabContent();
            }
            else if (currentPageSettings.PageStyle == "PensamientoCientifico" || currentPageSettings.PageStyle == "Pensamiento cientifico")
            {
                ScientificPage.Visibility = ViewStates.Visible;
                InsertScientificThinking();
            }
            else if (currentPageSettings.PageStyle == "ActividadesFinales" || currentPageSettings.PageStyle == "Actividades finales")
            {
                ActividadesFinalesPage.Visibility = ViewStates.Visible;
                InsertFinalActivities();
            }
            else if (currentPageSettings.PageStyle == "Trabajemos en equipo")
            {
                TrabajoEnEquipo.Visibility = ViewStates.Visible;
                InsertTeamWork();
            }
            else if (currentPageSettings.PageStyle == "Punto convergente")
            {
                Convergente.Visibility = ViewStates.Visible;
                InsterConvergentPoints();
            }
            else if (currentPageSettings.PageStyle == "A reflexionar!")
            {
                PonderPage.Visibility = ViewStates.Visible;
                InsertPonderThis();
            }
        }

        /// <summary>
        /// Hides the eight page layouts so UpdateCurrentPage can show exactly the one that matches
        /// PageStyle.
        /// </summary>
        private void HideEverything()
        {
            RelativeLayout RegularPage = FindViewById<RelativeLayout>(Resource.Id.regularlayout);
            RelativeLayout AperturaPage = FindViewById<RelativeLayout>(Resource.Id.AperturaPage);
            RelativeLayout LabsPage = FindViewById<RelativeLayout>(Resource.Id.LabsPage);
            RelativeLayout PonderPage = FindViewById<RelativeLayout>(Resource.Id.PonderPage);
            RelativeLayout ScientificPage = FindViewById<RelativeLayout>(Resource.Id.ScientificPage);
            RelativeLayout ActividadesFinalesPage = FindViewById<RelativeLayout>(Resource.Id.ActividadesFinalesPage);
            RelativeLayout Convergente = FindViewById<RelativeLayout>(Resource.Id.Convergente);
            RelativeLayout TrabajoEnEquipo = FindViewById<RelativeLayout>(Resource.Id.TrabajoEnEquipo);


            LabsPage.Visibility = ViewStates.Gone;
            AperturaPage.Visibility = ViewStates.Gone;
            PonderPage.Visibility = ViewStates.Gone;
            TrabajoEnEquipo.Visibility = ViewStates.Gone;
            ActividadesFinalesPage.Visibility = ViewStates.Gone;
            Convergente.Visibility = ViewStates.Gone;
            ScientificPage.Visibility = ViewStates.Gone;
            RegularPage.Visibility = ViewStates.Gone;

        }

        /// <summary>
        /// Fills the "A reflexionar!" layout. Image 0's thumbnail is decoded at full resolution.
        /// The first ContentText item gives the page title and first paragraph, and regular boxes 0
        /// to 2 give the three further paragraphs and their titles. The page needs at least one
        /// image, one content item and three regular boxes.
        /// </summary>
        private void InsertPonderThis()
        {
            IxveTor.Classes.myParser Parser = new IxveTor.Classes.myParser();
            Typeface FutigerityTypeface = Typeface.CreateFromAsset(this.Assets, "frutiger-lt-45-light-1361546693.ttf");
            Typeface EurostileTypeface = Typeface.CreateFromAsset(this.Assets, "Eurostile Bold.ttf");

            ImageView image1 = FindViewById<ImageView>(Resource.Id.PonderImage1);
            var imagen1 = lstcurrentPageImages.ElementAt(0);
            var filepath = Parser.ParseForSearch(imagen1.ImgThumbnail, "Ciencia");
            BitmapFactory.Options options = new BitmapFactory.Options();
            options.InSampleSize = 1;
            if (bmp1 != null)
            {
                bmp1.Recycle();
            }
            bmp1 = BitmapFactory.DecodeFile(filepath, options);
            image1.SetImageBitmap(bmp1);
            // imagePonder keeps the tap handler to a single attachment across pages.
            if (!imagePonder)
            {
                imagePonder = true;
                image1.Click += delegate
                {
                    Intent myintent = new Intent(this, typeof(GalleryActivity));
                    myintent.PutExtra("index", "0");
                    Activity1.lstGalleryImages = null;
                    Activity1.lstGalleryImages = lstcurrentPageImages;
                    StartActivity(myintent);
                };
            }

            var otherdata = lstCurrentPageRegContentBox.ElementAt(0).ParagraphText;

            TextView pageTitle = FindViewById<TextView>(Resource.Id.PonderThisTitle);
            pageTitle.Text = lstCurrentPageContentText.ElementAt(0).Title;
            pageTitle.TextFormatted = Html.FromHtml(Parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).Title, "Ciencia"));
            pageTitle.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);

            TextView paragraph1 = FindViewById<TextView>(Resource.Id.PonderThisParagraph);
            paragraph1.TextFormatted = Html.FromHtml(Parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, "Ciencia"));
            paragraph1.SetTypeface(FutigerityTypeface, TypefaceStyle.Normal);
            paragraph1.SetTextIsSelectable(true);
            paragraph1.SetTextSize(Android.Util.ComplexUnitType.Sp, MainLoadedActivity.currentFontSize);


            TextView paragraph2 = FindViewById<TextView>(Resource.Id.PonderThisParagraph2);
            TextView paragraph3 = FindViewById<TextView>(Resource.Id.PonderThisParagraph3);
            TextView paragraph4 = FindViewById<TextView>(Resource.Id.PonderThisParagraph4);

            // All four paragraphs follow the user's font size.
            paragraph2.SetTextSize(Android.Util.ComplexUnitType.Sp, MainLoadedActivity.currentFontSize);
            paragraph3.SetTextSize(Android.Util.ComplexUnitType.Sp, MainLoadedActivity.currentFontSize);
            paragraph4.SetTextSize(Android.Util.ComplexUnitType.Sp, MainLoadedActivity.currentFontSize);

            paragraph2.TextFormatted = Html.FromHtml(Parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt(0).ParagraphText, "Ciencia"));
            paragraph3.TextFormatted = Html.FromHtml(Parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt(1).ParagraphText, "Ciencia"));
            paragraph4.TextFormatted = Html.FromHtml(Parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt(2).ParagraphText, "Ciencia"));

            paragraph2.SetTypeface(FutigerityTypeface, TypefaceStyle.Normal);
            paragraph3.SetTypeface(FutigerityTypeface, TypefaceStyle.Normal);
            paragraph4.SetTypeface(FutigerityTypeface, TypefaceStyle.Normal);

            paragraph2.SetTextIsSelectable(true);
            paragraph3.SetTextIsSelectable(true);
            paragraph4.SetTextIsSelectable(true);

            TextView Title = FindViewById<TextView>(Resource.Id.PonderTitle);
            Title.TextFormatted = Html.FromHtml(Parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt(0).Subtitle, "Ciencia"));
            Title.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);

            TextView Title2 = FindViewById<TextView>(Resource.Id.PonderTitle2);
            Title2.TextFormatted = Html.FromHtml(Parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt(1).Title, "Ciencia"));
            Title2.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);

            TextView Title3 = FindViewById<TextView>(Resource.Id.PonderTitle3);
            Title3.TextFormatted = Html.FromHtml(Parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt(2).Subtitle, "Ciencia"));
            Title3.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);

            // The bottom corner repeats the page title and title letter from the page settings.
            TextView chapterpageOndownSide = FindViewById<TextView>(Resource.Id.PonderThink_BottomLeft_PageNumber);
            chapterpageOndownSide.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);
            chapterpageOndownSide.Text = currentPageSettings.PageTitle;

            TextView letraRojoOndownSide = FindViewById<TextView>(Resource.Id.PonderThink_BottomLeft_TitleLetter);
            letraRojoOndownSide.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);
            letraRojoOndownSide.Text = currentPageSettings.TitleLetter;

            TextView PonderTitle = FindViewById<TextView>(Resource.Id.PonderTitle);
            PonderTitle.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);
            PonderTitle.Text = lstCurrentPageRegContentBox.ElementAt(0).Title;

            TextView PonderTitleOndown = FindViewById<TextView>(Resource.Id.PonderThink_BottomLeft_Title);
            PonderTitleOndown.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);
            PonderTitleOndown.Text = lstCurrentPageRegContentBox.ElementAt(0).Subtitle;

            TextView LetraRojo = FindViewById<TextView>(Resource.Id.PonderThink_Top_TitleLetter);
            LetraRojo.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);
            LetraRojo.Text = lstCurrentPageRegContentBox.ElementAt(0).LetraTitulo;
            LetraRojo.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);
            LetraRojo.Text = lstCurrentPageRegContentBox.ElementAt(0).LetraTitulo;
        }

        /// <summary>
        /// Refreshes only the special-box slice for currentPageNumber; UpdateCurrentPage sets this
        /// field together with the others.
        /// </summary>
        private void UpdateRegularContentPages()
        {
            lstcurrentPageSpContentBox = lstFileSpContentBoxes.ElementAt(currentPageNumber);
        }




        /// <summary>
        /// Fills the Laboratorio layout with three images and five regular boxes. Image 1 shows the
        /// page's first thumbnail, while images 2 and 3 come from ImgUri1 and ImgUri2 of the second
        /// special box and are added to lstcurrentPageImages. The page needs one image, two special
        /// boxes and five regular boxes.
        /// </summary>
        private void InsertLabContent()
        {
            IxveTor.Classes.myParser Parser = new IxveTor.Classes.myParser();
            Typeface FutigerityTypeface = Typeface.CreateFromAsset(this.Assets, "frutiger-lt-45-light-1361546693.ttf");
            Typeface EurostileTypeface = Typeface.CreateFromAsset(this.Assets, "Eurostile Bold.ttf");

            ImageView image1 = FindViewById<ImageView>(Resource.Id.LabImage1);
            if (bmp1 != null)
            {
                bmp1.Recycle();
            }
            bmp1 = null;
            var imagen1 = lstcurrentPageImages.ElementAt(0);
            var filepath = Parser.ParseForSearch(imagen1.ImgThumbnail, "Ciencia");
            BitmapFactory.Options options = new BitmapFactory.Options();
            // A sample size of 2 decodes at half width and height: a 2000 by 1500 file becomes
            // 1000 by 750, a quarter of the memory.
            options.InSampleSize = 2;
            bmp1 = BitmapFactory.DecodeFile(filepath, options);
            image1.SetImageBitmap(bmp1);

            if (!ImageLab1)
            {
                ImageLab1 = true;
                image1.Click += delegate
                {
                    Intent myintent = new Intent(this, typeof(GalleryActivity));
                    myintent.PutExtra("index", "0");
                    Activity1.lstGalleryImages = null;
                    Activity1.lstGalleryImages = lstcurrentPageImages;
                    StartActivity(myintent);
                };
            }

            ImageView image2 = FindViewById<ImageView>(Resource.Id.LabImage2);
            if (bmp2 != null)
            {
                bmp2.Recycle();
            }
            LorraRio.Books.BookModels.SpContentBox datamain = lstcurrentPageSpContentBox.ElementAt(0);
            TextView Body = FindViewById<TextView>(Resource.Id.LabTextStyle);
            Body.TextFormatted = Html.FromHtml(Parser.ParseForSearch(datamain.ParagraphText, "Ciencia"));
            Body.SetTextSize(Android.Util.ComplexUnitType.Sp, MainLoadedActivity.currentFontSize);
            Body.SetTextIsSelectable(true);
            Body.SetTypeface(FutigerityTypeface, TypefaceStyle.Normal);
            TextView Titulo = FindViewById<TextView>(Resource.Id.Labtitle);
            Titulo.TextFormatted = Html.FromHtml(Parser.ParseForSearch(datamain.Title, "Ciencia"));
            Titulo.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);
            var imagenimg2 = lstcurrentPageSpContentBox.ElementAt(1);
            filepath = Parser.ParseForSearch(imagenimg2.ImgUri1, "Ciencia");
            LorraRio.Books.BookModels.ImageContent img = new LorraRio.Books.BookModels.ImageContent()
            {
                ImgUri = imagenimg2.ImgUri1,
                Calce = imagenimg2.Calce1
            };
            // Concat is lazy and returns a new sequence, so the field has to be reassigned. With
            // one page image, the list then holds the page image, ImgUri1 and ImgUri2 at indexes
            // 0, 1 and 2, the indexes the three tap handlers pass to GalleryActivity.
            lstcurrentPageImages = lstcurrentPageImages.Concat(new LorraRio.Books.BookModels.ImageContent[] { img });

            if (!ImageLab2)
            {
                ImageLab2 = true;
                image2.Click += delegate
                {
                    Intent myintent = new Intent(this, typeof(GalleryActivity));
                    myintent.PutExtra("index", "1");
                    Activity1.lstGalleryImages = null;
                    Activity1.lstGalleryImages = lstcurrentPageImages;
                    StartActivity(myintent);
                };
            }

            bmp2 = null;
            bmp2 = BitmapFactory.DecodeFile(filepath, options);
            image2.SetImageBitmap(bmp2);

            ImageView image3 = FindViewById<ImageView>(Resource.Id.LabImage3);
            if (bmp3 != null)
            {
                bmp3.Recycle();
            }
            bmp3 = null;
            filepath = Parser.ParseForSearch(imagenimg2.ImgUri2, "Ciencia");
            bmp3 = BitmapFactory.DecodeFile(filepath, options);
            image3.SetImageBitmap(bmp3);
            if (!ImageLab3)
            {
                ImageLab3 = true;
                image3.Click += delegate
                {
                    Intent myintent = new Intent(this, typeof(GalleryActivity));
                    myintent.PutExtra("index", "2");
                    Activity1.lstGalleryImages = null;
                    Activity1.lstGalleryImages = lstcurrentPageImages;
                    StartActivity(myintent);
                };
            }

            LorraRio.Books.BookModels.ImageContent img2 = new LorraRio.Books.BookModels.ImageContent()
            {
                ImgUri = imagenimg2.ImgUri2,
                Calce = imagenimg2.Calce2
            };
            lstcurrentPageImages = lstcurrentPageImages.Concat(new LorraRio.Books.BookModels.ImageContent[] { img2 });
            // Rebinding lets the gallery list show the two added box images.
            BindlistViewGallery();

            TextView LabTextStyle = FindViewById<TextView>(Resource.Id.LabTextStyle);
            LabTextStyle.SetTypeface(FutigerityTypeface, TypefaceStyle.Normal);
            LabTextStyle.TextFormatted = Html.FromHtml(Parser.ParseForSearch(imagenimg2.ParagraphText, "Ciencia"));
            LabTextStyle.SetTextIsSelectable(true);
            TextView LabCalce1 = FindViewById<TextView>(Resource.Id.LabCalce1);
            LabCalce1.TextFormatted = Html.FromHtml(Parser.ParseForSearch(imagenimg2.Calce1, "Ciencia"));
            LabCalce1.SetTypeface(FutigerityTypeface, TypefaceStyle.Normal);

            TextView LabCalce2 = FindViewById<TextView>(Resource.Id.LabCalce2);
            LabCalce2.TextFormatted = Html.FromHtml(Parser.ParseForSearch(imagenimg2.Calce2, "Ciencia"));
            LabCalce2.SetTypeface(FutigerityTypeface, TypefaceStyle.Normal);
            // Boxes 0 to 3 fill the four titled paragraph blocks; box 4 fills the footer with its
            // letter, title and paragraph.
            LorraRio.Books.BookModels.RegContentBox dataRg1 = lstCurrentPageRegContentBox.ElementAt(0);
            LorraRio.Books.BookModels.RegContentBox dataRg2 = lstCurrentPageRegContentBox.ElementAt(1);
            LorraRio.Books.BookModels.RegContentBox dataRg3 = lstCurrentPageRegContentBox.ElementAt(2);
            LorraRio.Books.BookModels.RegContentBox dataRg4 = lstCurrentPageRegContentBox.ElementAt(3);
            LorraRio.Books.BookModels.RegContentBox dataRg5 = lstCurrentPageRegContentBox.ElementAt(4);
            TextView rgTitle1 = FindViewById<TextView>(Resource.Id.RgTitle1);
            rgTitle1.TextFormatted = Html.FromHtml(Parser.ParseForSearch(dataRg1.Title, "Ciencia"));
            rgTitle1.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);

            TextView rgParagraph1 = FindViewById<TextView>(Resource.Id.RgParagraph1);
            rgParagraph1.SetTextSize(Android.Util.ComplexUnitType.Sp, MainLoadedActivity.currentFontSize);
            rgParagraph1.SetTypeface(FutigerityTypeface, TypefaceStyle.Normal);
            rgParagraph1.TextFormatted = Html.FromHtml(Parser.ParseForSearch(dataRg1.ParagraphText, "Ciencia"));
            rgParagraph1.SetTextIsSelectable(true);


            TextView rgTitle2 = FindViewById<TextView>(Resource.Id.RGTitle2);
            rgTitle2.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);
            rgTitle2.TextFormatted = Html.FromHtml(Parser.ParseForSearch(dataRg2.Title, "Ciencia"));

            TextView rgParagraph2 = FindViewById<TextView>(Resource.Id.RGParagraph2);
            rgParagraph2.SetTypeface(FutigerityTypeface, TypefaceStyle.Normal);
            rgParagraph2.TextFormatted = Html.FromHtml(Parser.ParseForSearch(dataRg2.ParagraphText, "Ciencia"));
            rgParagraph2.SetTextSize(Android.Util.ComplexUnitType.Sp, MainLoadedActivity.currentFontSize);
            rgParagraph2.SetTextIsSelectable(true);


            TextView rgTitle3 = FindViewById<TextView>(Resource.Id.RgTitle3);
            rgTitle3.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);
            rgTitle3.TextFormatted = Html.FromHtml(Parser.ParseForSearch(dataRg3.Title, "Ciencia"));

            TextView rgParagraph3 = FindViewById<TextView>(Resource.Id.RgParagraph3);
            rgParagraph3.SetTypeface(FutigerityTypeface, TypefaceStyle.Normal);
            rgParagraph3.TextFormatted = Html.FromHtml(Parser.ParseForSearch(dataRg3.ParagraphText, "Ciencia"));
            rgParagraph3.SetTextSize(Android.Util.ComplexUnitType.Sp, MainLoadedActivity.currentFontSize);
            rgParagraph3.SetTextIsSelectable(true);


            TextView rgTitle4 = FindViewById<TextView>(Resource.Id.RgTitle4);
            rgTitle4.TextFormatted = Html.FromHtml(Parser.ParseForSearch(dataRg4.Title, "Ciencia"));
            rgTitle4.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);

            TextView rgParagraph4 = FindViewById<TextView>(Resource.Id.RgParagraph4);
            rgParagraph4.TextFormatted = Html.FromHtml(Parser.ParseForSearch(dataRg4.ParagraphText, "Ciencia"));
            rgParagraph4.SetTypeface(FutigerityTypeface, TypefaceStyle.Normal);
            rgParagraph4.SetTextSize(Android.Util.ComplexUnitType.Sp, MainLoadedActivity.currentFontSize);
            rgParagraph4.SetTextIsSelectable(true);

            TextView TitleFoot = FindViewById<TextView>(Resource.Id.LabTitleBottom);
            TitleFoot.Text = dataRg5.LetraTitulo;
            TitleFoot.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);

            TextView SubTitleFoot = FindViewById<TextView>(Resource.Id.LabSubTitleBottom);
            SubTitleFoot.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);
            SubTitleFoot.Text = dataRg5.Title;
            TextView parrafoFoot = FindViewById<TextView>(Resource.Id.LabParagraphBottom);
            parrafoFoot.TextFormatted = Html.FromHtml(Parser.ParseForSearch(dataRg5.ParagraphText, "Ciencia"));
            parrafoFoot.SetTypeface(FutigerityTypeface, TypefaceStyle.Normal);
            parrafoFoot.SetTextSize(Android.Util.ComplexUnitType.Sp, MainLoadedActivity.currentFontSize);
            parrafoFoot.SetTextIsSelectable(true);



            // The page title and title letter label the page corners.
            TextView letras = FindViewById<TextView>(Resource.Id.LabLetter);
            letras.Text = currentPageSettings.PageTitle;
            letras.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);

            TextView bottomLetters = FindViewById<TextView>(Resource.Id.LabBottomLetters);
            bottomLetters.Text = currentPageSettings.TitleLetter;
            bottomLetters.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);

        }


        /// <summary>
        /// Fills the scientific-thinking layout from image 0's thumbnail at half resolution and
        /// regular boxes 0 to 4. Box 0 is a titled paragraph, and boxes 1 to 4 are blocks with
        /// letter, title and paragraph. No image, or fewer than five regular boxes, makes ElementAt
        /// throw.
        /// </summary>
        private void InsertScientificThinking()
        {


            IxveTor.Classes.myParser Parser = new IxveTor.Classes.myParser();
            ImageView image1 = FindViewById<ImageView>(Resource.Id.ScientificImage1);
            Typeface FutigerityTypeface = Typeface.CreateFromAsset(this.Assets, "frutiger-lt-45-light-1361546693.ttf");
            Typeface EurostileTypeface = Typeface.CreateFromAsset(this.Assets, "Eurostile Bold.ttf");
            if (bmp1 != null)
            {
                bmp1.Recycle();
            }
            bmp1 = null;
            var imagen1 = lstcurrentPageImages.ElementAt(0);
            var filepath = Parser.ParseForSearch(imagen1.ImgThumbnail, "Ciencia");
            BitmapFactory.Options options = new BitmapFactory.Options();
            options.InSampleSize = 2;
            bmp1 = BitmapFactory.DecodeFile(filepath, options);
            image1.SetImageBitmap(bmp1);
            // imageSci keeps the tap handler to a single attachment across pages.
            if (!imageSci)
            {
                imageSci = true;
                image1.Click += delegate
                {
                    Intent myintent = new Intent(this, typeof(GalleryActivity));
                    myintent.PutExtra("index", "0");
                    Activity1.lstGalleryImages = null;
                    Activity1.lstGalleryImages = lstcurrentPageImages;
                    StartActivity(myintent);
                };
            }

            LorraRio.Books.BookModels.RegContentBox dataRg1 = lstCurrentPageRegContentBox.ElementAt(0);
            TextView title = FindViewById<TextView>(Resource.Id.ScientificTitle);
            title.Text = dataRg1.Title;
            title.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);

            TextView RGparagraph = FindViewById<TextView>(Resource.Id.ScientificPageRGparagraph);
            RGparagraph.SetTextSize(Android.Util.ComplexUnitType.Sp, MainLoadedActivity.currentFontSize);
            RGparagraph.TextFormatted = Html.FromHtml(Parser.ParseForSearch(dataRg1.ParagraphText, "Ciencia"));
            RGparagraph.SetTypeface(FutigerityTypeface, TypefaceStyle.Normal);
            RGparagraph.SetTextIsSelectable(true);

            LorraRio.Books.BookModels.RegContentBox dataRg2 = lstCurrentPageRegContentBox.ElementAt(1);
            TextView scientificThinkingTitle = FindViewById<TextView>(Resource.Id.ScientificThinkingTitle);
            scientificThinkingTitle.Text = dataRg2.Title;
            scientificThinkingTitle.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);


            TextView letrasRoja = FindViewById<TextView>(Resource.Id.ScientificThinkingtitleletter);
            letrasRoja.Text = dataRg2.LetraTitulo;
            letrasRoja.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);

            TextView parra2 = FindViewById<TextView>(Resource.Id.ScientificThinkingParagraph);
            parra2.TextFormatted = Html.FromHtml(Parser.ParseForSearch(dataRg2.ParagraphText, "Ciencia"));
            parra2.SetTextIsSelectable(true);
            parra2.SetTypeface(FutigerityTypeface, TypefaceStyle.Normal);
            parra2.SetTextSize(Android.Util.ComplexUnitType.Sp, MainLoadedActivity.currentFontSize);



            LorraRio.Books.BookModels.RegContentBox dataRg3 = lstCurrentPageRegContentBox.ElementAt(2);
            TextView ScientificIntro = FindViewById<TextView>(Resource.Id.ScientificThinkingTitle_intro);
            ScientificIntro.Text = dataRg3.Title;
            ScientificIntro.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);


            TextView ScientificIntroTitleLetter = FindViewById<TextView>(Resource.Id.ScientificThinkingtitleletter_intro);
            ScientificIntroTitleLetter.Text = dataRg3.LetraTitulo;
            ScientificIntroTitleLetter.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);
            TextView ScientificIntroParagraph = FindViewById<TextView>(Resource.Id.ScientificThinkingParagraph_intro);
            ScientificIntroParagraph.TextFormatted = Html.FromHtml(Parser.ParseForSearch(dataRg3.ParagraphText, "Ciencia"));
            ScientificIntroParagraph.SetTextIsSelectable(true);
            ScientificIntroParagraph.SetTypeface(FutigerityTypeface, TypefaceStyle.Normal);
            ScientificIntroParagraph.SetTextSize(Android.Util.ComplexUnitType.Sp, MainLoadedActivity.currentFontSize);

            LorraRio.Books.BookModels.RegContentBox dataRg4 = lstCurrentPageRegContentBox.ElementAt(3);
            TextView letterT = FindViewById<TextView>(Resource.Id.ScientificThinking_BottomBlock__Title_letter);
            TextView blockTitle = FindViewById<TextView>(Resource.Id.ScientificThinking_BottomBlock__Title);
            TextView scientificThinkingBlockBottomParagraph = FindViewById<TextView>(Resource.Id.scientificThinkingBlockBottomParagraph);
            // As in the boxes above, LetraTitulo goes into the letter view and Title into the
            // title view.
            letterT.Text = dataRg4.LetraTitulo;
            blockTitle.Text = dataRg4.Title;
            scientificThinkingBlockBottomParagraph.TextFormatted = Html.FromHtml(Parser.ParseForSearch(dataRg4.ParagraphText, "Ciencia"));
            scientificThinkingBlockBottomParagraph.SetTextIsSelectable(true);
            scientificThinkingBlockBottomParagraph.SetTypeface(FutigerityTypeface, TypefaceStyle.Normal);
            blockTitle.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);
            letterT.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);
            scientificThinkingBlockBottomParagraph.SetTextSize(Android.Util.ComplexUnitType.Sp, MainLoadedActivity.currentFontSize);



            LorraRio.Books.BookModels.RegContentBox dataRg5 = lstCurrentPageRegContentBox.ElementAt(4);
            TextView scientificThinkingBlockFoot = FindViewById<TextView>(Resource.Id.ScientificThinking_BottomBlock_Title);
            TextView scientificThinkingBlockFootLetter = FindViewById<TextView>(Resource.Id.ScientificThinking_BottomBlock_Title_letter);
            TextView scientificThinkingBlockFootParagraph = FindViewById<TextView>(Resource.Id.ScientificThinking_BottomBlockParagraph);
            scientificThinkingBlockFoot.Text = dataRg5.Title;
            scientificThinkingBlockFootLetter.Text = dataRg5.LetraTitulo;
            scientificThinkingBlockFootParagraph.TextFormatted = Html.FromHtml(Parser.ParseForSearch(dataRg5.ParagraphText, "Ciencia"));
            scientificThinkingBlockFootParagraph.SetTextIsSelectable(true);
            scientificThinkingBlockFootParagraph.SetTypeface(FutigerityTypeface, TypefaceStyle.Normal);
            scientificThinkingBlockFoot.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);
            scientificThinkingBlockFootLetter.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);
            scientificThinkingBlockFootParagraph.SetTextSize(Android.Util.ComplexUnitType.Sp, MainLoadedActivity.currentFontSize);


            // Corner labels come from the page settings, as on the other page styles.
            TextView letras = FindViewById<TextView>(Resource.Id.chapterpage);
            TextView bottomLetters = FindViewById<TextView>(Resource.Id.letterred);
            letras.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);
            bottomLetters.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);
            letras.Text = currentPageSettings.PageTitle;
            bottomLetters.Text = currentPageSettings.TitleLetter;
        }

        /// <summary>
        /// Shows the full ImgUri of image 0 at half resolution and the first ContentText paragraph,
        /// whose img tags load through GetDrawable, together with the page letter and title. No tap
        /// handler is attached to the image here.
        /// </summary>
        private void InsertFinalActivities()
        {
            IxveTor.Classes.myParser Parser = new IxveTor.Classes.myParser();
            Typeface FutigerityTypeface = Typeface.CreateFromAsset(this.Assets, "frutiger-lt-45-light-1361546693.ttf");
            Typeface EurostileTypeface = Typeface.CreateFromAsset(this.Assets, "Eurostile Bold.ttf");

            ImageView image1 = FindViewById<ImageView>(Resource.Id.BottomImage);
            BitmapFactory.Options options = new BitmapFactory.Options();
            options.InSampleSize = 2;
            if (bmp1 != null)
            {
                bmp1.Recycle();
            }
            bmp1 = null;
            var imagen1 = lstcurrentPageImages.ElementAt(0);
            var filepath = Parser.ParseForSearch(imagen1.ImgUri, "Ciencia");
            bmp1 = BitmapFactory.DecodeFile(filepath, options);
            image1.SetImageBitmap(bmp1);

            TextView actividadesParagraph = FindViewById<TextView>(Resource.Id.ActividadesFinalesParagraph);
            actividadesParagraph.SetTypeface(FutigerityTypeface, TypefaceStyle.Normal);
            string title = Parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, "Ciencia");
            actividadesParagraph.TextFormatted = Html.FromHtml(title, this, null);
            actividadesParagraph.SetTextIsSelectable(true);
            actividadesParagraph.SetTextSize(Android.Util.ComplexUnitType.Sp, MainLoadedActivity.currentFontSize);
            TextView actividadesLetter = FindViewById<TextView>(Resource.Id.ActivityPage_Letter);
            actividadesLetter.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);
            actividadesLetter.Text = currentPageSettings.TitleLetter;

            TextView actividadesTitle = FindViewById<TextView>(Resource.Id.ActivityPage_Right_Language);
            actividadesTitle.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);
            actividadesTitle.Text = currentPageSettings.PageTitle;
        }

        /// <summary>
        /// Fills the "Trabajemos en equipo" layout from image 0, the first regular box, the first
        /// content item and special boxes 0 to 2. Its three images open the overlay inside this
        /// activity rather than GalleryActivity: image 0 at galleryIndex 0, the first special box's
        /// ImgUri1 at 1 and the third box's ImgUri1 at 2. With one page image, those indexes match
        /// the images added below.
        /// </summary>
        private void InsertTeamWork()
        {

            Typeface FutigerityTypeface = Typeface.CreateFromAsset(this.Assets, "frutiger-lt-45-light-1361546693.ttf");
            Typeface EurostileTypeface = Typeface.CreateFromAsset(this.Assets, "Eurostile Bold.ttf");

            RelativeLayout GalleryLayout = FindViewById<RelativeLayout>(Resource.Id.GalleryLayout);
            ImageView GalleryImageView = FindViewById<ImageView>(Resource.Id.GalleryImageView);
            RelativeLayout Arrows = FindViewById<RelativeLayout>(Resource.Id.ArrowsBack);
            TextView CalceGallery = FindViewById<TextView>(Resource.Id.CalceGallery);
            IxveTor.Classes.myParser parser = new IxveTor.Classes.myParser();
            BitmapFactory.Options options = new BitmapFactory.Options();
            options.InSampleSize = 2;
            var b1 = lstcurrentPageImages.ElementAt(0);
            ImageView image1 = FindViewById<ImageView>(Resource.Id.TeamWorkImage1);
            if (bmp1 != null)
            {
                bmp1.Recycle();
            }
            bmp1 = null;
            string filepath = parser.ParseForSearch(b1.ImgUri, "Ciencia");
            bmp1 = BitmapFactory.DecodeFile(filepath, options);
            image1.SetImageBitmap(bmp1);
            image1.Click += delegate
            {
                Arrows.Visibility = ViewStates.Gone;
                galleryIndex = 0;
                GalleryLayout.Visibility = ViewStates.Visible;
                var galleryImg = lstcurrentPageImages.ElementAt(galleryIndex);
                // Overlay images are decoded from the full ImgUri, not the thumbnail.
                var galleryfilepath = parser.ParseForSearch(galleryImg.ImgUri, string.Empty);
                if (tmpBmp != null)
                {
                    tmpBmp.Recycle();
                }
                tmpBmp = null;
                BitmapFactory.Options options2 = new BitmapFactory.Options();
                options.InSampleSize = 1;
                tmpBmp = BitmapFactory.DecodeFile(galleryfilepath, options2);
                GalleryImageView.SetImageBitmap(tmpBmp);
                CalceGallery.Text = galleryImg.Calce;
            };
            var dataRg1 = lstCurrentPageRegContentBox.ElementAt(0);
            TextView parra1 = FindViewById<TextView>(Resource.Id.TeamTitleParagraph);
            parra1.SetTypeface(FutigerityTypeface, TypefaceStyle.Normal);
            parra1.SetTextIsSelectable(true);
            parra1.SetTextSize(Android.Util.ComplexUnitType.Sp, MainLoadedActivity.currentFontSize);
            parra1.TextFormatted = Html.FromHtml(parser.ParseForSearch(dataRg1.ParagraphText, "Ciencia"));
            TextView title = FindViewById<TextView>(Resource.Id.TeamTitle);
            title.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);
            title.Text = dataRg1.Title;

            var dataContent = lstCurrentPageContentText.ElementAt(0);
            TextView ContentParagraph = FindViewById<TextView>(Resource.Id.WorkTeamParagraph);
            ContentParagraph.SetTypeface(FutigerityTypeface, TypefaceStyle.Normal);
            ContentParagraph.TextFormatted = Html.FromHtml(parser.ParseForSearch(dataContent.ParagraphText, "Ciencia"));
            ContentParagraph.SetTextSize(Android.Util.ComplexUnitType.Sp, MainLoadedActivity.currentFontSize);
            ContentParagraph.SetTextIsSelectable(true);
            TextView ContentTitle = FindViewById<TextView>(Resource.Id.WorkTeamTitle);
            ContentTitle.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);
            ContentTitle.Text = dataContent.Title;

            var dataSP1 = lstcurrentPageSpContentBox.ElementAt(0);
            ImageView image2 = FindViewById<ImageView>(Resource.Id.TeamImage_Left);
            TextView SP1Paragraph = FindViewById<TextView>(Resource.Id.TeamPages_left_paragraph);
            TextView SP1Title = FindViewById<TextView>(Resource.Id.TeamPages_left_title);
            TextView SP1Letter = FindViewById<TextView>(Resource.Id.TeamPages_Left_Letter);
            SP1Paragraph.SetTypeface(FutigerityTypeface, TypefaceStyle.Normal);
            SP1Title.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);
            SP1Letter.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);
            SP1Paragraph.SetTextSize(Android.Util.ComplexUnitType.Sp, MainLoadedActivity.currentFontSize);

            SP1Paragraph.TextFormatted = Html.FromHtml(parser.ParseForSearch(dataSP1.ParagraphText, "Ciencia"));
            SP1Title.TextFormatted = Html.FromHtml(parser.ParseForSearch(dataSP1.Title, "Ciencia"));
            SP1Letter.Text = dataSP1.LetraTitulo;
            SP1Paragraph.SetTextIsSelectable(true);
            SP1Paragraph.SetTextSize(Android.Util.ComplexUnitType.Sp, MainLoadedActivity.currentFontSize);
            if (bmp2 != null)
            {
                bmp2.Recycle();
            }
            bmp2 = null;
            string filepath2 = parser.ParseForSearch(dataSP1.ImgUri1, "Ciencia");
            bmp2 = BitmapFactory.DecodeFile(filepath2, options);
            image2.SetImageBitmap(bmp2);
            image2.Click += delegate
            {
                Arrows.Visibility = ViewStates.Gone;
                galleryIndex = 1;
                GalleryLayout.Visibility = ViewStates.Visible;
                var img1 = lstcurrentPageImages.ElementAt(galleryIndex);
                var galleryfilepath = parser.ParseForSearch(img1.ImgUri, string.Empty);
                if (tmpBmp != null)
                {
                    tmpBmp.Recycle();
                }
                tmpBmp = null;

                BitmapFactory.Options options2 = new BitmapFactory.Options();
                options.InSampleSize = 1;
                tmpBmp = BitmapFactory.DecodeFile(galleryfilepath, options2);
                GalleryImageView.SetImageBitmap(tmpBmp);
                CalceGallery.Text = img1.Calce;
            };
            var content1 = new LorraRio.Books.BookModels.ImageContent()
            {
                ImgUri = dataSP1.ImgUri1,
                Calce = dataSP1.Calce1
            };
            // Adding the box image gives it index 1 when the page has one image of its own, the
            // index this view's handler opens.
            lstcurrentPageImages = lstcurrentPageImages.Concat(new LorraRio.Books.BookModels.ImageContent[] { content1 });

            // The second special box supplies only text; no image is taken from it.
            var dataSP2 = lstcurrentPageSpContentBox.ElementAt(1);
            TextView SP1left2 = FindViewById<TextView>(Resource.Id.TeamSide_left_paragraph);
            SP1left2.SetTypeface(FutigerityTypeface, TypefaceStyle.Normal);
            SP1left2.SetTextSize(Android.Util.ComplexUnitType.Sp, MainLoadedActivity.currentFontSize);
            SP1left2.TextFormatted = Html.FromHtml(parser.ParseForSearch(dataSP2.ParagraphText, "Ciencia"));
            SP1left2.SetTextIsSelectable(true);
            SP1left2.SetTextSize(Android.Util.ComplexUnitType.Sp, MainLoadedActivity.currentFontSize);
            TextView SP2left2 = FindViewById<TextView>(Resource.Id.TeamSide_left_title);
            TextView LetterSP2 = FindViewById<TextView>(Resource.Id.TeamSide_left_letter);
            SP2left2.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);
            LetterSP2.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);
            SP2left2.Text = dataSP2.Title;
            LetterSP2.Text = dataSP2.LetraTitulo;

            var dataSP3 = lstcurrentPageSpContentBox.ElementAt(2);
            TextView SP3Title = FindViewById<TextView>(Resource.Id.TeamSide_left_MiddleLetter);
            TextView SP3Letter = FindViewById<TextView>(Resource.Id.TeamSide_left_MiddleTitle);
            ImageView image3 = FindViewById<ImageView>(Resource.Id.imagen3zona3partefinal);
            SP3Title.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);
            SP3Letter.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);
            SP3Title.Text = dataSP3.Title;
            SP3Letter.Text = dataSP3.LetraTitulo;

            if (bmp3 != null)
            {
                bmp3.Recycle();
            }
            bmp3 = null;
            string filepath3 = parser.ParseForSearch(dataSP3.ImgUri1, "Ciencia");
            bmp3 = BitmapFactory.DecodeFile(filepath3, options);
            image3.SetImageBitmap(bmp3);
            image3.Click += delegate
            {
                Arrows.Visibility = ViewStates.Gone;
                galleryIndex = 2;
                GalleryLayout.Visibility = ViewStates.Visible;
                var galleryImg = lstcurrentPageImages.ElementAt(galleryIndex);
                var galleryfilepath = parser.ParseForSearch(galleryImg.ImgUri, string.Empty);
                if (tmpBmp != null)
                {
                    tmpBmp.Recycle();
                }
                tmpBmp = null;

                BitmapFactory.Options options2 = new BitmapFactory.Options();
                options.InSampleSize = 1;
                tmpBmp = BitmapFactory.DecodeFile(galleryfilepath, options2);
                GalleryImageView.SetImageBitmap(tmpBmp);
                CalceGallery.Text = galleryImg.Calce;
            };
            LorraRio.Books.BookModels.ImageContent content2 = new LorraRio.Books.BookModels.ImageContent()
            {
                ImgUri = dataSP3.ImgUri1,
                Calce = dataSP3.Calce1
            };
            // The third box's image follows at index 2, then the list is rebound so the gallery
            // list shows both added images.
            lstcurrentPageImages = lstcurrentPageImages.Concat(new LorraRio.Books.BookModels.ImageContent[] { content2 });
            BindlistViewGallery();


            // Bottom-left labels repeat the page title and title letter.
            TextView chapterpageOndownSide = FindViewById<TextView>(Resource.Id.Think_BottomLeft_PageNumber);
            chapterpageOndownSide.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);
            chapterpageOndownSide.Text = currentPageSettings.PageTitle;

            TextView letraRojoOndownSide = FindViewById<TextView>(Resource.Id.Think_BottomLeft_TitleLetter);
            letraRojoOndownSide.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);
            letraRojoOndownSide.Text = currentPageSettings.TitleLetter;


        }

        /// <summary>
        /// Fills the "Punto convergente" layout from the first special box (title, subtitle as
        /// plain text, paragraph and ImgUri1) and from the first regular box. The box image is
        /// added to lstcurrentPageImages and the list is rebound. Its tap handler opens the overlay
        /// at index 0, which is the box image only when the page has no ImageContent of its own.
        /// </summary>
        private void InsterConvergentPoints()
        {
            RelativeLayout GalleryLayout = FindViewById<RelativeLayout>(Resource.Id.GalleryLayout);
            ImageView GalleryImageView = FindViewById<ImageView>(Resource.Id.GalleryImageView);
            Typeface FutigerityTypeface = Typeface.CreateFromAsset(this.Assets, "frutiger-lt-45-light-1361546693.ttf");
            Typeface EurostileTypeface = Typeface.CreateFromAsset(this.Assets, "Eurostile Bold.ttf");
            TextView CalceGallery = FindViewById<TextView>(Resource.Id.CalceGallery);
            RelativeLayout Arrows = FindViewById<RelativeLayout>(Resource.Id.ArrowsBack);
            BitmapFactory.Options options = new BitmapFactory.Options();
            options.InSampleSize = 2;
            IxveTor.Classes.myParser parser = new IxveTor.Classes.myParser();
            var dataSP = lstcurrentPageSpContentBox.ElementAt(0);

            TextView convergenteParra1 = FindViewById<TextView>(Resource.Id.ConvergenteParragraph);
            TextView convergenteTitle2 = FindViewById<TextView>(Resource.Id.ConvergenteTitle2);
            ImageView convImage1 = FindViewById<ImageView>(Resource.Id.ConvergenteImage1);
            TextView convergenteParra2 = FindViewById<TextView>(Resource.Id.ComplementoParragraph);
            TextView convergenteTitle = FindViewById<TextView>(Resource.Id.convergenteTitle);
            TextView convergenteSub = FindViewById<TextView>(Resource.Id.convergentetitle2);

            convergenteParra1.SetTypeface(FutigerityTypeface, TypefaceStyle.Normal);
            convergenteParra2.SetTypeface(FutigerityTypeface, TypefaceStyle.Normal);
            convergenteTitle2.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);
            convergenteTitle.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);
            convergenteSub.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);
            convergenteTitle.Text = currentPageSettings.PageTitle;
            convergenteSub.Text = currentPageSettings.TitleLetter;

            convergenteTitle2.Text = dataSP.Title;
            convergenteParra1.Text = dataSP.Subtitle;
            convergenteParra2.TextFormatted = Html.FromHtml(parser.ParseForSearch(dataSP.ParagraphText, "Ciencia"));
            // ScrollingMovementMethod lets this paragraph scroll inside its own view.
            convergenteParra2.MovementMethod = new Android.Text.Method.ScrollingMovementMethod();
            convergenteParra2.SetTextIsSelectable(true);
            convergenteParra2.SetTextSize(Android.Util.ComplexUnitType.Sp, MainLoadedActivity.currentFontSize);

            if (bmp1 != null)
            {
                bmp1.Recycle();
            }
            bmp1 = null;
            string img1 = parser.ParseForSearch(dataSP.ImgUri1, "Ciencia");
            bmp1 = BitmapFactory.DecodeFile(img1, options);
            convImage1.SetImageBitmap(bmp1);
            LorraRio.Books.BookModels.ImageContent storeC = new LorraRio.Books.BookModels.ImageContent()
            {
                ImgUri = dataSP.ImgUri1,
                Calce = dataSP.Calce1
            };
            lstcurrentPageImages = lstcurrentPageImages.Concat(new LorraRio.Books.BookModels.ImageContent[] { storeC });
            BindlistViewGallery();

            convImage1.Click += delegate
            {
                Arrows.Visibility = ViewStates.Gone;
                galleryIndex = 0;
                GalleryLayout.Visibility = ViewStates.Visible;
                var prueba = lstcurrentPageImages.ElementAt(galleryIndex);
                var filepath = parser.ParseForSearch(prueba.ImgUri, string.Empty);
                if (tmpBmp != null)
                {
                    tmpBmp.Recycle();
                }
                tmpBmp = null;
                BitmapFactory.Options options2 = new BitmapFactory.Options();
                options.InSampleSize = 1;
                tmpBmp = BitmapFactory.DecodeFile(filepath, options2);
                GalleryImageView.SetImageBitmap(tmpBmp);
                CalceGallery.Text = prueba.Calce;
            };

            // The first regular box fills the lower block with its title, letter and paragraph.
            var other = lstCurrentPageRegContentBox.ElementAt(0);
            TextView convergenteBlockTitle = FindViewById<TextView>(Resource.Id.ConvergenteBlockTitle);
            TextView convergenteLetter = FindViewById<TextView>(Resource.Id.ConvergenteLetter);
            TextView convergenteBlockparagraph = FindViewById<TextView>(Resource.Id.ConvergenteBlockParagraph);
            convergenteBlockTitle.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);
            convergenteLetter.SetTypeface(EurostileTypeface, TypefaceStyle.Bold);
            convergenteBlockparagraph.SetTypeface(FutigerityTypeface, TypefaceStyle.Normal);
            convergenteBlockTitle.Text = other.Title;
            convergenteLetter.Text = other.LetraTitulo;
            convergenteBlockparagraph.TextFormatted = Html.FromHtml(parser.ParseForSearch(other.ParagraphText, "Ciencia"));
            convergenteBlockparagraph.SetTextSize(Android.Util.ComplexUnitType.Sp, MainLoadedActivity.currentFontSize);
            convergenteBlockparagraph.SetTextIsSelectable(true);
        }

        /// <summary>
        /// Binds the gallery list to a new adapter over lstcurrentPageImages as it is at call time.
        /// Concat creates a new sequence, so inserters that extend the list call this again for the
        /// adapter to see the extra images.
        /// </summary>
        private void BindlistViewGallery()
        {
            ListView listView = FindViewById<ListView>(Resource.Id.GalleryListView);
            listView.Adapter = new GalleryListView(this, lstcurrentPageImages);
            listView.ItemClick += OnListItemClick;
        }

        /// <summary>
        /// Shows the tapped list entry in the overlay and makes it the current galleryIndex, so the
        /// arrow buttons continue from there. Any exception, such as a position past the list or a
        /// decode failure, is caught and ignored.
        /// </summary>
        protected void OnListItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            System.GC.Collect();
            IxveTor.Classes.myParser Parser = new IxveTor.Classes.myParser();
            try
            {
                var list = lstcurrentPageImages.ElementAt(e.Position);
                galleryIndex = e.Position;
                ImageView GalleryImageView = FindViewById<ImageView>(Resource.Id.GalleryImageView);
                var filePath = Parser.ParseForSearch(list.ImgUri, "Ciencia");
                if (tmpBmp != null)
                {
                    tmpBmp.Recycle();
                }
                tmpBmp = null;
                BitmapFactory.Options options = new BitmapFactory.Options();
                options.InSampleSize = 1;
                tmpBmp = BitmapFactory.DecodeFile(filePath, options);
                GalleryImageView.SetImageBitmap(tmpBmp);

                TextView CalceGallery = FindViewById<TextView>(Resource.Id.CalceGallery);
                CalceGallery.Text = list.Calce;
            }
            catch { }
        }

    }
}
