/*
 * Shows a fixed 21-page image book in landscape, one page at a time, with back and next buttons.
 * OnCreate must fill lstFileImages through LoadImagesFromXML before it reads pageCount and before
 * UpdateCurrentPage first runs, because UpdateCurrentPage indexes that collection by
 * currentPageNumber. Every page change goes through UpdateCurrentPage. It rebuilds the image strip
 * in InsertImagesIntoApertura, then styles the header in SetHeader from the topic stored at the
 * same index in the active profile's book metadata. currentPageNumber is the only state the
 * navigation methods change, and bmp2 holds whichever header bitmap was decoded last.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.IO;
using LorraRio.Models;
using LorraRio.Books;
using LorraRio.Books.BookModels;
using System.Xml.Linq;
using IxveTor.Classes;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using System.Net.Http;
using ICSharpCode.SharpZipLib.Zip;

namespace IxveTor.Activities
{
    [Activity(Label = "Para Crecer", Theme = "@style/myTheme", ScreenOrientation = ScreenOrientation.SensorLandscape)]
    public class ParaCrecer4Activity : Activity
    {
        /// <summary>
        /// Holds the most recently decoded header bitmap. Each matched topic in SetHeader
        /// overwrites it with a fresh decode.
        /// </summary>
        Bitmap bmp2;
        /// <summary>
        /// A plain pair of section number and section name strings. The two-argument constructor
        /// takes the number first and the name second, which is the reverse of the order of the
        /// properties below.
        /// </summary>
        public class ChapterTopicsInfo
        {
            public ChapterTopicsInfo(string number, string name)
            {
                SectionName = name;
                SectionNumber = number;
            }
            public ChapterTopicsInfo()
            {
            }
            public string SectionNumber { get; set; }
            public string SectionName { get; set; }
        }
        public BookMetadata MyBookMetadata;
        const int MAX_FONTSIZE = 21;
        const int MIN_FONTSIZE = 17;
        /// <summary>
        /// Pages in reading order, where element i is the list of images shown when
        /// currentPageNumber is i. Its count sets pageCount and the valid index range 0..Count-1.
        /// </summary>
        ObservableCollection<List<ImageContent>> lstFileImages = new ObservableCollection<List<ImageContent>>();

        //This will hold the values for current book._position;  These are passed from intent_Extra
        String MyBookPosition;
        ImageButton btnNext;
        ImageButton btnBack;


        //Will have amount of total pages to disable pg-up btn
        int pageCount;
        /// <summary>
        /// The images of the page on screen. UpdateCurrentPage takes them from lstFileImages and
        /// InsertImagesIntoApertura walks them.
        /// </summary>
        IEnumerable<ImageContent> lstCurrentPageImages;
        /// <summary>
        /// Zero-based index into lstFileImages. The back and next handlers keep it within
        /// 0..pageCount-1.
        /// </summary>
        int currentPageNumber;
        protected override void OnCreate(Bundle bundle)
        {
           

            base.OnCreate(bundle);
            SetContentView(Resource.Layout.ParaCrecer4Layout_obsoleto);

            // Parsing this string gives index 0, so the activity always opens on the first page,
            // which InsertImagesIntoApertura lays out as the opening page.
            string newitemStr = "0";

            // Without a BookPosition extra this fallback text is kept. UpdateCurrentPage later
            // hands it to int.Parse, which throws inside the try there, so the header is left
            // unset.
            MyBookPosition = Intent.GetStringExtra("BookPosition") ?? "Data Not Avalible";
            currentPageNumber = int.Parse(newitemStr);
            // Must run before pageCount is read and before UpdateCurrentPage. With an empty
            // collection, ElementAt(0) in UpdateCurrentPage would throw.
            LoadImagesFromXML();
            // Counted once. The pages are defined in code, so this is 21.
            pageCount = lstFileImages.Count();
            UpdateCurrentPage();

            // The buttons are looked up and wired only after the first page is drawn, and each
            // click moves at most one page.
            btnBack = FindViewById<ImageButton>(Resource.Id.btnBack);
            btnNext = FindViewById<ImageButton>(Resource.Id.btnNext);

            btnBack.Click += (c, d) =>
            {
                LoadPreviousPage();

            };

            btnNext.Click += (c, d) =>
            {
                LoadNextPage();
            };
        }

        /// <summary>
        /// Styles the page header from a topic title. Each known title decodes its own header image
        /// into bmp2, shows it, and sets the subject text, subtitle text and their colours. A title
        /// that matches no case leaves the header exactly as the previous page left it.
        /// </summary>
        private void SetHeader(string PageTopic)
        {
            // Forces a full garbage collection before another header bitmap may be decoded.
            System.GC.Collect();
            ImageView imageHeader = FindViewById<ImageView>(Resource.Id.imgheader);
            TextView subjectTextHeader = FindViewById<TextView>(Resource.Id.tvsubject);
            TextView subjectNameTextHeader = FindViewById<TextView>(Resource.Id.tvsubjectname);


            // Matching is exact and case-sensitive, accents included, so a topic string from the
            // book metadata must equal one of these labels character for character.
            switch (PageTopic)
            {


                // Only clears the subtitle. The header image, subject text and colours keep what
                // the previous page set.
                case "Lo que se":
                    subjectNameTextHeader.Text = string.Empty;
                    
                    break;
                case "Leo y aprendo":
                    bmp2 = BitmapFactory.DecodeFile("/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/headers/leo y aprendo.png");
                    imageHeader.SetImageBitmap(bmp2);
                    subjectTextHeader.Text = PageTopic;
                    subjectNameTextHeader.Text = "Lectura";
                    subjectTextHeader.SetTextColor(Android.Graphics.Color.ParseColor("#000000"));
                    subjectNameTextHeader.SetTextColor(Android.Graphics.Color.ParseColor("#000000"));
                    break;
                // Sets only the image, the subject text and the subject colour. The subtitle keeps
                // whatever text and colour the previous page left.
                case "cont":
                    bmp2 = BitmapFactory.DecodeFile("/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/headers/continuación.png");
                    imageHeader.SetImageBitmap(bmp2);
                    subjectTextHeader.Text = "Continuación";
                    subjectTextHeader.SetTextColor(Android.Graphics.Color.ParseColor("#000000"));
               break;
                
                case "Comprendo la lectura":
                    bmp2 = BitmapFactory.DecodeFile("/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/headers/comprendo la lectura.png");
                    imageHeader.SetImageBitmap(bmp2);
                    subjectTextHeader.Text = PageTopic;
                    subjectNameTextHeader.Text = "Comprension lectora";
                    subjectTextHeader.SetTextColor(Android.Graphics.Color.ParseColor("#000000"));
                    subjectNameTextHeader.SetTextColor(Android.Graphics.Color.ParseColor("#000000"));
                    break;

                case "Razonamiento léxico":
                    bmp2 = BitmapFactory.DecodeFile("/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/headers/Razonamiento lexico.png");
                    imageHeader.SetImageBitmap(bmp2);
                    subjectTextHeader.Text = PageTopic;
                    subjectNameTextHeader.Text = "Razonamiento verbal y vocabulario";
                    subjectTextHeader.SetTextColor(Android.Graphics.Color.ParseColor("#000000"));
                    subjectNameTextHeader.SetTextColor(Android.Graphics.Color.ParseColor("#000000"));
                    break;

                case "Ortografía":
                    bmp2 = BitmapFactory.DecodeFile("/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/headers/ortografia.png");
                    imageHeader.SetImageBitmap(bmp2);
                    subjectTextHeader.Text = PageTopic;
                    subjectNameTextHeader.Text = "Normas de Lectura";
                    subjectTextHeader.SetTextColor(Android.Graphics.Color.ParseColor("#000000"));
                    subjectNameTextHeader.SetTextColor(Android.Graphics.Color.ParseColor("#000000"));
                    break;

                case "Gramática":
                    bmp2 = BitmapFactory.DecodeFile("/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/headers/gramatica.png");
                    imageHeader.SetImageBitmap(bmp2);
                    subjectTextHeader.Text = PageTopic;
                    subjectNameTextHeader.Text = "Estructura y coordinacion de las palabras";
                    subjectTextHeader.SetTextColor(Android.Graphics.Color.ParseColor("#000000"));
                    subjectNameTextHeader.SetTextColor(Android.Graphics.Color.ParseColor("#000000"));
                    break;

                case "Me expreso":
                    bmp2 = BitmapFactory.DecodeFile("/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/headers/me exprezo.png");
                    imageHeader.SetImageBitmap(bmp2);
                    subjectTextHeader.Text = PageTopic;
                    subjectNameTextHeader.Text = "Communicacion oral y escrita";
                    subjectTextHeader.SetTextColor(Android.Graphics.Color.ParseColor("#000000"));
                    subjectNameTextHeader.SetTextColor(Android.Graphics.Color.ParseColor("#000000"));
                    break;

                // Here and in the next case the texts turn white. Most other cases set black
                // again, but "Lo que se" sets no colour and "cont" resets only the subject, so
                // white can carry over onto those pages.
                case "Repaso":
                    bmp2 = BitmapFactory.DecodeFile("/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/headers/Repaso.png");
                    imageHeader.SetImageBitmap(bmp2);
                    subjectTextHeader.SetTextColor(Android.Graphics.Color.ParseColor("#FFFFFF"));
                    subjectTextHeader.Text = PageTopic;
                    subjectNameTextHeader.Text = "Assessment";
                    subjectNameTextHeader.SetTextColor(Android.Graphics.Color.ParseColor("#FFFFFF"));
                    break;

                case "Taller literatio":
                    bmp2 = BitmapFactory.DecodeFile("/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/headers/taller literario.png");
                    imageHeader.SetImageBitmap(bmp2);
                    subjectTextHeader.Text = PageTopic;
                    subjectTextHeader.SetTextColor(Android.Graphics.Color.ParseColor("#FFFFFF"));
                    subjectNameTextHeader.Text = "Estructura y contenido literario";
                    subjectNameTextHeader.SetTextColor(Android.Graphics.Color.ParseColor("#FFFFFF"));
                    break;
               
            }
        }

        //This method will bring current page row from local List, show its images and set the page header.
        void UpdateCurrentPage()
        {
            // ElementAt throws if currentPageNumber is outside 0..Count-1. OnCreate and both
            // button handlers keep it in range.
            lstCurrentPageImages = lstFileImages.ElementAt(currentPageNumber);
            // The images are rebuilt before the header lookup, so the page content changes even
            // when the lookup below fails.
            InsertImagesIntoApertura();

            // Any exception in the metadata lookup is swallowed. A non-numeric BookPosition, a
            // null ActiveProfile, or fewer topics than pages all leave the previous page's header
            // in place.
            try
            {
                // The first chapter's topic list is indexed by page number, so topic i labels page
                // i. For example, page index 3 reads lstOfTopics[3] and passes that string to
                // SetHeader.
                SetHeader(Activity1.ActiveProfile.lstMyBookMetadata[int.Parse(MyBookPosition)].Chapters[0].lstOfTopics[currentPageNumber]);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Rebuilds the horizontal image strip from lstCurrentPageImages: it clears the allWebView
        /// layout, then decodes each image into a new ImageView and appends it. On the opening page
        /// (index 0) a white spacer goes in front of the first image, the Apertura image is shown
        /// and the page header is hidden. Every other page hides Apertura and shows the header.
        /// </summary>
        void InsertImagesIntoApertura()
        {

            // One parser instance serves every image on the page.
            myParser prsr = new myParser();
            LinearLayout aWebViewLayout = FindViewById<LinearLayout>(Resource.Id.allWebView);
            // Clearing first stops the previous page's views from staying in the strip alongside
            // the new ones.
            aWebViewLayout.RemoveAllViews();
            // Makes sure the opening-page spacer is added only once, before the first image, even
            // though the check runs for each image in the loop.
            bool IsAppAdded = false;
            foreach (ImageContent myimg in lstCurrentPageImages)
            {
                // The display size is read again for each image. It only decides whether the
                // large-display layout below applies.
                Android.Views.Display display = this.WindowManager.DefaultDisplay;
                Point size = new Point();
                display.GetSize(size);
                int width = size.X;
                int height = size.Y;

                // Forces a full collection before each new image bitmap is decoded.
                System.GC.Collect();


                // The stored ImgUri goes through ParseForSearch, and the returned string is the
                // file path that gets decoded.
                string uri = prsr.ParseForSearch(myimg.ImgUri, null);

                ImageView WebV = new ImageView(this);

                WebV.Visibility = ViewStates.Visible;
                // Decodes the whole file at full size, with no sampling. The decoded width feeds
                // the view width on the large-display branch.
                Bitmap bmp = BitmapFactory.DecodeFile(uri);
                WebV.SetImageBitmap(bmp);

                //Add Margin View 2 Left Of Image
                View WebVR = new View(this);
                View WebVL = new View(this);

                WebVR.Visibility = ViewStates.Visible;
                WebVL.Visibility = ViewStates.Visible;

                WebVR.SetBackgroundColor(Android.Graphics.Color.ParseColor("#FFFFFF"));
                WebVL.SetBackgroundColor(Android.Graphics.Color.ParseColor("#FFFFFF"));
                // Default spacer sizes, in pixels. Only the right-hand spacer is ever added to the
                // strip, and only on the opening page.
                WebVR.LayoutParameters = new ViewGroup.LayoutParams(600, 1000);
                WebVL.LayoutParameters = new ViewGroup.LayoutParams(20, 1000);
                // Only a display reporting exactly 2560 by 1600 gets this layout. Any other size
                // keeps the ImageView's default layout and the 600-pixel spacer.
                if (width == 2560 && height == 1600)
                {
                    // The view is twice the decoded bitmap's width and fills the strip's height,
                    // with the image fitted and centred inside. For example, a 700-pixel-wide
                    // image gets a 1400-pixel view.
                    WebV.LayoutParameters = new ViewGroup.LayoutParams((bmp.Width*2), ViewGroup.LayoutParams.MatchParent);
                    WebV.SetScaleType(ImageView.ScaleType.FitCenter);
                    // On this display the opening-page spacer widens from 600 to 1000 pixels.
                    WebVR.LayoutParameters = new ViewGroup.LayoutParams(1000,1000);
                }


                View WebV2 = new View(this);
                WebV2.Visibility = ViewStates.Visible;

                WebV2.SetBackgroundColor(Android.Graphics.Color.ParseColor("#D1D2D4"));

                ImageView imageHeader = FindViewById<ImageView>(Resource.Id.imgheader);
                WebV2.LayoutParameters = new ViewGroup.LayoutParams(3, 1000);

                // Index 0 is the opening page, which swaps the header image for the Apertura
                // image.
                if (currentPageNumber == 0)
                {
                    if (IsAppAdded == false)
                    {
                        // Added before the first image's view, so the spacer sits at the left of
                        // the strip.
                        aWebViewLayout.AddView(WebVR);
                        IsAppAdded = true;
                    }
                    ImageView appimage = FindViewById<ImageView>(Resource.Id.Apertura);
                    appimage.Visibility = ViewStates.Visible;
                    imageHeader.Visibility = ViewStates.Gone;
                   
                }
                else
                {
                    // Other pages hide the Apertura image again, which matters after moving
                    // forward from the opening page.
                    ImageView appimage = FindViewById<ImageView>(Resource.Id.Apertura);
                    appimage.Visibility = ViewStates.Gone;
                    imageHeader.Visibility = ViewStates.Visible;
                }
                // Each image is appended after any spacer. Page 0 therefore reads spacer, image 1,
                // image 2, image 3, and every other page holds just its two images.
                aWebViewLayout.AddView(WebV);
            }

        }

       /// <summary>
       /// Reads no XML; it fills lstFileImages with 21 pages defined in code. Index 0 holds the
       /// three images of book page 1, and each index i from 1 to 20 holds the two images of book
       /// page i + 9, so index 1 is page 10 and index 20 is page 29. Adding or removing a page
       /// changes pageCount and shifts which metadata topic heads each page, since headers are
       /// looked up by the same index.
       /// </summary>
       void LoadImagesFromXML()
        {
            List<ImageContent> listOfImagesPageOne = new List<ImageContent>();
            List<ImageContent> listOfImagesPageTwo = new List<ImageContent>();
            List<ImageContent> listOfImagesPageThree = new List<ImageContent>();
            List<ImageContent> listOfImagesPageFour = new List<ImageContent>();
            List<ImageContent> listOfImagesPageFive = new List<ImageContent>();
            List<ImageContent> listOfImagesPageSix = new List<ImageContent>();
            List<ImageContent> listOfImagesPageSeven = new List<ImageContent>();
            List<ImageContent> listOfImagesPageEight = new List<ImageContent>();
            List<ImageContent> listOfImagesPageNine = new List<ImageContent>();
            List<ImageContent> listOfImagesPageTen = new List<ImageContent>();
            List<ImageContent> listOfImagesPageEleven = new List<ImageContent>();
            List<ImageContent> listOfImagesPageTwelve = new List<ImageContent>();
            List<ImageContent> listOfImagesPageThirteen = new List<ImageContent>();
            List<ImageContent> listOfImagesPageFourteen = new List<ImageContent>();
            List<ImageContent> listOfImagesPageFifteen = new List<ImageContent>();
            List<ImageContent> listOfImagesPageSixteen = new List<ImageContent>();
            List<ImageContent> listOfImagesPageSeventeen = new List<ImageContent>();
            List<ImageContent> listOfImagesPageEighteen = new List<ImageContent>();
            List<ImageContent> listOfImagesPageNineteen = new List<ImageContent>();
            List<ImageContent> listOfImagesPageTwenty = new List<ImageContent>();
            List<ImageContent> listOfImagesPageTwentyOne = new List<ImageContent>();
            
            listOfImagesPageOne.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 1 #1.png", string.Empty, string.Empty, string.Empty));
            listOfImagesPageOne.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 1 #2.png", string.Empty, string.Empty, string.Empty));
            listOfImagesPageOne.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 1 #3.png", string.Empty, string.Empty, string.Empty));
            // The order of these Add calls sets the page order, because pages are found only by
            // their position.
            lstFileImages.Add(listOfImagesPageOne);


            listOfImagesPageTwo.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 10 #1.png", string.Empty, string.Empty, string.Empty));
            listOfImagesPageTwo.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 10 #2.png", string.Empty, string.Empty, string.Empty));
            lstFileImages.Add(listOfImagesPageTwo);

            listOfImagesPageThree.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 11 #1.png", string.Empty, string.Empty, string.Empty));
            listOfImagesPageThree.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 11 #2.png", string.Empty, string.Empty, string.Empty));
            lstFileImages.Add(listOfImagesPageThree);

            listOfImagesPageFour.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 12 #1.png", string.Empty, string.Empty, string.Empty));
            listOfImagesPageFour.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 12 #2.png", string.Empty, string.Empty, string.Empty));
            lstFileImages.Add(listOfImagesPageFour);

            listOfImagesPageFive.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 13 #1.png", string.Empty, string.Empty, string.Empty));
            listOfImagesPageFive.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 13 #2.png", string.Empty, string.Empty, string.Empty));
            lstFileImages.Add(listOfImagesPageFive);

            listOfImagesPageSix.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 14 #1.png", string.Empty, string.Empty, string.Empty));
            listOfImagesPageSix.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 14 #2.png", string.Empty, string.Empty, string.Empty));
            lstFileImages.Add(listOfImagesPageSix);

            listOfImagesPageSeven.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 15 #1.png", string.Empty, string.Empty, string.Empty));
            listOfImagesPageSeven.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 15 #2.png", string.Empty, string.Empty, string.Empty));
            lstFileImages.Add(listOfImagesPageSeven);

            listOfImagesPageEight.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 16 #1.png", string.Empty, string.Empty, string.Empty));
            listOfImagesPageEight.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 16 #2.png", string.Empty, string.Empty, string.Empty));
            lstFileImages.Add(listOfImagesPageEight);

            listOfImagesPageNine.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 17 #1.png", string.Empty, string.Empty, string.Empty));
            listOfImagesPageNine.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 17 #2.png", string.Empty, string.Empty, string.Empty));
            lstFileImages.Add(listOfImagesPageNine);

            listOfImagesPageTen.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 18 #1.png", string.Empty, string.Empty, string.Empty));
            listOfImagesPageTen.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 18 #2.png", string.Empty, string.Empty, string.Empty));
            lstFileImages.Add(listOfImagesPageTen);

            listOfImagesPageEleven.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 19 #1.png", string.Empty, string.Empty, string.Empty));
            listOfImagesPageEleven.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 19 #2.png", string.Empty, string.Empty, string.Empty));
            lstFileImages.Add(listOfImagesPageEleven);
            
            listOfImagesPageTwelve.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 20 #1.png", string.Empty, string.Empty, string.Empty));
            listOfImagesPageTwelve.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 20 #2.png", string.Empty, string.Empty, string.Empty));
            lstFileImages.Add(listOfImagesPageTwelve);

            listOfImagesPageThirteen.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 21 #1.png", string.Empty, string.Empty, string.Empty));
            listOfImagesPageThirteen.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 21 #2.png", string.Empty, string.Empty, string.Empty));
            lstFileImages.Add(listOfImagesPageThirteen);

            listOfImagesPageFourteen.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 22 #1.png", string.Empty, string.Empty, string.Empty));
            listOfImagesPageFourteen.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 22 #2.png", string.Empty, string.Empty, string.Empty));
            lstFileImages.Add(listOfImagesPageFourteen);

            listOfImagesPageFifteen.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 23 #1.png", string.Empty, string.Empty, string.Empty));
            listOfImagesPageFifteen.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 23 #2.png", string.Empty, string.Empty, string.Empty));
            lstFileImages.Add(listOfImagesPageFifteen);

            listOfImagesPageSixteen.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 24 #1.png", string.Empty, string.Empty, string.Empty));
            listOfImagesPageSixteen.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 24 #2.png", string.Empty, string.Empty, string.Empty));
            lstFileImages.Add(listOfImagesPageSixteen);

            listOfImagesPageSeventeen.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 25 #1.png", string.Empty, string.Empty, string.Empty));
            listOfImagesPageSeventeen.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 25 #2.png", string.Empty, string.Empty, string.Empty));
            lstFileImages.Add(listOfImagesPageSeventeen);

            listOfImagesPageEighteen.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 26 #1.png", string.Empty, string.Empty, string.Empty));
            listOfImagesPageEighteen.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 26 #2.png", string.Empty, string.Empty, string.Empty));
            lstFileImages.Add(listOfImagesPageEighteen);

            listOfImagesPageNineteen.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 27 #1.png", string.Empty, string.Empty, string.Empty));
            listOfImagesPageNineteen.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 27 #2.png", string.Empty, string.Empty, string.Empty));
            lstFileImages.Add(listOfImagesPageNineteen);

            listOfImagesPageTwenty.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 28 #1.png", string.Empty, string.Empty, string.Empty));
            listOfImagesPageTwenty.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 28 #2.png", string.Empty, string.Empty, string.Empty));
            lstFileImages.Add(listOfImagesPageTwenty);

            listOfImagesPageTwentyOne.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 29 #1.png", string.Empty, string.Empty, string.Empty));
            listOfImagesPageTwentyOne.Add(new LorraRio.Books.BookModels.ImageContent("2", "/storage/emulated/0/.ValreTra/Books/Demo/ParaCrecer4/pag 29 #2.png", string.Empty, string.Empty, string.Empty));
            // Last page, at index 20, which is where LoadNextPage stops.
            lstFileImages.Add(listOfImagesPageTwentyOne);
           
        }

        //Previous page btn selected
        void LoadPreviousPage()
        {
            // Forces a collection before the current page's bitmaps are replaced.
            System.GC.Collect();
            // Moves back only from index 1 or above; at index 0 a click does nothing. The upper
            // bound always holds, since LoadNextPage never goes past pageCount - 1.
            if (currentPageNumber < pageCount && currentPageNumber > 0)
            {
                currentPageNumber -= 1;
                UpdateCurrentPage();
            }
        }
        //Next page btn selected
        void LoadNextPage()
        {
            // Forces a collection before the next page's bitmaps are decoded.
            System.GC.Collect();
            // Stops at the last index. With 21 pages, index 20 is the end and a further click does
            // nothing, which keeps ElementAt in range.
            if (currentPageNumber < pageCount - 1)
            {
                currentPageNumber += 1;
                UpdateCurrentPage();
            }

        }
    }
}
