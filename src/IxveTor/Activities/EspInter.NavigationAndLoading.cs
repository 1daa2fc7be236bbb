/*
 * Holds the reader screen's image loading for HTML text, panel visibility, page and chapter
 * navigation, and the reading of a chapter's XML into per-page lists. A chapter is one XML file
 * under myBookLocation, named with a two-digit chapter number. LoadXML replaces the shared xdoc,
 * and the FromXML loaders turn its elements into deferred sequences; most append them to lists
 * indexed by page. The navigation methods move currentPageNumber inside pageCount, reload a
 * neighbouring chapter when a page index would leave that range, and then call UpdateCurrentPage.
 * xdoc must be set before any loader runs, and pageCount is read from lstpageSettings only after
 * the loaders have run.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Linq;
using System.Xml.Linq;
using LorraRio.Books.BookModels;
using Android.Text.Style;
using Android.Text;
using Javax.Xml.Parsers;
using Org.Xml.Sax;
using Android.Util;
using Android.Graphics;
using Android.Views.InputMethods;
using Android.Graphics.Drawables;
using System.Collections.Generic;
using Android.Text.Method;
using Android.Annotation;
using Android.Content.PM;
using LorraRio.Models;
using FlyOutMenu;
using IxveTor.Classes;

namespace IxveTor.Activities
{
    //Main Activity to load Books
    public partial class EspInter : Activity, Android.Text.Html.IImageGetter
    {
        #region ImageGetter

        /// <summary>
        /// Html's image callback: decodes the file at the given path and wraps it in a one-level
        /// LevelListDrawable whose bounds set the size the text view draws it at, picked from the
        /// screen density and the image's intrinsic width.
        /// </summary>
        public Drawable GetDrawable(string source)
        {

            // Only densities of exactly 1.0 and 2.0 have width bands. At any other density the
            // image is added unscaled at its intrinsic size.
            DisplayMetrics dm = Resources.DisplayMetrics;
            // InSampleSize 1 asks for the full resolution, with no subsampling while decoding.
            var options = new BitmapFactory.Options();
            options.InSampleSize = 1;
            options.InScaled = true;
            // The image is added only at level 0, the level a new LevelListDrawable starts at, so
            // it is the one shown; the bounds set on this wrapper decide the drawn size.
            LevelListDrawable drawable = new LevelListDrawable();
            // BitmapFactory.DecodeFile reads straight from the file system path Html passes in as
            // the image source.
            Bitmap bitmap = BitmapFactory.DecodeFile(source, options);

            Drawable image = new BitmapDrawable(Resources, bitmap);

            if (dm.Density == 2.0f)
            {
                // In this band the width and height are doubled and then multiplied by the density
                // again, four times in all at density 2.0: a 400 by 300 image gets bounds of 1600
                // by 1200.
                if (image.IntrinsicWidth <= 500)
                {
                    int w = image.IntrinsicWidth * 2;
                    int h = image.IntrinsicHeight * 2;
                    drawable.AddLevel(0, 0, image);
                    drawable.SetBounds(0, 0, (int)(w * dm.Density), (int)(h * dm.Density));
                }
                else if (image.IntrinsicWidth > 500 && image.IntrinsicWidth <= 650)
                {
                    // Widths 501 to 650 are tripled without a density factor: 600 becomes 1800.
                    int w = image.IntrinsicWidth * 3;
                    int h = image.IntrinsicHeight * 3;
                    drawable.AddLevel(0, 0, image);
                    drawable.SetBounds(0, 0, w, h);
                }
                else if (image.IntrinsicWidth > 650 && image.IntrinsicWidth <= 800)
                {
                    // Widths 651 to 800 are scaled by 2.5, truncated to int: 700 becomes 1750.
                    int w = (int)(image.IntrinsicWidth * 2.5);
                    int h = (int)(image.IntrinsicHeight * 2.5);
                    drawable.AddLevel(0, 0, image);
                    drawable.SetBounds(0, 0, w, h);
                }
                else if (image.IntrinsicWidth > 800 && image.IntrinsicWidth <= 1000)
                {
                    // Widths 801 to 1000 are doubled: 900 becomes 1800.
                    int w = image.IntrinsicWidth * 2;
                    int h = image.IntrinsicHeight * 2;
                    drawable.AddLevel(0, 0, image);
                    drawable.SetBounds(0, 0, w, h);
                }
                else if (image.IntrinsicWidth > 1000 && image.IntrinsicWidth <= 1500)
                {
                    // Widths 1001 to 1500 are scaled by 1.5: 1200 becomes 1800.
                    int w = (int)(image.IntrinsicWidth * 1.5);
                    int h = (int)(image.IntrinsicHeight * 1.5);
                    drawable.AddLevel(0, 0, image);
                    drawable.SetBounds(0, 0, w, h);
                }
                else if (image.IntrinsicWidth > 2000)
                {
                    // Widths over 2000 are divided by 1.5 and truncated: 3000 becomes 2000.
                    int w = (int)(image.IntrinsicWidth / 1.5);
                    int h = (int)(image.IntrinsicHeight / 1.5);
                    drawable.AddLevel(0, 0, image);
                    drawable.SetBounds(0, 0, w, h);
                }
                else
                {
                    // Only widths 1501 to 2000 reach this branch at density 2.0, and they keep
                    // their intrinsic size: 1800 stays 1800.
                    int w = image.IntrinsicWidth;
                    int h = image.IntrinsicHeight;
                    drawable.AddLevel(0, 0, image);
                    drawable.SetBounds(0, 0, w, h);
                }
            }
            else if (dm.Density == 1.0f)
            {
                // At density 1.0 images narrower than 500 are doubled, with no extra density
                // factor: 400 becomes 800.
                if (image.IntrinsicWidth < 500)
                {
                    int w = image.IntrinsicWidth * 2;
                    int h = image.IntrinsicHeight * 2;
                    drawable.AddLevel(0, 0, image);
                    drawable.SetBounds(0, 0, w, h);
                }
                else if (image.IntrinsicWidth > 1000 && image.IntrinsicWidth <= 1300)
                {
                    // Widths 1001 to 1300 are divided by 1.3 and truncated: 1300 becomes 1000.
                    int w = (int)(image.IntrinsicWidth / 1.3);
                    int h = (int)(image.IntrinsicHeight / 1.3);
                    drawable.AddLevel(0, 0, image);
                    drawable.SetBounds(0, 0, w, h);
                }
                else if (image.IntrinsicWidth > 1300 && image.IntrinsicWidth <= 1500)
                {
                    // Widths 1301 to 1500 are divided by 1.5: 1500 becomes 1000.
                    int w = (int)(image.IntrinsicWidth / 1.5);
                    int h = (int)(image.IntrinsicHeight / 1.5);
                    drawable.AddLevel(0, 0, image);
                    drawable.SetBounds(0, 0, w, h);
                }
                else if (image.IntrinsicWidth > 1500 && image.IntrinsicWidth <= 2000)
                {
                    // Both operands are int, so this is integer division before the cast: 1501
                    // gives 750 and 2000 gives 1000.
                    int w = (int)(image.IntrinsicWidth / 2);
                    int h = (int)(image.IntrinsicHeight / 2);
                    drawable.AddLevel(0, 0, image);
                    drawable.SetBounds(0, 0, w, h);
                }
                else if (image.IntrinsicWidth > 2000)
                {
                    // Widths over 2000 are divided by 2.5: 2500 becomes 1000.
                    int w = (int)(image.IntrinsicWidth / 2.5);
                    int h = (int)(image.IntrinsicHeight / 2.5);
                    drawable.AddLevel(0, 0, image);
                    drawable.SetBounds(0, 0, w, h);
                }
                else
                {
                    // Widths 500 to 1000 reach this branch at density 1.0 and are left at their
                    // intrinsic size; 500 itself lands here because the first test is strictly
                    // less than.
                    int w = image.IntrinsicWidth;
                    int h = image.IntrinsicHeight;
                    drawable.AddLevel(0, 0, image);
                    drawable.SetBounds(0, 0, w, h);
                }
            }
             
            else
            {
                drawable.AddLevel(0, 0, image);
                drawable.SetBounds(0, 0, image.IntrinsicWidth, image.IntrinsicHeight);
            }
            return drawable;
        }

        #endregion

        #region methods

        /// <summary>
        /// Hides the overview, bookmarks, shelf and notes panels and their labels, the page-style
        /// containers and the section buttons, empties the right panel, then shows the library
        /// panel and sets the fly-out menu's margins.
        /// </summary>
        private void HideEverything()
        {
            RelativeLayout rlAh = FindViewById<RelativeLayout>(Resource.Id.TopLayout1);
            rlAh.Visibility = (ViewStates.Gone);
            View rlmyb = FindViewById<View>(Resource.Id.myBookmarks);
            rlmyb.Visibility = (ViewStates.Gone);
            RelativeLayout rlmyg = FindViewById<RelativeLayout>(Resource.Id.myBookshelf);
            rlmyg.Visibility = (ViewStates.Gone);
            View rlmyn = FindViewById<View>(Resource.Id.myNotes);
            rlmyn.Visibility = (ViewStates.Gone);

            TextView tvAh = FindViewById<TextView>(Resource.Id.OverViewtxt);
            TextView tvmyb = FindViewById<TextView>(Resource.Id.myBookmarkstxt);
            TextView tvmyg = FindViewById<TextView>(Resource.Id.myGallerytxt);
            TextView tvmyn = FindViewById<TextView>(Resource.Id.myNotestxt);
            TextView tvmyi = FindViewById<TextView>(Resource.Id.info);
            tvAh.Visibility = (ViewStates.Gone);
            tvmyb.Visibility = (ViewStates.Gone);
            tvmyg.Visibility = (ViewStates.Gone);
            tvmyn.Visibility = (ViewStates.Gone);
            tvmyi.Visibility = (ViewStates.Gone);

            btn6.Visibility = (ViewStates.Gone);

            // The containers the page-style loaders show, and the section buttons LoadButtons shows.
            foreach (int container in new[] { Resource.Id.rl1, Resource.Id.leotextla, Resource.Id.presleotext, Resource.Id.principalleotext,
                Resource.Id.headerLayout, Resource.Id.epigrafeHeaderLayout, Resource.Id.idLayoutContenido, Resource.Id.lycToolsColumn,
                Resource.Id.layoutActivities, Resource.Id.layoutContTituloLetter,
                Resource.Id.btn1, Resource.Id.btn2, Resource.Id.btn3, Resource.Id.btn4, Resource.Id.btn5 })
                FindViewById(container).Visibility = ViewStates.Gone;
            // The right panel the section buttons fill: nothing shows it again, so it is emptied.
            FindViewById<LinearLayout>(Resource.Id.paginaDer).RemoveAllViews();

            DisplayMetrics dm = Resources.DisplayMetrics;

            // SetMargins takes left, top, right and bottom, so the fly-out menu gets left 325, top
            // 140, right 10 and bottom 10 density-independent units; at density 2.0 the left
            // margin is 650 pixels.
            int ML = (int)(325 * dm.Density);
            int MR = (int)(140 * dm.Density);
            int MT = (int)(10 * dm.Density);
            int MB = (int)(10 * dm.Density);

            RelativeLayout layout = FindViewById<RelativeLayout>(Resource.Id.flyOutMenu);
            RelativeLayout.LayoutParams param = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.MatchParent, RelativeLayout.LayoutParams.MatchParent);
            param.SetMargins(ML, MR, MT, MB);
            layout.LayoutParameters = param;

            RelativeLayout rlmy = FindViewById<RelativeLayout>(Resource.Id.myLibrary);
            rlmy.Visibility = (ViewStates.Visible);


        }

        /// <summary>
        /// Hides the library panel and sets the fly-out menu's margins to left 25, top 140, right
        /// 20 and bottom 20 units times the density, the counterpart of the state HideEverything
        /// leaves.
        /// </summary>
        private void esconderBotones()
        {
            DisplayMetrics dm = Resources.DisplayMetrics;

            // The values go to SetMargins in the order left, top, right, bottom, so MR here is the
            // top margin.
            int ML = (int)(25 * dm.Density);
            int MR = (int)(140 * dm.Density);
            int MT = (int)(20 * dm.Density);
            int MB = (int)(20 * dm.Density);

            RelativeLayout layout = FindViewById<RelativeLayout>(Resource.Id.flyOutMenu);
            RelativeLayout.LayoutParams param = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.MatchParent, RelativeLayout.LayoutParams.MatchParent);
            param.SetMargins(ML, MR, MT, MB);
            layout.LayoutParameters = param;

            RelativeLayout rlmy = FindViewById<RelativeLayout>(Resource.Id.myLibrary);
            rlmy.Visibility = (ViewStates.Gone);
        }

        /// <summary>
        /// Puts all five section buttons back on the same fixed background colour; both page-turn
        /// methods call it first, before the page changes.
        /// </summary>
        private void GrayOutBtn()
        {
            btn1.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
            btn2.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
            btn3.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
            btn4.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
            btn5.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
        }

        /// <summary>
        /// Sets IsBookmarked to whether the active profile has a bookmark for this book's title at
        /// the current chapter and page; a title match alone does not set the flag.
        /// </summary>
        private void UpdateBookmarksList()
        {
            IsBookmarked = false;

            List<Bookmarks> bm = new List<Bookmarks>();

            foreach (var mark in Datamanager.ActiveProfile.lstMyBookmarks)
            {
                if (mark.Book == MyBookMetadata.Title)
                {
                    bm.Add(mark);
                    // Bookmark page numbers are one-based while currentPageNumber is zero-based,
                    // so page index 4 matches a bookmark with PageNumber 5.
                    if (mark.PageNumber == currentPageNumber + 1 && mark.ChapterNumber == currentChapterNumber && !IsBookmarked)
                    {
                        IsBookmarked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the current page's images, lstcurrentPageImages, in the gallery list through a
        /// GalleryListView adapter, and routes item taps to OnListItemClick.
        /// </summary>
        private void BindlistViewGallery()
        {
            ListView list = FindViewById<ListView>(Resource.Id.ListViewGallery);
            list.Adapter = new GalleryListView(this, lstcurrentPageImages);

            list.ItemClick += OnListItemClick;
        }

        /// <summary>
        /// Moves one page forward inside the chapter, or to page 0 of the next chapter when the
        /// current page is the chapter's last. On the last page of the last chapter nothing changes
        /// apart from the buttons turning grey.
        /// </summary>
        private void LoadNextPage()
        {
            GrayOutBtn();

            // Forces a full garbage collection on every forward page turn, on the calling thread.
            GC.Collect();
            // Page indexes run from 0 to pageCount - 1, so with 10 pages the index only advances
            // while it is 8 or less.
            if (currentPageNumber < pageCount - 1)
            {
                currentPageNumber++;
                // The toast shows the new page one-based: moving from index 2 to index 3 shows
                // "Next 4".
                var next = currentPageNumber + 1;
                Toast.MakeText(this, "Next " + next, ToastLength.Short).Show();
                UpdateCurrentPage();

            }
            else
            {
                // Chapters are numbered from 1 up to NumberBookChapters, so this also advances
                // from the second-last chapter into the last one.
                if (currentChapterNumber < NumberBookChapters)
                {
                    currentChapterNumber++;
                    // Chapter numbers of 9 or less are padded with a zero, so chapter 3 loads
                    // myBookLocation + "03.xml" and chapter 12 loads myBookLocation + "12.xml".
                    if (currentChapterNumber <= 9)
                    {
                        LoadXML(myBookLocation + "0" + currentChapterNumber + ".xml");
                    }
                    else
                    {
                        LoadXML(myBookLocation + currentChapterNumber + ".xml");
                    }

                    // LoadXML has already appended the new chapter's content text. Clearing here
                    // drops that and every list left from the old chapter, so the loaders below
                    // rebuild them from the new xdoc.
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

                    // The new chapter opens at its first page.
                    currentPageNumber = 0;

                    LoadPageSettingsFromXML();
                    LoadContentTextFromXML();
                    LoadImagesFromXML();
                    LoadGlosaryFromXML();
                    LoadTeacherFromXML();

                    // Count() enumerates the deferred page-settings query against the new
                    // document, giving one page per PageSettings element.
                    pageCount = lstpageSettings.Count();

                    UpdateCurrentPage();
                }
            }
        }

        /// <summary>
        /// Moves one page back inside the chapter, or to the last page of the previous chapter when
        /// on page 0; on page 0 of chapter 1 nothing changes apart from the buttons turning grey.
        /// </summary>
        private void LoadPreviousPage()
        {
            GrayOutBtn();
            GC.Collect();
            // Only a page index of 1 or more is stepped back; the toast then shows the new index
            // one-based, so index 3 becomes 2 and shows "Back 3".
            if (currentPageNumber < pageCount && currentPageNumber > 0)
            {
                currentPageNumber--;


                var prev = currentPageNumber + 1;
                Toast.MakeText(this, "Back " + prev, ToastLength.Short).Show();

                UpdateCurrentPage();


            }
            else
            {
                // Chapter 1 is the first, so leaving page 0 of chapter 1 does nothing.
                if (currentChapterNumber > 1)
                {
                    string path = string.Empty;
                    myParser MyParser = new myParser();
                    currentChapterNumber--;
                    if (currentChapterNumber <= 9)
                    {
                        // Unlike LoadNextPage, the folder comes from
                        // MyParser.ParseForSearch(myBookLocation, "Espanol"). The same zero
                        // padding gives "04.xml" for chapter 4.
                        path = MyParser.ParseForSearch(myBookLocation, "Espanol") + "0" + currentChapterNumber + ".xml";
                    }
                    else
                    {
                        path = MyParser.ParseForSearch(myBookLocation, "Espanol") + currentChapterNumber + ".xml";
                    }
                    LoadXML(path);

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


                    // Lands on the previous chapter's last page: with 12 PageSettings elements the
                    // index becomes 11.
                    currentPageNumber = pageCount - 1;
                    UpdateCurrentPage();
                }

            }
        }

        /// <summary>
        /// Replaces the shared xdoc with the file at path and reloads page settings and content
        /// text from it. Every other loader reads xdoc, so this must run before them;
        /// XDocument.Load throws if the file is missing or is not well-formed XML.
        /// </summary>
        private void LoadXML(string path)
        {
            xdoc = XDocument.Load(path);
            LoadPageSettingsFromXML();
            LoadContentTextFromXML();
        }

        /// <summary>
        /// Appends one sequence of ContentText items to lstFileContentText for each
        /// PageContentTextList element, in document order, so the list index follows the page
        /// order; lstPageContentText is left holding the last of them.
        /// </summary>
        private void LoadContentTextFromXML()
        {
            // Load content text from xml
            foreach (var Pages in xdoc.Descendants("PageContentTextList"))
            {
                // The query is deferred: the ContentText objects are built each time the sequence
                // is enumerated. A missing Id, Title, IsSubtitle or ParagraphText child makes
                // Element return null, and reading Value then throws at that moment, not here.
                lstPageContentText =
                            from cBox in Pages.Descendants("ContentText")
                            select new ContentText(
                                cBox.Element("Id").Value,
                                cBox.Element("Title").Value,
                                cBox.Element("IsSubtitle").Value,
                                cBox.Element("ParagraphText").Value
                            );
                lstFileContentText.Add(lstPageContentText);
            }
        }

        /// <summary>
        /// Appends one deferred sequence of ImageContent items to lstFileImages for each
        /// PageImageContentList element. Each item takes Id, ImgUri, Calce and ImgThumbUri, and all
        /// four children must exist when it is enumerated.
        /// </summary>
        private void LoadImagesFromXML()
        {
            // Load Images from xml
            foreach (var Pages in xdoc.Descendants("PageImageContentList"))
            {
                var img =
                    from cBox in Pages.Descendants("ImageContent")
                    select new ImageContent(
                    cBox.Element("Id").Value,
                    cBox.Element("ImgUri").Value,
                        cBox.Element("Calce").Value,
                                       cBox.Element("ImgThumbUri").Value);

                lstFileImages.Add(img);
            }
        }

        /// <summary>
        /// Appends one deferred sequence of RegContentBox items to lstFileRegContentBoxes for each
        /// PageRgCBoxesList element, built from the six child elements of each RgCBox.
        /// </summary>
        private void LoadRegularContentBoxesFromXML()
        {
            // Load Regular Content Boxes from xml
            foreach (var Pages in xdoc.Descendants("PageRgCBoxesList"))
            {
                var st6 =
                    from cBox in Pages.Descendants("RgCBox")
                    select new RegContentBox(
                        cBox.Element("Id").Value,
                        cBox.Element("Title").Value,
                        cBox.Element("TitleLetter").Value,
                        cBox.Element("Subtitle").Value,
                        cBox.Element("ParagraphText").Value,
                        cBox.Element("Style").Value
                          );

                lstFileRegContentBoxes.Add(st6);
            }
        }



        /// <summary>
        /// Any options-menu item toggles the fly-out menu between open and closed with animation,
        /// then leaves the result to the base Activity.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            FlyOutContainer root = FindViewById<FlyOutContainer>(Resource.Id.Fly);
            root.AnimatedOpened = !root.AnimatedOpened;
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Wires the fly-out menu's buttons: back closes the activity, email starts a send intent,
        /// and four others only show a "Coming Soon" toast. The bookmarks button and its grey image
        /// are hidden.
        /// </summary>
        private void AddMenuFunctionality()
        {
            Button back = FindViewById<Button>(Resource.Id.back);
            back.Click += delegate
            {
                Finish();
            };
            // A null background drawable removes the button's default background.
            back.SetBackgroundDrawable(null);

            Button email = FindViewById<Button>(Resource.Id.email);
            email.Click += delegate
            {
                Intent Email = new Intent(Android.Content.Intent.ActionSend);

                Email.SetType("message/rfc822");

                // The order is: close this activity, start it again from its own launch Intent,
                // then open the email chooser. The static fields are set after both starts are
                // requested.
                Finish();
                StartActivity(Intent);
                StartActivity(Email);
                // The page index, chapter number and email flag are kept in static fields on
                // MainLoadedActivity, outside this activity's instance.
                MainLoadedActivity.Page = currentPageNumber;
                MainLoadedActivity.Chapter = currentChapterNumber;
                MainLoadedActivity.email = true; ;
            };
            email.SetBackgroundDrawable(null);

            Button km = FindViewById<Button>(Resource.Id.keymessages);
            km.Click += delegate
            {
                Toast.MakeText(this, "Coming Soon", ToastLength.Short).Show();
            };
            km.SetBackgroundDrawable(null);

            Button gallery = FindViewById<Button>(Resource.Id.myGallery);
            gallery.Click += delegate
            {
                Toast.MakeText(this, "Coming Soon", ToastLength.Short).Show();
            };
            gallery.SetBackgroundDrawable(null);

            Button bookint = FindViewById<Button>(Resource.Id.info);
            bookint.SetBackgroundDrawable(null);
            bookint.Click += delegate
            {
                Toast.MakeText(this, "Coming Soon", ToastLength.Short).Show();
            };

            Button mynotes = FindViewById<Button>(Resource.Id.myNotes);
            mynotes.SetBackgroundDrawable(null);
            mynotes.Click += delegate
            {
                Toast.MakeText(this, "Coming Soon", ToastLength.Short).Show();
            };

            // The bookmarks entry and its grey icon are set to Gone here, so the menu never shows
            // them.
            Button mybkmks = FindViewById<Button>(Resource.Id.myBookmarks);
            mybkmks.Visibility = ViewStates.Gone;
            ImageView greybookmark= FindViewById<ImageView>(Resource.Id.greybookmark);
            greybookmark.Visibility = ViewStates.Gone;
            
        }

        /// <summary>
        /// Rebuilds lstAnnotations from the annotations in Activity1.ActiveProfile that belong to
        /// this book's title and to the chapter in currentPageSettings.
        /// </summary>
        private void ReloadNoteList()
        {
            lstAnnotations.Clear();
            foreach (var item in Activity1.ActiveProfile.lstMyAnnotations)
            {
                if (item.BookTitle == MyBookMetadata.Title)
                {
                    // The chapter is compared as text, so BookChapter 3 matches "3" but not "03".
                    if (item.BookChapter.ToString() == currentPageSettings.ChapterNumber)
                    {
                        lstAnnotations.Add(item);
                    }

                }


            }
        }

        /// <summary>
        /// Appends one deferred sequence of SpContentBox items to lstFileSpContentBoxes for each
        /// PageSpCBoxesList element. These carry two images with captions (ImgUri1/Calce1 and
        /// ImgUri2/Calce2) on top of the fields a regular box has.
        /// </summary>
        private void LoadSpecialContentBoxesFromXML()
        {
            // Load Special Content Boxes from xml 
            foreach (var Pages in xdoc.Descendants("PageSpCBoxesList"))
            {
                var Spcb =
                    from cBox in Pages.Descendants("SpCBox")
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

                lstFileSpContentBoxes.Add(Spcb);
            }
        }

        /// <summary>
        /// Replaces lstpageSettings, rather than appending, with a deferred query that gives one
        /// BookSettings per PageSettings element in xdoc. All seventeen child elements must exist
        /// when the query is enumerated, and its count is what the navigation methods use as
        /// pageCount.
        /// </summary>
        private void LoadPageSettingsFromXML()
        {
            // Load Page Settings from xml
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

    }
}
