/*
 * Shows a book's appendix pages in landscape, one page at a time, from an XML file whose path
 * arrives in the "BookLocation" intent extra. OnCreate parses that file into page settings and
 * into parallel per-page collections of texts, boxes and images, matched by position.
 * UpdateCurrentPage copies the current index's entries into the lstCurrent fields, hides every
 * panel, then switches on the page's PageStyle to pick a header and call one layout method that
 * fills its views from those fields. The next and back buttons move the index and redraw. HTML
 * text goes through Html.FromHtml with this activity as image getter, so GetDrawable decodes and
 * sizes each inline image.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;

using System.Xml.Linq;
using System.Collections.ObjectModel;
using LorraRio.Books.BookModels;
using IxveTor.Classes;


namespace IxveTor.Activities
{
    /// <summary>
    /// Landscape follows the sensor. Implementing Html.IImageGetter lets every Html.FromHtml call
    /// below pass `this`, so embedded img tags are loaded through GetDrawable.
    /// </summary>
    [Activity(Label = "Apendice",ScreenOrientation = Android.Content.PM.ScreenOrientation.SensorLandscape , Theme = "@style/myTheme")]
    public class AllApendicesActivity : Activity, Android.Text.Html.IImageGetter
    {
        /// <summary>
        /// Scratch variable for LoadContentTextFromXML. Each loop pass overwrites it with that
        /// page's query before adding it to lstFileContentText.
        /// </summary>
        IEnumerable<ContentText> lstPageContentText;
        /// <summary>
        /// Starts empty and is replaced by LoadXML. Every loader query reads the instance held at
        /// the moment the query is built.
        /// </summary>
        XDocument xdoc = new XDocument();
        /// <summary>
        /// One shared myParser. Every text and image path passes through its ParseForSearch before
        /// display or decoding.
        /// </summary>
        myParser parser = new myParser();

        ImageButton btnNext;
        ImageButton btnBack;

        /// <summary>
        /// Replaced by UpdateCurrentPage with the current page's entry. The layout methods read its
        /// TitleLetter, PageTitle, Epigraph and Materia.
        /// </summary>
        BookSettings currentPageSettings = new BookSettings();

        /// <summary>
        /// Holds whichever bitmap was decoded most recently. Each decode below overwrites it, and
        /// the views keep their own reference to the bitmap they show.
        /// </summary>
        Bitmap Img1;

        /// <summary>
        /// These four collections hold one lazy query per page list element, in document order.
        /// Position i is taken to belong to page i, so the lists must stay aligned with the
        /// PageSettings entries.
        /// </summary>
        ObservableCollection<IEnumerable<ContentText>> lstFileContentText = new ObservableCollection<IEnumerable<ContentText>>();
        ObservableCollection<IEnumerable<RegContentBox>> lstFileRegContentBoxes = new ObservableCollection<IEnumerable<RegContentBox>>();
        ObservableCollection<IEnumerable<SpContentBox>> lstFileSpContentBoxes = new ObservableCollection<IEnumerable<SpContentBox>>();
        ObservableCollection<IEnumerable<ImageContent>> lstFileImages = new ObservableCollection<IEnumerable<ImageContent>>();

        /// <summary>
        /// Current-page views of the collections above, set by UpdateCurrentPage. Click handlers
        /// read these fields when clicked, not when attached, so they show whatever page is current
        /// at that time.
        /// </summary>
        IEnumerable<ContentText> lstCurrentPageContentText;
        IEnumerable<RegContentBox> lstCurrentPageRegContentBox;
        IEnumerable<SpContentBox> lstcurrentPageSpContentBox;
        IEnumerable<ImageContent> lstcurrentPageImages;

        string myBookLocation;

        /// <summary>
        /// Zero-based index into lstpageSettings and all per-file collections. The toasts show it
        /// plus one.
        /// </summary>
        int currentPageNumber = 0;

        /// <summary>
        /// A deferred LINQ query, not a list. Each Count or ElementAt runs it again over xdoc and
        /// builds new BookSettings objects.
        /// </summary>
        IEnumerable<BookSettings> lstpageSettings;

        /// <summary>
        /// Set once in OnCreate from the number of PageSettings elements. It bounds both navigation
        /// methods.
        /// </summary>
        int pageCount = 0;

        ImageView HeaderDeApendices;

        Typeface Contentfont;


        /// <summary>
        /// Wires the views and buttons, parses the book file, then draws page 0. The load order
        /// matters: LoadXML must run first because it assigns xdoc, which the other three loaders
        /// read.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.AllApendixView);

            // When the extra is absent, the fallback text is still passed to LoadXML and
            // XDocument.Load as a file path.
            myBookLocation = Intent.GetStringExtra("BookLocation") ?? "Data not Available";
            HeaderDeApendices = FindViewById<ImageView>(Resource.Id.HeaderDeApendice);
            btnBack = FindViewById<ImageButton>(Resource.Id.backButt);
            btnNext = FindViewById<ImageButton>(Resource.Id.nextButt);
            // Loaded once from the app assets and reused for titles and body text in several
            // layouts.
            Contentfont = Typeface.CreateFromAsset(Assets, "frutiger-lt-45-light-1361546693.ttf");

            btnBack.Click += (c, d) =>
            {
                LoadPreviousPage();
            };

            btnNext.Click += (c, d) =>
            {
                LoadNextPage();
            };

            // LoadXML also loads the page settings and the content texts. The remaining three
            // calls fill the box and image collections.
            LoadXML(myBookLocation);
            LoadRegularContentBoxesFromXML();
            LoadImagesFromXML();
            LoadSpecialContentBoxesFromXML();

            // Counting enumerates the settings query. A book with no PageSettings gives zero, and
            // UpdateCurrentPage then fails on ElementAt(0).
            pageCount = lstpageSettings.Count();
            // Draws the first page, since currentPageNumber is still 0 here.
            UpdateCurrentPage();
        }

        /// <summary>
        /// Picks entry currentPageNumber from all five sources, clears the screen, then shows one
        /// layout chosen by PageStyle. ElementAt throws ArgumentOutOfRangeException if any per-page
        /// collection has fewer lists than there are PageSettings. A PageStyle matching no case
        /// leaves every panel hidden, and the header keeps the previous page's image.
        /// </summary>
        void UpdateCurrentPage()
        {
            lstCurrentPageContentText = lstFileContentText.ElementAt(currentPageNumber);
            lstCurrentPageRegContentBox = lstFileRegContentBoxes.ElementAt(currentPageNumber);
            currentPageSettings = lstpageSettings.ElementAt(currentPageNumber);
            lstcurrentPageSpContentBox = lstFileSpContentBoxes.ElementAt(currentPageNumber);
            lstcurrentPageImages = lstFileImages.ElementAt(currentPageNumber);

            // Must run before the switch. Each layout only makes its own panel visible, so without
            // this the previous page's panel would stay on screen.
            HideThings();

            switch (currentPageSettings.PageStyle)
            {

                case "References":

                    HeaderDeApendices.SetImageResource(Resource.Drawable.header_ref);
                    ImageLayout();

                    break;

                case "Student Handbook":

                    HeaderDeApendices.SetImageResource(Resource.Drawable.header_student_guide);
                    ImageLayoutIng();

                    break;

                case "RAE":

                    HeaderDeApendices.SetImageResource(Resource.Drawable.header_rae);
                    TextosLayout();

                    break;

                case "Conjugacion de verbos":

                    HeaderDeApendices.SetImageResource(Resource.Drawable.header_conj);
                    ImageLayout();

                    break;

                case "Apertura":

                    // The header depends on the folder in the book path. A path holding "/0/Esp/"
                    // or "/0/Ing/" gets the student-text header, any other path gets the section's
                    // own header. The same test recurs in "Contenido 1" and "Apertura 1".
                    if (myBookLocation.Contains("/0/Esp/") || myBookLocation.Contains("/0/Ing/"))
                    {
                        HeaderDeApendices.SetImageResource(Resource.Drawable.header_texto_del_estudiante);
                    }
                    else
                    {
                        HeaderDeApendices.SetImageResource(Resource.Drawable.header_apertura);
                    }
                    ImageLayout();

                    break;

                case "Mas lecturas":

                    HeaderDeApendices.SetImageResource(Resource.Drawable.header_mas_lecturas);
                    MasLecturas();

                    break;

                // Matches but sets no header and no layout, so only what HideThings left (nothing)
                // shows under the previous header.
                case "Mas lecturas (SUPERIOR)":

                    break;

                case "Contenido 1":

                    if (myBookLocation.Contains("/0/Esp/") || myBookLocation.Contains("/0/Ing/"))
                    {
                        HeaderDeApendices.SetImageResource(Resource.Drawable.header_texto_del_estudiante);
                    }
                    else
                    {
                        HeaderDeApendices.SetImageResource(Resource.Drawable.header_contenido);
                    }

                    ImageLayout();
                    break;

                case "Apertura 1":

                    if (myBookLocation.Contains("/0/Esp/") || myBookLocation.Contains("/0/Ing/"))
                    {
                        HeaderDeApendices.SetImageResource(Resource.Drawable.header_texto_del_estudiante);
                    }
                    else
                    {
                        HeaderDeApendices.SetImageResource(Resource.Drawable.apertura_oxford);
                    }

                    ImageLayout();
                    break;

                // Both labels share one branch, so either spelling in PageStyle opens the
                // study-techniques layout.
                case "T�cnicas de estudio":
                case "Tecnica de estudio":

                    HeaderDeApendices.SetImageResource(Resource.Drawable.header_tecnicas);
                    Tecnicas();

                    break;
                
                case "Appendix":

                    HeaderDeApendices.SetImageResource(Resource.Drawable.header_math);
                    ImageLayoutMat();

                    break;
                case "Bibliografia":

                    HeaderDeApendices.SetImageResource(Resource.Drawable.header_bibliografia);
                    TextosLayout();

                    break;

                // Reuses the bibliography header image with the image layout.
                case "Mapas":

                    HeaderDeApendices.SetImageResource(Resource.Drawable.header_bibliografia);
                    ImageLayout();

                    break;
            
            }
        }
            /// <summary>
            /// Builds one RegContentBox query per PageRgCBoxesList element, in document order.
            /// Descendants also matches RgCBox elements nested deeper. Missing child elements make
            /// .Value throw NullReferenceException, but only when the page's query is first
            /// enumerated.
            /// </summary>
            private void LoadRegularContentBoxesFromXML()
            {
                foreach (XElement pageRgCBoxList in xdoc.Descendants("PageRgCBoxesList"))
                {
                    var lstRegCBox = from cBox in pageRgCBoxList.Descendants("RgCBox")
                                     select new RegContentBox(
                                         cBox.Element("Id").Value,
                                         cBox.Element("Title").Value,
                                         cBox.Element("TitleLetter").Value,
                                         cBox.Element("Subtitle").Value,
                                         cBox.Element("ParagraphText").Value,
                                         cBox.Element("Style").Value
                                     );

                    lstFileRegContentBoxes.Add(lstRegCBox);
                }
            }

            /// <summary>
            /// Same pattern as the regular boxes, with two image paths and two captions per SpCBox.
            /// ImageLayoutIng and Tecnicas read these by position: index 0, 1 and 2.
            /// </summary>
            private void LoadSpecialContentBoxesFromXML()
            {
                foreach (XElement pageSpCBoxList in xdoc.Descendants("PageSpCBoxesList"))
                {
                    var lstSpCBox = from cBox in pageSpCBoxList.Descendants("SpCBox")
                                    select new SpContentBox(
                                        cBox.Element("Id").Value,
                                        cBox.Element("Title").Value,
                                        cBox.Element("TitleLetter").Value,
                                        cBox.Element("Subtitle").Value,
                                        cBox.Element("ParagraphText").Value,
                                        cBox.Element("Style").Value,
                                        cBox.Element("ImgUri1").Value,
                                        cBox.Element("Calce1").Value,
                                        cBox.Element("ImgUri2").Value,
                                        cBox.Element("Calce2").Value
                                    );

                    lstFileSpContentBoxes.Add(lstSpCBox);
                }
            }

            /// <summary>
            /// One ImageContent query per PageImageContentList. ImgUri is the field every layout
            /// decodes. ImgThumbUri and Calce are read into the objects but not used by this
            /// activity.
            /// </summary>
            private void LoadImagesFromXML()
            {
                foreach (XElement pageImageContentList in xdoc.Descendants("PageImageContentList"))
                {
                    var lstImageContent = from img in pageImageContentList.Descendants("ImageContent")
                                          select new ImageContent(
                                              img.Element("Id").Value,
                                              img.Element("ImgUri").Value,
                                              img.Element("Calce").Value,
                                              img.Element("ImgThumbUri").Value
                                          );

                    lstFileImages.Add(lstImageContent);
                }
            }


            /// <summary>
            /// Study-techniques layout with up to two tabs. Tab 1 shows the first SpContentBox and
            /// tab 2 the second. The page needs at least one SpContentBox, because ElementAt(0) is
            /// called outside any try block.
            /// </summary>
            private void Tecnicas()
            {
                ScrollView scrol = FindViewById<ScrollView>(Resource.Id.idScrollTTO);
                // Resets scrolling so a new page starts at the top, not at the previous page's
                // offset.
                scrol.ScrollTo(0, 0);
                DisplayMetrics metrics = Resources.DisplayMetrics;

                RelativeLayout RtoR = FindViewById<RelativeLayout>(Resource.Id.TTOR);
                RtoR.Visibility = ViewStates.Visible;

                TextView Body = FindViewById<TextView>(Resource.Id.TTOlatin);
                TextView tittle = FindViewById<TextView>(Resource.Id.TTtittle);
                tittle.Text = currentPageSettings.TitleLetter + currentPageSettings.PageTitle;
                TextView Epigraph = FindViewById<TextView>(Resource.Id.TTO);
                Epigraph.Text = currentPageSettings.Epigraph;
                Epigraph.SetTypeface(Contentfont, TypefaceStyle.Normal);

                TextView tituloParte = FindViewById<TextView>(Resource.Id.TTOPARTE);
                tituloParte.Text = lstcurrentPageSpContentBox.ElementAt(0).Title;
                tituloParte.SetTypeface(Contentfont, TypefaceStyle.Bold);
                tituloParte.SetTextColor(Color.Rgb(247, 143, 30));

                // A blank first paragraph leaves Body with whatever text it already had.
                if (lstcurrentPageSpContentBox.ElementAt(0).ParagraphText.Trim() != string.Empty)
                {
                    Body.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ParagraphText, "espanol"), this, null);
                }

                Button boton1 = FindViewById<Button>(Resource.Id.T1);
                Button boton2 = FindViewById<Button>(Resource.Id.T2);
                // Tab styling: the active tab is orange (247, 143, 30), inactive ones gray. Tab 1
                // starts active.
                boton1.SetBackgroundColor(Color.Rgb(247, 143, 30));
                boton2.SetBackgroundColor(Color.ParseColor("#a7a9ac"));

                // Shows tab 1 only when its paragraph has non-blank text. Any exception also hides
                // it.
                try
                {
                    if (lstcurrentPageSpContentBox.ElementAt(0).ParagraphText.Trim() != string.Empty)
                    {
                        boton1.Text = lstcurrentPageSpContentBox.ElementAt(0).Title;
                        boton1.Visibility = ViewStates.Visible;

                    }
                    else
                    {
                        boton1.Visibility = ViewStates.Gone;
                    }

                }
                catch
                {
                    boton1.Visibility = ViewStates.Gone;
                }

                // Re-renders box 0 on click. The handler reads lstcurrentPageSpContentBox at click
                // time.
                boton1.Click += (c, d) =>
                {
                    boton1.SetBackgroundColor(Color.Rgb(247, 143, 30));
                    boton2.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
                    Body.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ParagraphText, "espanol"), this, null);
                    tituloParte.Text = lstcurrentPageSpContentBox.ElementAt(0).Title;
                    tituloParte.SetTypeface(Contentfont, TypefaceStyle.Bold);
                    tituloParte.SetTextColor(Color.Rgb(247, 143, 30));
                };

                // With a single SpContentBox, ElementAt(1) throws ArgumentOutOfRangeException, and
                // the catch hides tab 2. A second box with a blank paragraph hides it too.
                try
                {
                    if (lstcurrentPageSpContentBox.ElementAt(1).ParagraphText.Trim() != string.Empty)
                    {
                        boton2.Text = lstcurrentPageSpContentBox.ElementAt(1).Title;
                        boton2.Visibility = ViewStates.Visible;

                    }
                    else
                    {
                        boton2.Visibility = ViewStates.Gone;
                    }

                }
                catch
                {
                    boton2.Visibility = ViewStates.Gone;
                }

                // Mirrors tab 1 for box 1 and swaps the orange and gray colors.
                boton2.Click += (c, d) =>
                {
                    boton2.SetBackgroundColor(Color.Rgb(247, 143, 30));
                    boton1.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
                    Body.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(1).ParagraphText, "espanol"), this, null);
                    tituloParte.Text = lstcurrentPageSpContentBox.ElementAt(1).Title;
                    tituloParte.SetTypeface(Contentfont, TypefaceStyle.Bold);
                    tituloParte.SetTextColor(Color.Rgb(247, 143, 30));
                };
            }

        /// <summary>
        /// Reading layout: the first RegContentBox on the left, and ContentText plus a picture on
        /// the right. Exactly one ContentText gives a single right-hand entry paired with image
        /// index 1. Any other count, zero included, takes the two-part branch, which reads
        /// ContentText 0 immediately and so needs at least one.
        /// </summary>
        private void MasLecturas()
        {
            RelativeLayout RMasLec = FindViewById<RelativeLayout>(Resource.Id.RMasLec);
            RMasLec.Visibility = ViewStates.Visible;
            BitmapFactory.Options options = new BitmapFactory.Options();
            // Sample size 1 decodes bitmaps at full resolution with no subsampling.
            options.InSampleSize = 1;

            TextView tittle = FindViewById<TextView>(Resource.Id.TTtittle);
            tittle.Text = currentPageSettings.TitleLetter + currentPageSettings.PageTitle;

            TextView onlyLeftTittle = FindViewById<TextView>(Resource.Id.OnlyLeftTittle);
            // Sizes are in scaled pixels, the TextView default unit.
            onlyLeftTittle.TextSize = 18;
            TextView OnleleftContent = FindViewById<TextView>(Resource.Id.OnlyLeftContent);
            OnleleftContent.TextSize = 16;
            TextView rightTitle = FindViewById<TextView>(Resource.Id.Mas1Time);
            TextView rightContent = FindViewById<TextView>(Resource.Id.Ingles);
            rightTitle.TextSize = 18;
            rightContent.TextSize = 16;

            ImageView Maspic = FindViewById<ImageView>(Resource.Id.MasPIC);
            Maspic.Visibility = ViewStates.Visible;

            onlyLeftTittle.Text = lstCurrentPageRegContentBox.ElementAt(0).Title;
            OnleleftContent.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt(0).ParagraphText, "Espa�ol"), this, null);

            if (lstCurrentPageContentText.Count() == 1)
            {
                rightTitle.Text = lstCurrentPageContentText.ElementAt(0).Title;
                rightContent.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, "Espa�ol"), this, null);

                // The single-text case uses the second image (index 1). With fewer than two images
                // ElementAt throws, and the catch hides the picture.
                try
                {
                    string Arch = parser.ParseForSearch(lstcurrentPageImages.ElementAt(1).ImgUri, string.Empty);
                    Img1 = null;
                    Img1 = BitmapFactory.DecodeFile(Arch, options);
                    Maspic.SetImageBitmap(Img1);

                }
                catch
                {
                    Maspic.Visibility = ViewStates.Gone;
                }


            }
            else
            {
                // Replaces the header UpdateCurrentPage just set, so two-part pages get the
                // superior header.
                HeaderDeApendices.SetImageResource(Resource.Drawable.header_mas_lecturas_superior);

                ImageButton backLR = FindViewById<ImageButton>(Resource.Id.backLR);
                backLR.Visibility = ViewStates.Visible;

                ImageButton nextLR = FindViewById<ImageButton>(Resource.Id.nextLR);
                nextLR.Visibility = ViewStates.Visible;

                TextView page = FindViewById<TextView>(Resource.Id.LRpg);
                page.Visibility = ViewStates.Visible;
                // The label is fixed at two parts. The back and next handlers switch only between
                // entries 0 and 1.
                page.Text = "1 of 2";

                rightTitle.Text = lstCurrentPageContentText.ElementAt(0).Title;
                rightContent.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, "Espa�ol"), this, null);

                try
                {
                    string Arch = parser.ParseForSearch(lstcurrentPageImages.ElementAt(0).ImgUri, string.Empty);
                    Img1 = null;
                    Img1 = BitmapFactory.DecodeFile(Arch, options);
                    Maspic.SetImageBitmap(Img1);

                }
                catch
                {
                    Maspic.Visibility = ViewStates.Gone;
                }


                // Back returns to part 1. It makes the picture visible again first, because a
                // failed load in part 2 may have hidden it.
                backLR.Click += (c, d) =>
                {
                    page.Text = "1 of 2";
                    Maspic.Visibility = ViewStates.Visible;
                    rightTitle.Text = lstCurrentPageContentText.ElementAt(0).Title;
                    rightContent.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, "Espa�ol"), this, null);
                    try
                    {
                        string Arch = parser.ParseForSearch(lstcurrentPageImages.ElementAt(0).ImgUri, string.Empty);
                        Img1 = null;
                        Img1 = BitmapFactory.DecodeFile(Arch, options);
                        Maspic.SetImageBitmap(Img1);

                    }
                    catch
                    {
                        Maspic.Visibility = ViewStates.Gone;
                    }
                };

                // Part 2 shows ContentText 1 with image 1. If there is no second entry,
                // ElementAt(1) here throws outside any try block.
                nextLR.Click += (c, d) =>
                {
                    page.Text = "2 of 2";
                    rightTitle.Text = lstCurrentPageContentText.ElementAt(1).Title;
                    rightContent.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageContentText.ElementAt(1).ParagraphText, "Espa�ol"), this, null);

                    try
                    {
                        Maspic.Visibility = ViewStates.Visible;
                        string Arch = parser.ParseForSearch(lstcurrentPageImages.ElementAt(1).ImgUri, string.Empty);
                        Img1 = null;
                        Img1 = BitmapFactory.DecodeFile(Arch, options);
                        Maspic.SetImageBitmap(Img1);

                    }
                    catch
                    {
                        Maspic.Visibility = ViewStates.Gone;
                    }

                };

            }

        }

        /// <summary>
        /// Shows the first ContentText as a bold 24sp title over a 20sp paragraph in the dynamic
        /// container. Both are padded in density-independent units: at density 2, 20 becomes 40
        /// pixels. Materia from the page settings is the second argument to ParseForSearch.
        /// </summary>
        private void TextosLayout()
        {
            ScrollView scroll = FindViewById<ScrollView>(Resource.Id.idScrollTTextos);
            scroll.ScrollTo(0, 0);
            // A single-image page before this one hid the scroll view behind its picture.
            FindViewById<LinearLayout>(Resource.Id.PictureLinearLayout).Visibility = ViewStates.Gone;
            scroll.Visibility = ViewStates.Visible;
            DisplayMetrics metrics = Resources.DisplayMetrics;

            RelativeLayout Texts = FindViewById<RelativeLayout>(Resource.Id.TTextos);
            Texts.Visibility = ViewStates.Visible;

            LinearLayout LT = FindViewById<LinearLayout>(Resource.Id.TtextosLayout);//Dynamic
            // Clears views added for an earlier page, so TextosLayout and ImageLayout, which share
            // this container, never stack content.
            LT.RemoveAllViews();
            TextView tTitle = FindViewById<TextView>(Resource.Id.TTtittle);
            tTitle.Text = currentPageSettings.TitleLetter + currentPageSettings.PageTitle;
            TextView Tex1 = new TextView(this);
            TextView Tex1t = new TextView(this);//Dynamic
            Tex1t.Text = parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).Title, currentPageSettings.Materia);
            Tex1t.SetTypeface(Contentfont, TypefaceStyle.Bold);
            Tex1t.SetPadding((int)(20 * metrics.Density), (int)(10 * metrics.Density), 0, (int)(5 * metrics.Density));
            Tex1t.TextSize = 24;
            Tex1.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, currentPageSettings.Materia), this, null);
            Tex1.SetTypeface(Contentfont, TypefaceStyle.Normal);
            Tex1.SetPadding((int)(20 * metrics.Density), (int)(20 * metrics.Density), 0, (int)(5 * metrics.Density));
            Tex1.TextSize = 20;
            
            
            LT.AddView(Tex1t);
            LT.AddView(Tex1);
        }

        /// <summary>
        /// Image page sharing the TTextos panel with TextosLayout. Exactly one image with a
        /// non-blank path fills PictureLinearLayout and hides the scroll view. Otherwise every
        /// image is stacked in the scroll container. Zero images take the second branch and leave
        /// the list empty.
        /// </summary>
        private void ImageLayout()
        {
            ScrollView scrol = FindViewById<ScrollView>(Resource.Id.idScrollTTextos);
            scrol.ScrollTo(0, 0);
            LinearLayout OnePic = FindViewById<LinearLayout>(Resource.Id.PictureLinearLayout);
            RelativeLayout ImgScreen = FindViewById<RelativeLayout>(Resource.Id.TTextos);
            ImgScreen.Visibility = ViewStates.Visible;

            LinearLayout ImgS = FindViewById<LinearLayout>(Resource.Id.TtextosLayout);//dynamic
            ImgS.RemoveAllViews();
            TextView tImg = FindViewById<TextView>(Resource.Id.TTtittle);
            tImg.Text = currentPageSettings.TitleLetter + currentPageSettings.PageTitle;
            DisplayMetrics metrics = Resources.DisplayMetrics;
            BitmapFactory.Options imageSize = new BitmapFactory.Options();
            imageSize.InSampleSize = 1;

            // Count() and ElementAt each enumerate the lazy image query, building fresh
            // ImageContent objects each time.
            if (lstcurrentPageImages.Count() == 1 && lstcurrentPageImages.ElementAt(0).ImgUri.Trim() != string.Empty)//It is only One picture
            {
                OnePic.Visibility = ViewStates.Visible;
                OnePic.RemoveAllViews();
                scrol.Visibility = ViewStates.Gone;

                // ImageViewExt is added with MatchParent in both directions, so it takes the whole
                // picture area.
                ImageViewExt Img = new ImageViewExt(this);
                string Arch = parser.ParseForSearch(lstcurrentPageImages.ElementAt(0).ImgUri.Trim(), string.Empty);
                Img1 = null;
                Img1 = BitmapFactory.DecodeFile(Arch, imageSize);
                Drawable image = new BitmapDrawable(Resources, Img1);
                int w = image.IntrinsicWidth;
                int h = image.IntrinsicHeight;

                RelativeLayout.LayoutParams LParam = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent); ;

                Img.SetImageBitmap(Img1);

                OnePic.AddView(Img, LParam);

            }
            else
            {
                // Undoes the single-picture state a previous page may have left, the same reset
                // TextosLayout performs.
                OnePic.Visibility = ViewStates.Gone;
                scrol.Visibility = ViewStates.Visible;
                foreach (ImageContent theImg in lstcurrentPageImages)
                {

                    ImageView Img = new ImageView(this);
                    string Arch = parser.ParseForSearch(theImg.ImgUri, string.Empty);
                    Img1 = null;
                    Img1 = BitmapFactory.DecodeFile(Arch, imageSize);
                    Drawable image = new BitmapDrawable(Resources, Img1);
                    int w = image.IntrinsicWidth;
                    int h = image.IntrinsicHeight;

                    // Each view is sized to the drawable's intrinsic size times the screen
                    // density. For example, 300 by 200 at density 2 gives a 600 by 400 pixel view.
                    // FitXy stretches the bitmap to that box.
                    RelativeLayout.LayoutParams LParam = new RelativeLayout.LayoutParams((int)(w * metrics.Density), (int)(h * metrics.Density));

                    Img.SetImageBitmap(Img1);
                    Img.SetScaleType(ImageView.ScaleType.FitXy);
                    ImgS.AddView(Img, LParam);
                }
            }
        }

        /// <summary>
        /// Appendix layout that lays every image of the page side by side in a horizontal scroll
        /// strip inside the AppendixR panel.
        /// </summary>
        private void ImageLayoutMat()
        {
            HorizontalScrollView scrol = FindViewById<HorizontalScrollView>(Resource.Id.MathscrH);
            scrol.ScrollTo(0, 0);

            RelativeLayout ImgScreen = FindViewById<RelativeLayout>(Resource.Id.AppendixR);
            ImgScreen.Visibility = ViewStates.Visible;
            LinearLayout ImgS = FindViewById<LinearLayout>(Resource.Id.Mathinner);//dynamic
            ImgS.RemoveAllViews();

            TextView tImg = FindViewById<TextView>(Resource.Id.TTtittle);
            tImg.Text = currentPageSettings.TitleLetter + currentPageSettings.PageTitle;
            DisplayMetrics metrics = Resources.DisplayMetrics;
            BitmapFactory.Options imageSize = new BitmapFactory.Options();
            imageSize.InSampleSize = 1;
            RelativeLayout.LayoutParams LParam;

            foreach (ImageContent theImg in lstcurrentPageImages)
            {
                ImageView Img = new ImageView(this);
                string Arch = parser.ParseForSearch(theImg.ImgUri, string.Empty);
                Img1 = null;
                Img1 = BitmapFactory.DecodeFile(Arch, imageSize);
                Drawable image = new BitmapDrawable(Resources, Img1);
                int w = image.IntrinsicWidth;
                int h = image.IntrinsicHeight;
                // On screens denser than 1, width is intrinsic width times 1.5 (800 becomes 1200)
                // and height fills the parent. Otherwise the view wraps the bitmap. Unlike
                // ImageLayout, density itself is not a factor here.
                if (metrics.Density > 1)
                {
                    LParam = new RelativeLayout.LayoutParams((int)(w * 1.5), ViewGroup.LayoutParams.MatchParent);
                }
                else
                {
                    LParam = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                }

                Img.SetImageBitmap(Img1);
                Img.SetScaleType(ImageView.ScaleType.FitXy);
                ImgS.AddView(Img, LParam);
            }

        }

        /// <summary>
        /// Four-tab guide. Tab 1 shows SpContentBox 0 as text. Tab 2 shows box 1's ImgUri1 picture
        /// with the text hidden. Tab 3 shows box 2 as text. Tab 4 shows RegContentBox 0 with image
        /// 0. Only box 0 is read at setup, so the other tabs throw when clicked if their entries
        /// are missing.
        /// </summary>
        private void ImageLayoutIng()
        {
            RelativeLayout ImgScreen = FindViewById<RelativeLayout>(Resource.Id.TTextosIng);
            ImgScreen.Visibility = ViewStates.Visible;
            BitmapFactory.Options imageSize = new BitmapFactory.Options();
            imageSize.InSampleSize = 1;

            TextView tImg = FindViewById<TextView>(Resource.Id.TTtittle);
            tImg.Text = currentPageSettings.TitleLetter + currentPageSettings.PageTitle;
            Button btn1 = FindViewById<Button>(Resource.Id.btnInGuide1);
            Button btn2 = FindViewById<Button>(Resource.Id.btnInGuide2);
            Button btn3 = FindViewById<Button>(Resource.Id.btnInGuide3);
            Button btn4 = FindViewById<Button>(Resource.Id.btnInGuide4);

            btn1.Text = lstcurrentPageSpContentBox.ElementAt(0).Title;
            // Tabs 2 to 4 get fixed labels. Only tab 1 takes its label from the data.
            btn2.Text = "Picture It";
            btn3.Text = "Try It Out";
            btn4.Text = "Notes";

            TextView SmallTitle = FindViewById<TextView>(Resource.Id.TextSmallTitle);
            SmallTitle.TextSize = 18;
            SmallTitle.SetTextColor(Color.Rgb(205, 18, 140));
            TextView Content = FindViewById<TextView>(Resource.Id.contentText);
            Content.TextSize = 18;
            Content.Visibility = ViewStates.Visible;
            ImageView pict = FindViewById<ImageView>(Resource.Id.PictIngGui);
            pict.Visibility = ViewStates.Gone;

            SmallTitle.Text = lstcurrentPageSpContentBox.ElementAt(0).Title;
            Content.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ParagraphText, "Ingles"), this, null);

            // Active tab is magenta (205, 18, 140), the others gray. The initial state matches tab
            // 1's click result.
            btn1.SetBackgroundColor(Color.Rgb(205, 18, 140));
            btn2.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
            btn3.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
            btn4.SetBackgroundColor(Color.ParseColor("#a7a9ac"));

            btn1.Click += (c, d) =>
            {
                SmallTitle.Text = lstcurrentPageSpContentBox.ElementAt(0).Title;
                Content.Visibility = ViewStates.Visible;
                Content.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ParagraphText, "Ingles"), this, null);
                pict.Visibility = ViewStates.Gone;
                btn1.SetBackgroundColor(Color.Rgb(205, 18, 140));
                btn2.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
                btn3.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
                btn4.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
            };
            // Hides the text so the picture replaces it in the content area.
            btn2.Click += (c, d) =>
            {
                SmallTitle.Text = lstcurrentPageSpContentBox.ElementAt(1).Title;
                Content.Visibility = ViewStates.Gone;
                pict.Visibility = ViewStates.Visible;
                string Arch = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(1).ImgUri1, string.Empty);
                Img1 = null;
                Img1 = BitmapFactory.DecodeFile(Arch, imageSize);
                pict.SetImageBitmap(Img1);
                btn2.SetBackgroundColor(Color.Rgb(205, 18, 140));
                btn1.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
                btn3.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
                btn4.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
            };
            btn3.Click += (c, d) =>
            {
                SmallTitle.Text = lstcurrentPageSpContentBox.ElementAt(2).Title;
                Content.Visibility = ViewStates.Visible;
                Content.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(2).ParagraphText, "Ingles"), this, null);
                pict.Visibility = ViewStates.Gone;
                btn3.SetBackgroundColor(Color.Rgb(205, 18, 140));
                btn1.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
                btn2.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
                btn4.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
            };
            // The only tab that shows text and picture together.
            btn4.Click += (c, d) =>
            {
                SmallTitle.Text = lstCurrentPageRegContentBox.ElementAt(0).Title;
                Content.Visibility = ViewStates.Visible;
                Content.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt(0).ParagraphText, "Ingles"), this, null);
                pict.Visibility = ViewStates.Visible;
                string Arch = parser.ParseForSearch(lstcurrentPageImages.ElementAt(0).ImgUri, string.Empty);
                Img1 = null;
                Img1 = BitmapFactory.DecodeFile(Arch, imageSize);
                pict.SetImageBitmap(Img1);
                btn4.SetBackgroundColor(Color.Rgb(205, 18, 140));
                btn2.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
                btn3.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
                btn1.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
            };
                
        }

        /// <summary>
        /// Hides the five section panels and the picture and paging controls of the reading layout.
        /// PictureLinearLayout, the TTextos scroll view and the header are left as they are; the
        /// layout methods reset the first two themselves.
        /// </summary>
        void HideThings()
        {
            var TTscR = FindViewById<RelativeLayout>(Resource.Id.AppendixR);
            TTscR.Visibility = ViewStates.Gone;

            var TTleoColor = FindViewById<RelativeLayout>(Resource.Id.TTextos);
            TTleoColor.Visibility = ViewStates.Gone;

            var TTR = FindViewById<RelativeLayout>(Resource.Id.TTOR);
            TTR.Visibility = ViewStates.Gone;

            var textIg = FindViewById<RelativeLayout>(Resource.Id.TTextosIng);
            textIg.Visibility = ViewStates.Gone;

            var TTPic = FindViewById<ImageView>(Resource.Id.MasPIC);
            TTPic.Visibility = ViewStates.Gone;

            var LrBack = FindViewById<ImageButton>(Resource.Id.backLR);
            LrBack.Visibility = ViewStates.Gone;

            var LrNext = FindViewById<ImageButton>(Resource.Id.nextLR);
            LrNext.Visibility = ViewStates.Gone;

            var LrPage = FindViewById<TextView>(Resource.Id.LRpg);
            LrPage.Visibility = ViewStates.Gone;

            var MasLec = FindViewById<RelativeLayout>(Resource.Id.RMasLec);
            MasLec.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Parses the whole file into xdoc, then fills the settings query and the content-text
        /// lists. Load errors propagate out of OnCreate.
        /// </summary>
        private void LoadXML(string path)
        {
            xdoc = XDocument.Load(path);
            LoadPageSettingsFromXML();
            LoadContentTextFromXML();
        }

        /// <summary>
        /// Builds the deferred settings query. The ninth constructor argument is the constant "1",
        /// not an element value. Reading Count or ElementAt re-parses nothing, but it does rebuild
        /// every BookSettings up to the requested index.
        /// </summary>
        private void LoadPageSettingsFromXML()
        {

            lstpageSettings = from Pages in xdoc.Descendants("PageSettings")
                              select new BookSettings(
                                  Pages.Element("BookName").Value,
                                  Pages.Element("PageTitle").Value,
                                  Pages.Element("TitleLetter").Value,
                                  Pages.Element("Epigraph").Value,
                                  Pages.Element("FundamentoPedagogico").Value,
                                  Pages.Element("DigitalPageNumber").Value,
                                  Pages.Element("TextbookPageStart").Value,
                                  Pages.Element("TextbookPageEnd").Value,
                                  "1",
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

        /// <summary>
        /// One ContentText query per PageContentTextList, in document order. TextosLayout and
        /// MasLecturas read these by position within a page.
        /// </summary>
        private void LoadContentTextFromXML()
        {
            foreach (XElement contentTextList in xdoc.Descendants("PageContentTextList"))
            {
                lstPageContentText = from cBox in contentTextList.Descendants("ContentText")
                                     select new ContentText(
                                         cBox.Element("Id").Value,
                                         cBox.Element("Title").Value,
                                         cBox.Element("IsSubtitle").Value,
                                         cBox.Element("ParagraphText").Value
                                     );
                lstFileContentText.Add(lstPageContentText);
            }
        }

        private void LoadNextPage()
        {
            // Forces a garbage collection before the next page's bitmaps are decoded, so
            // unreferenced ones from earlier pages can be reclaimed first.
            GC.Collect();
            // Stops at the last page. With pageCount 3, index 2 fails the check and the click does
            // nothing.
            if ((currentPageNumber < (pageCount - 1)))
            {
                currentPageNumber++;
                // Shows the one-based page number: moving from index 0 to 1 shows "Next 2".
                Toast.MakeText(this, "Next " + (currentPageNumber + 1).ToString(), ToastLength.Short).Show();
                UpdateCurrentPage();
            }
        }

        private void LoadPreviousPage()
        {
            GC.Collect();
            // Index 0 is the first page, so back does nothing there. The upper check keeps the
            // index inside the loaded range.
            if ((currentPageNumber < pageCount && currentPageNumber > 0))
            {
                currentPageNumber--;
                Toast.MakeText(this, "Back " + (currentPageNumber + 1).ToString(), ToastLength.Short).Show();
                UpdateCurrentPage();
            }
        }
        /// <summary>
        /// Image getter for Html.FromHtml. It decodes the src path as a local file and sizes it by
        /// fixed width bands for density 2 and density 1 screens. Any other density uses the
        /// intrinsic size.
        /// </summary>
        public Drawable GetDrawable(string source)
        {
            // Runs once per img tag while Html.FromHtml builds text. The source string goes
            // straight to DecodeFile as a local path.
            DisplayMetrics metrics = Resources.DisplayMetrics;
            BitmapFactory.Options imageSize = new BitmapFactory.Options();
            imageSize.InSampleSize = 1;
            imageSize.InScaled = true;
            // Wraps the bitmap as level 0 of a LevelListDrawable, whose bounds set the displayed
            // size without changing the bitmap.
            LevelListDrawable LLD = new LevelListDrawable();
            Bitmap BP = BitmapFactory.DecodeFile(source, imageSize);
            Drawable image = new BitmapDrawable(Resources, BP);
            // The comparisons are exact float matches. A density such as 1.5 or 3 fits neither
            // branch and keeps the image at its intrinsic size.
            if (metrics.Density == 2)
            {
                // At density 2 the first band multiplies by density on top of the doubling: width
                // 400 gives 800, then bounds 1600. Widths from 1500 to 2000 match no band, fall to
                // the last else and keep their intrinsic size. A width of 2400 becomes 1600.
                if (image.IntrinsicWidth <= 500)
                {
                    int w = image.IntrinsicWidth * 2;
                    int h = image.IntrinsicHeight * 2;
                    LLD.AddLevel(0, 0, image);
                    LLD.SetBounds(0, 0, (int)(w * metrics.Density), (int)(h * metrics.Density));
                }
                else if (image.IntrinsicWidth > 500 && image.IntrinsicWidth <= 650)
                {
                    int w = image.IntrinsicWidth * 3;
                    int h = image.IntrinsicHeight * 3;
                    LLD.AddLevel(0, 0, image);
                    LLD.SetBounds(0, 0, (w), (h));
                }
                else if (image.IntrinsicWidth > 650 && image.IntrinsicWidth <= 800)
                {
                    int w = (int)(image.IntrinsicWidth * 2.5);
                    int h = (int)(image.IntrinsicHeight * 2.5);
                    LLD.AddLevel(0, 0, image);
                    LLD.SetBounds(0, 0, (w), (h));
                }
                else if (image.IntrinsicWidth > 800 && image.IntrinsicWidth <= 1000)
                {
                    int w = (image.IntrinsicWidth * 2);
                    int h = (image.IntrinsicHeight * 2);
                    LLD.AddLevel(0, 0, image);
                    LLD.SetBounds(0, 0, w, h);
                }
                else if (image.IntrinsicWidth > 1000 && image.IntrinsicWidth <= 1500)
                {
                    int w = (int)(image.IntrinsicWidth * 1.5);
                    int h = (int)(image.IntrinsicHeight * 1.5);
                    LLD.AddLevel(0, 0, image);
                    LLD.SetBounds(0, 0, w, h);
                }
                else if (image.IntrinsicWidth > 2000)
                {
                    int w = (int)(image.IntrinsicWidth / 1.5);
                    int h = (int)(image.IntrinsicHeight / 1.5);
                    LLD.AddLevel(0, 0, image);
                    LLD.SetBounds(0, 0, w, h);
                }
                else
                {
                    int w = (image.IntrinsicWidth);
                    int h = (image.IntrinsicHeight);
                    LLD.AddLevel(0, 0, image);
                    LLD.SetBounds(0, 0, w, h);
                }

            }
            else if (metrics.Density == 1)
            {
                // At density 1 widths from 500 to 1000 match no band and keep their size. Above
                // that, sizes shrink: 1200 becomes 923 (1200 / 1.3 truncated), 1800 becomes 900,
                // and 2500 becomes 1000.
                if (image.IntrinsicWidth < 500)
                {
                    int w = image.IntrinsicWidth * 2;
                    int h = image.IntrinsicHeight * 2;
                    LLD.AddLevel(0, 0, image);
                    LLD.SetBounds(0, 0, w, h);
                }
                else if (image.IntrinsicWidth > 1000 && image.IntrinsicWidth <= 1300)
                {
                    int w = (int)(image.IntrinsicWidth / 1.3);
                    int h = (int)(image.IntrinsicHeight / 1.3);
                    LLD.AddLevel(0, 0, image);
                    LLD.SetBounds(0, 0, w, h);
                }
                else if (image.IntrinsicWidth > 1300 && image.IntrinsicWidth <= 1500)
                {
                    int w = (int)(image.IntrinsicWidth / 1.5);
                    int h = (int)(image.IntrinsicHeight / 1.5);
                    LLD.AddLevel(0, 0, image);
                    LLD.SetBounds(0, 0, w, h);
                }
                else if (image.IntrinsicWidth > 1500 && image.IntrinsicWidth <= 2000)
                {
                    int w = (image.IntrinsicWidth / 2);
                    int h = (image.IntrinsicHeight / 2);
                    LLD.AddLevel(0, 0, image);
                    LLD.SetBounds(0, 0, w, h);
                }
                else if (image.IntrinsicWidth > 2000)
                {
                    int w = (int)(image.IntrinsicWidth / 2.5);
                    int h = (int)(image.IntrinsicHeight / 2.5);
                    LLD.AddLevel(0, 0, image);
                    LLD.SetBounds(0, 0, w, h);
                }
                else
                {
                    int w = (image.IntrinsicWidth);
                    int h = (image.IntrinsicHeight);
                    LLD.AddLevel(0, 0, image);
                    LLD.SetBounds(0, 0, w, h);
                }

            }
            else
            {
                // Any other density, such as 1.5 or 3, shows the image at its intrinsic size.
                LLD.AddLevel(0, 0, image);
                LLD.SetBounds(0, 0, image.IntrinsicWidth, image.IntrinsicHeight);
            }
            return LLD;
        }

    }
}
