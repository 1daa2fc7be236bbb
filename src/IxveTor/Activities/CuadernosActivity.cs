/*
 * Shows a workbook one page at a time from per-chapter XML files, and lets the reader page forward
 * and back across chapter boundaries. OnCreate reads the chapter file named by the launching
 * Intent and builds three page-indexed lists from it: page settings, style assets and per-page
 * image lists. UpdateCurrentPage takes the entries at currentPageNumber, loads the header and
 * shows one layout chosen by the page style. The Next and Back buttons move currentPageNumber. At
 * a chapter edge they reload the adjacent chapter file and rebuild all three lists before
 * redrawing. A side menu offers leaving, an e-mail restart that hands the reading position over
 * through static fields on MainLoadedActivity, and several buttons that only show a toast.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Android.Net;
using Android.OS;
using Android.Renderscripts;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Webkit;
using Android.Widget;
using FlyOutMenu;
using Java.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq; 
using IxveTor.Classes;
using LorraRio.Models;
using Uri = Android.Net.Uri;
using System.Xml.Linq;
using LorraRio.Books.BookModels;

namespace IxveTor.Activities
{
    /// <summary>
    /// SensorLandscape keeps the workbook in landscape but lets the sensor flip it between the two
    /// landscape sides.
    /// </summary>
    [Activity(Label = "Cuadernos", Theme = "@style/myTheme", ScreenOrientation = ScreenOrientation.SensorLandscape)]
    public class CuadernosActivity : Activity
    {
        private const int MAX_FONTSIZE = 21;
        private const int MIN_FONTSIZE = 17;
        private ImageButton btnNext;
        private ImageButton btnBack;
        /// <summary>
        /// One-based chapter number: LoadPreviousPage stops at 1 and LoadNextPage stops at
        /// NumberBookChapters, and it also names the chapter file to load.
        /// </summary>
        private int currentChapterNumber;
        /// <summary>
        /// Taken from the count of MyBookMetadata.Chapters; LoadNextPage uses it as the highest
        /// chapter number it may move to.
        /// </summary>
        private int NumberBookChapters;
        /// <summary>
        /// The chapter document currently loaded; the three Load…FromXML methods query it, so
        /// LoadXMLFile must run before them whenever the chapter changes.
        /// </summary>
        XDocument xdoc = new XDocument();

        /// <summary>
        /// One entry per PageImageContentList block in document order, so index n holds the images
        /// of page n; it must be cleared before a new chapter is read, or the old chapter's pages
        /// stay at the front.
        /// </summary>
        private ObservableCollection<IEnumerable<ImageContent>> lstFileImages = new ObservableCollection<IEnumerable<ImageContent>>();

        /// <summary>
        /// Lazy query built by LoadPageStyleAssetsFromXML; every ElementAt re-runs the projection
        /// over the document that was loaded when the query was built.
        /// </summary>
        private IEnumerable<BookStyleAssets> lstFilePageStyleAssets;

        /// <summary>
        /// Lazy query of BookSettings, one per PageSettings element; indexed by currentPageNumber
        /// and counted into pageCount.
        /// </summary>
        private IEnumerable<BookSettings> lstpageSettings;

        /// <summary>
        /// Shared parser used only by LoadXMLFile; the other methods create their own myParser
        /// instances.
        /// </summary>
        myParser parser = new myParser();

        /// <summary>
        /// Number of pages in the loaded chapter, refreshed from lstpageSettings after each chapter
        /// load; the navigation bounds depend on it.
        /// </summary>
        int pageCount;

        private IEnumerable<ImageContent> lstCurrentPageImages;

        /// <summary>
        /// Zero-based index into all three page lists.
        /// </summary>
        int currentPageNumber;

        private BookSettings currentPageSettings = new BookSettings();

        private string pageStyle;

        private BookStyleAssets currentPageStyleAssets = new BookStyleAssets();

        /// <summary>
        /// Hold the last decoded Apertura main image and header image, keeping a reference to each
        /// after the method that decoded it returns.
        /// </summary>
        Bitmap bmp1, bmp4;

        public BookMetadata MyBookMetadata;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Create your application here
            SetContentView(Resource.Layout.Cuadernos);

            // Each extra falls back to a text when absent; those texts are not numbers, so the
            // Int32.Parse calls below throw a FormatException if a numeric extra is missing.
            String SelectedPage = Intent.GetStringExtra("SelectedPage") ?? "Data not available";
            String BookLocation = Intent.GetStringExtra("BookLocation") ?? "Data Not Avalible";
            String ChapterNumber = Intent.GetStringExtra("ChapterNumber") ?? "Data Not Avalible";
            String BookPosition = Intent.GetStringExtra("BookPosition") ?? "Data Not Avalible";
            // After its own e-mail restart the workbook reopens at the saved page and chapter;
            // both flags are cleared so the next launch uses the Intent extras.
            if (MainLoadedActivity.email || MainLoadedActivity.fontSizeChanged)
            {
                // Restores the position saved by the e-mail button in AddMenuFunctionality,
                // overriding the page and chapter extras carried by the relaunched Intent.
                SelectedPage = MainLoadedActivity.Page.ToString();
                ChapterNumber = MainLoadedActivity.Chapter.ToString();
                MainLoadedActivity.email = false;
                MainLoadedActivity.fontSizeChanged = false;
            }

            // Wires the side menu first; it only touches views, not the book data.
            AddMenuFunctionality();
            // Builds the chapter path by appending the chapter number and ".xml" to the book
            // location; LoadXMLFile then zero-pads single-digit numbers, e.g. chapter 3 opens
            // "03.xml".
            LoadXMLFile(BookLocation + ChapterNumber + ".xml");
            currentPageNumber = Int32.Parse(SelectedPage);
            currentChapterNumber = Int32.Parse(ChapterNumber);
            // BookPosition indexes the active profile's book list; the chosen metadata supplies
            // the chapter count and the book location used for headers and later chapter loads.
            MyBookMetadata = Activity1.ActiveProfile.lstMyBookMetadata[Int32.Parse(BookPosition)];

            // The three lists are built from the same document and are assumed to line up page by
            // page: entry n of each describes page n.
            LoadPageSettingsFromXML();
            LoadImagesFromXML();
            LoadPageStyleAssetsFromXML();
            NumberBookChapters = MyBookMetadata.Chapters.Count();

            // These first-page values are replaced at once by UpdateCurrentPage, which reads the
            // entries at currentPageNumber.
            currentPageSettings = lstpageSettings.ElementAt(0);
            currentPageStyleAssets = lstFilePageStyleAssets.ElementAt(0);
            // Count re-runs the lazy query, so pageCount matches the document just loaded.
            pageCount = lstpageSettings.Count();

            LoadChapterWithNumber();

            LoadChaptersIntoPopup();
            UpdateCurrentPage();

            btnBack = FindViewById<ImageButton>(Resource.Id.imgBtncuadernoBack);
            btnNext = FindViewById<ImageButton>(Resource.Id.imgBtncuadernoNext);

            // Back and Next are wired last, after the first page has been drawn.
            btnBack.Click += (object c, EventArgs d) =>
            {
                LoadPreviousPage();
            };

            btnNext.Click += (object c, EventArgs d) =>
            {
                LoadNextPage();
            };
        }

        /// <summary>
        /// Redraws the page at currentPageNumber from the three lists. The entries are fetched
        /// first, because LoadHeaderImage reads currentPageSettings for the title text. All layouts
        /// are then hidden and exactly one is shown again for the style. ElementAt throws
        /// ArgumentOutOfRangeException if currentPageNumber is past the end of any list.
        /// </summary>
        private void UpdateCurrentPage()
        {
            currentPageSettings = lstpageSettings.ElementAt(currentPageNumber);
            pageStyle = currentPageSettings.PageStyle;
            lstCurrentPageImages = lstFileImages.ElementAt(currentPageNumber);
            currentPageStyleAssets = lstFilePageStyleAssets.ElementAt(currentPageNumber);
            // HeaderUri is passed to BookStyleAssets as XML text but read back here as an integer.
            Int32 idx = currentPageStyleAssets.HeaderUri;
            // Header files are numbered one above HeaderUri: a HeaderUri of 2 loads header
            // "3.png".
            LoadHeaderImage(currentPageStyleAssets.HeaderUri + 1);
            HideLayouts();

            // A whitespace-only style is treated like an empty one, so it reaches the default case
            // below.
            if (pageStyle.Trim() == string.Empty)
            {
                pageStyle = string.Empty;
            }
            // Matching is case-insensitive on the lower-cased style, so "Contenido 5" and
            // "CONTENIDO 5" both select the scrolling layout.
            switch (pageStyle.ToLower())

            {
                case "contenido 5":
                    ScrollView scrollContent = FindViewById<ScrollView>(Resource.Id.cuadernoScrolllayout3);
                    scrollContent.Visibility = ViewStates.Visible;
                    Contenido5Things();
                    break;

                case "apertura 2":
                    RelativeLayout AperturaRelative = FindViewById<RelativeLayout>(Resource.Id.relativelayoutcuadernoApertura);
                    AperturaRelative.Visibility = ViewStates.Visible;
                    InsertIntoApertura();
                    break;

                // A "cuentos" page leaves every content layout hidden after HideLayouts; only the
                // header, which is outside those layouts, is updated.
                case "cuentos":
                    break;

                // Any other style, including an empty one, uses the regular content layout.
                default:
                    RelativeLayout relativecontent = FindViewById<RelativeLayout>(Resource.Id.relativelayoutcuadernoContent);
                    relativecontent.Visibility = ViewStates.Visible;
                    InsertImagesIntoContent();
                    break;
            }
        }

        /// <summary>
        /// Fills the "contenido 5" scroll list with every image of the current page, each followed
        /// by a 40-pixel white spacer. The list is emptied first, so views from the previous page
        /// do not pile up. Image paths go through ParseForSearch and RemoveAccents before decoding.
        /// </summary>
        void Contenido5Things()
        {
            myParser parse = new myParser();
            LinearLayout linear2 = FindViewById<LinearLayout>(Resource.Id.cuadernoContenido5Linear);
            linear2.RemoveAllViews();

            // The physical display size selects the 2560x1600 layout rule below.
            var display = WindowManager.DefaultDisplay;
            var size = new Android.Graphics.Point();
            display.GetSize(size);
            int width = size.X;
            int height = size.Y;

            foreach (ImageContent image in lstCurrentPageImages)
            {
                string imgUri = parse.ParseForSearch(image.ImgUri, string.Empty);
                imgUri = myParser.RemoveAccents(imgUri);
                ImageView myimage = new ImageView(this);
                myimage.Visibility = ViewStates.Visible;
                // Requests a full collection before each decode, so bitmaps from views just
                // removed can be reclaimed before a new one is allocated.
                GC.Collect();
                Bitmap bmp2 = BitmapFactory.DecodeFile(imgUri);
                myimage.SetImageBitmap(bmp2);

                View myview1 = new View(this);
                View myview2 = new View(this);
                myview1.Visibility = ViewStates.Visible;
                myview2.Visibility = ViewStates.Visible;

                myview1.SetBackgroundColor(Color.ParseColor("#FFFFFF"));
                myview2.SetBackgroundColor(Color.ParseColor("#FFFFFF"));
                // -1 is MATCH_PARENT: the spacer spans the full width and is 40 pixels tall.
                myview1.LayoutParameters = new LinearLayout.LayoutParams(-1, 40);
                myview2.LayoutParameters = new LinearLayout.LayoutParams(20, 1000);

                // Only on a 2560x1600 display is the image forced to full width and twice the
                // bitmap's height, e.g. a 300-pixel-tall bitmap gets a 600-pixel view; elsewhere
                // the LinearLayout's default parameters apply.
                if ((width == 2560) && (height == 1600))
                {
                    myimage.LayoutParameters = new ViewGroup.LayoutParams(-1, (bmp2.Height) * 2);
                }

                View dividing = new View(this);
                dividing.Visibility = ViewStates.Visible;
                dividing.SetBackgroundColor(Color.ParseColor("#D1D2D4"));
                linear2.AddView(myimage);
                dividing.LayoutParameters = new LinearLayout.LayoutParams(3, 1000);
                linear2.AddView(myview1);
            }
        }

        /// <summary>
        /// Hides the three alternative content containers so UpdateCurrentPage can show exactly
        /// one; Gone also frees their space in the layout.
        /// </summary>
        private void HideLayouts()
        {
            ScrollView scrollContent = FindViewById<ScrollView>(Resource.Id.cuadernoScrolllayout3);
            scrollContent.Visibility = ViewStates.Gone;

            RelativeLayout relativecontent = FindViewById<RelativeLayout>(Resource.Id.relativelayoutcuadernoContent);
            relativecontent.Visibility = ViewStates.Gone;

            RelativeLayout AperturaRelative = FindViewById<RelativeLayout>(Resource.Id.relativelayoutcuadernoApertura);
            AperturaRelative.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Lays out an "apertura 2" page. The page's first image goes into the fixed main
        /// ImageView. Every later image is stacked in the scroll layout, each with a 40-pixel white
        /// spacer after it. With only one image the loop does not run and the scroll layout stays
        /// empty. A page with no images makes ElementAt(0) throw.
        /// </summary>
        private void InsertIntoApertura()
        {
            GC.Collect();
            myParser parse = new myParser();

            string imgUri2 = parse.ParseForSearch(lstCurrentPageImages.ElementAt(0).ImgUri, string.Empty);
            imgUri2 = myParser.RemoveAccents(imgUri2);
            bmp1 = BitmapFactory.DecodeFile(imgUri2);

            //Set File byte arrays to ImageViews (Apertura)//
            ImageView imgView9 = FindViewById<ImageView>(Resource.Id.cuadernoApertura2ImageView1);
            imgView9.SetImageBitmap(bmp1);

            LinearLayout imagescroll = FindViewById<LinearLayout>(Resource.Id.cuadernoApertura2CoachingScrollLayout1);
            imagescroll.RemoveAllViews();

            var display = WindowManager.DefaultDisplay;
            var size = new Android.Graphics.Point();
            display.GetSize(size);
            int width = size.X;
            int height = size.Y;

            // Starts at 1 because index 0 was already placed above; with 4 images it adds indices
            // 1, 2 and 3. Count and ElementAt re-run the lazy image query on every pass.
            for (int imgIdx = 1; imgIdx <= lstCurrentPageImages.Count() - 1; imgIdx++)
            {
                string imgUri = parse.ParseForSearch(lstCurrentPageImages.ElementAt(imgIdx).ImgUri, string.Empty);
                imgUri = myParser.RemoveAccents(imgUri);
                ImageView myimage = new ImageView(this);
                myimage.Visibility = ViewStates.Visible;
                GC.Collect();
                Bitmap bmp2 = BitmapFactory.DecodeFile(imgUri);

                // Same 2560x1600 rule as the content layouts; here the parameters are set before
                // the bitmap is assigned.
                if ((width == 2560) && (height == 1600))
                {
                    myimage.LayoutParameters = new ViewGroup.LayoutParams(-1, (bmp2.Height) * 2);
                }

                myimage.SetImageBitmap(bmp2);

                View myview = new View(this);
                myview.LayoutParameters = new LinearLayout.LayoutParams(-1, 40);
                myview.Visibility = ViewStates.Visible;
                myview.SetBackgroundColor(Color.ParseColor("#FFFFFF"));
                imagescroll.AddView(myimage);
                imagescroll.AddView(myview);
            }
        }

        /// <summary>
        /// Shows header number i and the current page's title letter and title. The header path is
        /// derived from the book location: every "XML" in it becomes "Assets", and "1/Headers/"
        /// plus the number and ".png" is appended. For example, "Books/XML/" with i = 3 becomes
        /// "Books/Assets/1/Headers/3.png" before ParseForSearch. The title texts come from
        /// currentPageSettings, so the caller must update that field first.
        /// </summary>
        private void LoadHeaderImage(int i)
        {
            myParser parse = new myParser();
            GC.Collect();

            string headerUri = MyBookMetadata.BookLocation;
            headerUri = headerUri.Replace("XML", "Assets");
            headerUri = headerUri + "1/Headers/" + i.ToString() + ".png";
            headerUri = parse.ParseForSearch(headerUri, string.Empty);

            ImageView imgView6 = FindViewById<ImageView>(Resource.Id.cuadernoContentImageView2);
            bmp4 = BitmapFactory.DecodeFile(headerUri);

            imgView6.SetImageBitmap(bmp4);

            string letter = currentPageSettings.TitleLetter;
            string text = currentPageSettings.PageTitle;

            TextView pageText = FindViewById<TextView>(Resource.Id.cuadernoContentPageText);
            TextView pageLetter = FindViewById<TextView>(Resource.Id.cuadernoContentPageLetter);

            pageLetter.Text = letter;
            pageText.Text = text;
        }

        /// <summary>
        /// Fills the default content scroll list the same way Contenido5Things fills its own: each
        /// image of the page, then a 40-pixel white spacer, after removing the previous page's
        /// views.
        /// </summary>
        private void InsertImagesIntoContent()
        {
            myParser parse = new myParser();
            LinearLayout linear3 = FindViewById<LinearLayout>(Resource.Id.cuadernoContentscrolllinear);
            linear3.RemoveAllViews();

            var display = WindowManager.DefaultDisplay;
            var size = new Android.Graphics.Point();
            display.GetSize(size);
            int width = size.X;
            int height = size.Y;

            foreach (ImageContent image in lstCurrentPageImages)
            {
                string imgUri = parse.ParseForSearch(image.ImgUri, string.Empty);
                imgUri = myParser.RemoveAccents(imgUri);
                ImageView myimage = new ImageView(this);
                myimage.Visibility = ViewStates.Visible;
                GC.Collect();
                Bitmap bmp2 = BitmapFactory.DecodeFile(imgUri);
                myimage.SetImageBitmap(bmp2);

                View myview1 = new View(this);
                View myview2 = new View(this);
                myview1.Visibility = ViewStates.Visible;
                myview2.Visibility = ViewStates.Visible;

                myview1.SetBackgroundColor(Color.ParseColor("#FFFFFF"));
                myview2.SetBackgroundColor(Color.ParseColor("#FFFFFF"));
                myview1.LayoutParameters = new LinearLayout.LayoutParams(-1, 40);
                myview2.LayoutParameters = new LinearLayout.LayoutParams(20, 1000);

                if ((width == 2560) && (height == 1600))
                {
                    myimage.LayoutParameters = new ViewGroup.LayoutParams(-1, (bmp2.Height) * 2);
                }

                View dividing = new View(this);
                dividing.Visibility = ViewStates.Visible;
                dividing.SetBackgroundColor(Color.ParseColor("#D1D2D4"));
                linear3.AddView(myimage);
                dividing.LayoutParameters = new LinearLayout.LayoutParams(3, 1000);
                linear3.AddView(myview1);
            }
        }

        private void LoadChaptersIntoPopup()
        {
        }

        private void LoadChapterWithNumber()
        {
            Int32 sectionNum = 1;

            foreach (var item in MyBookMetadata.Chapters)
            {
                sectionNum += 1;
            }
        }

        /// <summary>
        /// Loads a chapter document into xdoc. The file name without ".xml" must parse as an
        /// integer, otherwise Int32.Parse throws. Names for 9 and below get a leading zero: "7.xml"
        /// becomes "07.xml", while "12.xml" is used as is. The substitution replaces every
        /// occurrence of the file name in the path.
        /// </summary>
        private void LoadXMLFile(string uri)
        {
            uri = parser.ParseForSearch(uri, string.Empty);
            var name = System.IO.Path.GetFileName(uri);
            var nameWithoutExt = name.Replace(".xml", string.Empty);
            int numbertoAdd = Int32.Parse(nameWithoutExt);

            string navFilePath = string.Empty;

            if (numbertoAdd <= 9)
            {
                string str2 = "0" + name;
                navFilePath = uri.Replace(name, str2);
            }
            else
            {
                navFilePath = uri;
            }

            // XDocument.Load throws if the file is missing or is not well-formed XML; the previous
            // document is replaced only when loading succeeds.
            xdoc = System.Xml.Linq.XDocument.Load(navFilePath);
        }

        private void LoadPageSettingsFromXML()
        {
            // Builds a lazy query bound to the document loaded now, since xdoc.Descendants is
            // called at this point. After a new LoadXMLFile this method must run again. Each
            // PageSettings element yields a BookSettings from 17 child values passed in a fixed
            // order that the constructor has to match. A missing child makes Element return null,
            // and .Value then throws when the query is enumerated, not here.
            lstpageSettings = from Pages in
                                  xdoc.Descendants("PageSettings")
                              select new BookSettings(Pages.Element("BookName").Value, Pages
                                                                                        .Element("PageTitle").Value, Pages
                                                                                                                                .Element("TitleLetter").Value, Pages
                                                                                                                                                                          .Element("Epigraph").Value, Pages
                                                                                                                                                                                                          .Element("FundamentoPedagogico").Value, Pages
                                                                                                                                                                                                                                                 .Element("DigitalPageNumber").Value, Pages
                                                                                                                                                                                                                                                                                         .Element("TextbookPageStart").Value, Pages
                                                                                                                                                                                                                                                                                                                                 .Element("TextbookPageEnd").Value, Pages
                                                                                                                                                                                                                                                                                                                                                                        .Element("Chapter").Value, Pages
                                                                                                                                                                                                                                                                                                                                                                                                       .Element("Grado").Value, Pages
                                                                                                                                                                                                                                                                                                                                                                                                                                        .Element("Materia").Value, Pages
                                                                                                                                                                                                                                                                                                                                                                                                                                                               .Element("ContentType").Value, Pages
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                    .Element("PageStyle").Value, Pages
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                     .Element("NumberImages").Value, Pages
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                .Element("NumberTitles").Value, Pages
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                              .Element("NumberGlosaryWords").Value, Pages
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                       .Element("Language").Value);
        }

        private void LoadPageStyleAssetsFromXML()
        {
            // Same pattern as the page settings: a lazy query over StyleSettings elements of the
            // current document, passing 17 child values in constructor order. Missing children
            // throw only when ElementAt or Count enumerates it.
            lstFilePageStyleAssets = from Pages in
                                         xdoc.Descendants("StyleSettings")
                                     select new BookStyleAssets(Pages.Element("HeaderUri").Value, Pages
                                                                                                    .Element("TipographyTT").Value, Pages
                                                                                                                                  .Element("TipographyT1").Value, Pages
                                                                                                                                                                .Element("TipographyT2").Value, Pages
                                                                                                                                                                                              .Element("TipographyT3").Value, Pages
                                                                                                                                                                                                                            .Element("TipographyRegularText").Value, Pages
                                                                                                                                                                                                                                                                  .Element("ColorT1").Value, Pages
                                                                                                                                                                                                                                                                                           .Element("ColorLetterT1").Value, Pages
                                                                                                                                                                                                                                                                                                                               .Element("ColorT2").Value, Pages
                                                                                                                                                                                                                                                                                                                                                      .Element("ColorT3").Value, Pages
                                                                                                                                                                                                                                                                                                                                                                               .Element("ColorRegularText").Value, Pages
                                                                                                                                                                                                                                                                                                                                                                                                               .Element("ColorAlternateColor").Value, Pages
                                                                                                                                                                                                                                                                                                                                                                                                                                                .Element("ColorStripes").Value, Pages
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                 .Element("DefaultFontSize").Value, Pages
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                     .Element("MaxFontSize").Value, Pages
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                        .Element("MinFontSize").Value, Pages
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                  .Element("PageNumberIcon").Value);
        }

        /// <summary>
        /// Appends one lazy image query per PageImageContentList block, so the collection index
        /// follows document order and matches the page number. Each ImageContent takes the block's
        /// Id, ImgUri, Calce and ImgThumbUri children. Existing entries are kept, which is why
        /// chapter changes clear the collection before calling this.
        /// </summary>
        private void LoadImagesFromXML()
        {
            foreach (var pageImage in xdoc.Descendants("PageImageContentList"))
            {
                var images = from img in pageImage.Descendants("ImageContent")
                             select new ImageContent(img.Element("Id").Value, img.Element("ImgUri").Value, img.Element("Calce").Value, img
                                                                                                                                           .Element("ImgThumbUri").Value);
                lstFileImages.Add(images);
            }
        }

        /// <summary>
        /// Any options-menu item toggles the flyout container between open and closed, then the
        /// base handling runs.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            FlyOutContainer root = FindViewById<FlyOutContainer>(Resource.Id.cuadernoFlyoutCointainer);
            root.AnimatedOpened = !root.AnimatedOpened;

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Wires the side-menu buttons and hides the text-size controls. Each button's background
        /// drawable is removed.
        /// </summary>
        private void AddMenuFunctionality()
        {
            Button btnMenu = FindViewById<Button>(Resource.Id.cuadernoStbtnmenu);
            btnMenu.Click += (object c, EventArgs d) =>
            {
                // Finishing returns to whatever activity launched this one.
                this.Finish();
                return;
            };
            btnMenu.SetBackgroundDrawable(null);

            Button btnCorreo = FindViewById<Button>(Resource.Id.cuadernoStBtnemail);
            // Closes this activity and relaunches it with its own Intent, keeping the book
            // location and position extras, then opens an e-mail chooser with no recipient or
            // body. The page, chapter and flag are stored in the same handler, before the
            // relaunched activity's OnCreate runs on the UI thread; that OnCreate reads them and
            // clears the flag.
            btnCorreo.Click += (object c, EventArgs d) =>
            {
                Intent email = new Intent(Android.Content.Intent.ActionSend);
                // The "message/rfc822" type limits the chooser to apps that handle e-mail
                // messages.
                email.SetType("message/rfc822");
                this.Finish();
                StartActivity(Intent);
                StartActivity(email);
                MainLoadedActivity.Page = currentPageNumber;
                MainLoadedActivity.Chapter = currentChapterNumber;
                MainLoadedActivity.email = true;
                return;
            };
            btnCorreo.SetBackgroundDrawable(null);

            Button btnCuaderno = FindViewById<Button>(Resource.Id.cuadernoSTBtncuadernos);
            btnCuaderno.Click += (object c, EventArgs d) =>
            {
                // The notebook, coaching, chat and audio buttons only show a "Coming Soon" toast.
                Toast.MakeText(this, "Coming Soon", ToastLength.Short).Show();
                return;
            };
            btnCuaderno.SetBackgroundDrawable(null);

            Button btnCoachi = FindViewById<Button>(Resource.Id.cuadernoSTBtncoaching);
            btnCoachi.Click += (object c, EventArgs d) =>
            {
                Toast.MakeText(this, "Coming Soon", ToastLength.Short).Show();
                return;
            };
            btnCoachi.SetBackgroundDrawable(null);

            Button btnchat = FindViewById<Button>(Resource.Id.cuadernoStbtnChat);
            btnchat.SetBackgroundDrawable(null);
            btnchat.Click += (object c, EventArgs d) =>
            {
                Toast.MakeText(this, "Coming Soon", ToastLength.Short).Show();
                return;
            };


            Button btnsound = FindViewById<Button>(Resource.Id.cuadernoStBtnaudio);
            btnsound.SetBackgroundDrawable(null);
            btnsound.Click += (object c, EventArgs d) =>
            {
                Toast.MakeText(this, "Coming Soon", ToastLength.Short).Show();
                return;
            };


            // The text-size button and its small-A icon are hidden, so the reader has no font-size
            // control on this screen.
            Button btntextsize = FindViewById<Button>(Resource.Id.cuadernoSTBtntext);
            btntextsize.Visibility = ViewStates.Gone;

            ImageView aSmallText = FindViewById<ImageView>(Resource.Id.cuadernoStImgSmallA);
            aSmallText.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Goes back one page, or at the first page of a chapter to the last page of the previous
        /// chapter. The scroll view is reset to the top first. From chapter 1, page 0 nothing
        /// changes except the scroll position. For example, chapter 3, page 0 with an 8-page
        /// chapter 2 ends at chapter 2, page 7.
        /// </summary>
        private void LoadPreviousPage()
        {
            GC.Collect();
            myParser parse = new myParser();

            ScrollView scrollcontentlayout = FindViewById<ScrollView>(Resource.Id.cuaderno2Contentscrolllayout);
            scrollcontentlayout.ScrollTo(0, 0);

            // The upper bound also sends a page index at or past pageCount to the chapter branch
            // instead of decrementing it.
            if ((currentPageNumber < pageCount) && (currentPageNumber > 0))
            {
                currentPageNumber -= 1;
                UpdateCurrentPage();
            }

            else
            {
                if (currentChapterNumber > 1)
                {
                    currentChapterNumber -= 1;
                    // The book location is passed through ParseForSearch here, and LoadXMLFile
                    // parses the whole path again and zero-pads the number, e.g. chapter 2 opens
                    // "02.xml".
                    LoadXMLFile(parse.ParseForSearch(MyBookMetadata.BookLocation, string.Empty) + currentChapterNumber.ToString() + ".xml");
                    // The image collection is cleared before reloading, so index 0 is again the
                    // new chapter's first page. The three loads only need xdoc to hold the new
                    // chapter, so their order among themselves does not matter.
                    lstFileImages.Clear();
                    LoadPageSettingsFromXML();
                    LoadPageStyleAssetsFromXML();
                    LoadImagesFromXML();
                    pageCount = lstpageSettings.Count();
                    // pageCount must be refreshed before this line, because the last page index is
                    // derived from it.
                    currentPageNumber = pageCount - 1;
                    UpdateCurrentPage();
                    LoadChapterWithNumber();
                }
            }
        }

        /// <summary>
        /// Advances one page, or from the last page of a chapter to page 0 of the next chapter. The
        /// scroll view is reset to the top first. From the last chapter's last page nothing
        /// changes. For example, with 5 chapters, chapter 5 stays where it is.
        /// </summary>
        private void LoadNextPage()
        {

            myParser parse = new myParser();
            GC.Collect();
            ScrollView scrollcontentlayout = FindViewById<ScrollView>(Resource.Id.cuaderno2Contentscrolllayout);
            scrollcontentlayout.ScrollTo(0, 0);

            if ((currentPageNumber < pageCount - 1))
            {
                currentPageNumber += 1;
                UpdateCurrentPage();
            }

            else
            {
                // A current page whose style is exactly "Appendix" also stops the move to the next
                // chapter. This comparison is case-sensitive, unlike the lower-cased match in
                // UpdateCurrentPage.
                if ((currentChapterNumber < NumberBookChapters) && (currentPageSettings.PageStyle != "Appendix"))
                {
                    currentChapterNumber += 1;
                    LoadXMLFile(parse.ParseForSearch(MyBookMetadata.BookLocation, string.Empty) + currentChapterNumber.ToString() + ".xml");
                    lstFileImages.Clear();
                    // The page index is reset before UpdateCurrentPage reads it. The image
                    // collection was cleared just above, so the new chapter's pages start at index
                    // 0.
                    currentPageNumber = 0;
                    LoadPageSettingsFromXML();
                    LoadImagesFromXML();
                    LoadPageStyleAssetsFromXML();
                    pageCount = lstpageSettings.Count();
                    UpdateCurrentPage();
                    LoadChapterWithNumber();
                }
            }
        }

        /// <summary>
        /// Holds a section number and section name as strings. The two-argument constructor takes
        /// the number first and the name second, while the empty constructor leaves both null for
        /// the setters to fill.
        /// </summary>
        public class ChapterTopicsInfo
        {
            public ChapterTopicsInfo(string number, string name)
            {
                this.SectionName = name;
                this.SectionNumber = number;
            }

            public ChapterTopicsInfo()
            {
            }

            public string SectionNumber { get; set; }

            public string SectionName { get; set; }
        }
    }
}
