/*
 * Fills the teacher-material panel and three special page layouts of the reading activity from
 * lists shared across the partial class. Every stored text or image path first goes through
 * parser.ParseForSearch with the Materia of the first settings entry. The result is then rendered
 * with Html.FromHtml or loaded with BitmapFactory.DecodeFile. Decoded bitmaps go into the shared
 * bmp fields. The SP4 and SP6 flags keep image click handlers from being attached more than once,
 * and the SP4 index fields are rewritten on each call so those handlers open the gallery at the
 * latest positions.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Widget;
using IxveTor.Classes;
using LorraRio.Books.BookModels;
using Uri = Android.Net.Uri;

namespace IxveTor.Activities
{
    public partial class ReadParaCrecer : Activity, Html.IImageGetter
    {
        /// <summary>
        /// Shows each teacher section of the page at currentPageNumber whose paragraph has text,
        /// setting the button title, divider and formatted body for that section.
        /// </summary>
        private void UpdateTeacherMaterial()
        {
            // ElementAt throws ArgumentOutOfRangeException when currentPageNumber is past the end
            // of lstTeacherContent, and this line sits outside the try below, so that exception
            // reaches the caller.
            var currentPage = lstTeacherContent.ElementAt(currentPageNumber);


            btnMaestrogone();


            // Only the first five section buttons get their colours reset to transparent
            // background and black text here; the later buttons keep whatever colours they already
            // had.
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


            // A section is shown only when its ParagraphText has non-whitespace characters; empty
            // sections are not hidden by this method. A null section or null ParagraphText throws
            // inside this try, so every section after it is skipped for this call.
            try
            {
                if (currentPage.Standards.ParagraphText.Trim() != string.Empty)
                {
                    StandardBtn.Text = currentPage.Standards.Title;
                    StandardBtn.Visibility = ViewStates.Visible;
                    Linea1.Visibility = ViewStates.Visible;
                    // The single-argument FromHtml is used for Standards, so no image getter is
                    // passed for it; the other sections pass this activity as the image getter.
                    StandardTxt.TextFormatted = Html.FromHtml(parser.ParseForSearch(currentPage.Standards.ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia));
                }

                if (currentPage.Concepts.ParagraphText.Trim() != string.Empty)
                {
                    ConceptBtn.Text = currentPage.Concepts.Title;
                    ConceptBtn.Visibility = ViewStates.Visible;
                    Linea2.Visibility = ViewStates.Visible;
                    // Passing this makes the activity's Html.IImageGetter implementation supply
                    // the drawables for any img tags in the concept text.
                    ConceptTxt.TextFormatted = Html.FromHtml(parser.ParseForSearch(currentPage.Concepts.ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia), this, null);
                }

                if (currentPage.InitialText.ParagraphText.Trim() != string.Empty)
                {
                    InitialBtn.Text = currentPage.InitialText.Title;
                    InitialBtn.Visibility = ViewStates.Visible;
                    Linea3.Visibility = ViewStates.Visible;
                    InitialTxt.TextFormatted = Html.FromHtml(parser.ParseForSearch(currentPage.InitialText.ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia), this, null);
                }

                if (currentPage.DevelopText.ParagraphText.Trim() != string.Empty)
                {
                    DevelopBtn.Text = currentPage.DevelopText.Title;
                    DevelopBtn.Visibility = ViewStates.Visible;
                    Linea4.Visibility = ViewStates.Visible;
                    DevelopTxt.TextFormatted = Html.FromHtml(parser.ParseForSearch(currentPage.DevelopText.ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia), this, null);
                }

                if (currentPage.FinalText.ParagraphText.Trim() != string.Empty)
                {
                    FinalBtn.Text = currentPage.FinalText.Title;
                    FinalBtn.Visibility = ViewStates.Visible;
                    Linea5.Visibility = ViewStates.Visible;
                    FinalTxt.TextFormatted = Html.FromHtml(parser.ParseForSearch(currentPage.FinalText.ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia), this, null);
                }

                if (currentPage.ObjectivesText.ParagraphText.Trim() != string.Empty)
                {
                    objectivesBtn.Text = currentPage.ObjectivesText.Title;
                    objectivesBtn.Visibility = ViewStates.Visible;
                    Linea6.Visibility = ViewStates.Visible;
                    objectivesTxt.TextFormatted = Html.FromHtml(parser.ParseForSearch(currentPage.ObjectivesText.ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia), this, null);
                }

                if (currentPage.ThinkingSkills.ParagraphText.Trim() != string.Empty)
                {
                    ThinkBtn.Text = currentPage.ThinkingSkills.Title;
                    ThinkBtn.Visibility = ViewStates.Visible;
                    Linea7.Visibility = ViewStates.Visible;
                    ThinkTxt.TextFormatted = Html.FromHtml(parser.ParseForSearch(currentPage.ThinkingSkills.ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia), this, null);
                }

                if (currentPage.TeacherInformation.ParagraphText.Trim() != string.Empty)
                {
                    TeacherInfoBtn.Text = currentPage.TeacherInformation.Title;
                    TeacherInfoBtn.Visibility = ViewStates.Visible;
                    Linea8.Visibility = ViewStates.Visible;
                    TeacherInfoTxt.TextFormatted = Html.FromHtml(parser.ParseForSearch(currentPage.TeacherInformation.ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia), this, null);
                }

                if (currentPage.CommonErrors.ParagraphText.Trim() != string.Empty)
                {
                    ErrorsBtn.Text = currentPage.CommonErrors.Title;
                    ErrorsBtn.Visibility = ViewStates.Visible;
                    Linea9.Visibility = ViewStates.Visible;
                    ErrorsTxt.TextFormatted = Html.FromHtml(parser.ParseForSearch(currentPage.CommonErrors.ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia), this, null);
                }

                if (currentPage.SectionResources.ParagraphText.Trim() != string.Empty)
                {
                    ResSecBtn.Text = currentPage.SectionResources.Title;
                    ResSecBtn.Visibility = ViewStates.Visible;
                    Linea10.Visibility = ViewStates.Visible;
                    ResSecTxt.TextFormatted = Html.FromHtml(parser.ParseForSearch(currentPage.SectionResources.ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia), this, null);
                }

                if (currentPage.DiversityAttention.ParagraphText.Trim() != string.Empty)
                {
                    DiversityBtn.Text = currentPage.DiversityAttention.Title;
                    DiversityBtn.Visibility = ViewStates.Visible;
                    Linea11.Visibility = ViewStates.Visible;
                    DiversityTxt.TextFormatted = Html.FromHtml(parser.ParseForSearch(currentPage.DiversityAttention.ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia), this, null);
                }

                // Unlike the other sections, the answers section has no divider line to make
                // visible.
                if (currentPage.HistoryAnswers.ParagraphText.Trim() != string.Empty)
                {
                    AnswerBtn.Text = currentPage.HistoryAnswers.Title;
                    AnswerBtn.Visibility = ViewStates.Visible;
                    AnswerTxt.TextFormatted = Html.FromHtml(parser.ParseForSearch(currentPage.HistoryAnswers.ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia), this, null);
                }
            }
            catch (Exception e)
            {
                // The error is only written to the console; sections filled before the failure
                // keep their new content.
                Console.WriteLine(e.Message);
            }


        }

        /// <summary>
        /// Rebuilds the scrolling gallery from every image of the current page. Images narrower
        /// than 1300 are shown at their own size scaled by screen density, and the code tries to
        /// place the next image beside them. Wider images are stretched to the full screen width. A
        /// grey strip is added after each row.
        /// </summary>
        private void UpdateEspeciales10Page()
        {

            // Density turns intrinsic sizes into pixels: a 600 by 400 image at density 2 gets a
            // 1200 by 800 view.
            DisplayMetrics metrics = Resources.DisplayMetrics;
            int imgWidth, imgHeight, img2Width, img2Height;

            //Show Relative Layout
            RelativeLayout parentLayout = (RelativeLayout)FindViewById(Resource.Id.relativeLayout10);
            parentLayout.Visibility = ViewStates.Visible;
            //Getting the linearLayout that contain the Gallery
            var galleryLayout = FindViewById<LinearLayout>(Resource.Id.LinearLayout);
            try
            {
                // Clearing the container first keeps repeated calls from stacking another copy of
                // the gallery under the earlier one.
                galleryLayout.RemoveAllViews();
            }
            catch
            {
                Console.WriteLine("no views have been created to delete");
            }
            // The loop bound is fixed here, but i is also advanced inside the loop when two images
            // share a row.
            var cantImg = Enumerable.Count(lstCurrentPageImages);
            for (int i = 0; i < cantImg; i++)
            {
                try
                {
                    bmp1 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(i).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia));
                    Drawable d = new BitmapDrawable(Resources, bmp1);
                    imgWidth = d.IntrinsicWidth;
                    imgHeight = d.IntrinsicHeight;
                    RelativeLayout child = new RelativeLayout(this);
                    // The separator strip spans the full width and is 10 pixels high, coloured by
                    // the background set on the next line.
                    RelativeLayout.LayoutParams childLayoutParams = new RelativeLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, 10);
                    child.SetBackgroundColor(Color.ParseColor("#D1D2D4"));
                    // A narrow image goes inside its own RelativeLayout, so a second image can be
                    // positioned inside the same row.
                    if (imgWidth < 1300)
                    {
                        ImageView X = new ImageView(this);
                        //Create/Declar Relative Layout to add the image and set the Relative Layout to the Linear Layout (tab scroll View) 
                        var relativeLayoutImg = new RelativeLayout(this);
                        RelativeLayout.LayoutParams relativeLayoutImgParams = new RelativeLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, Android.Views.ViewGroup.LayoutParams.WrapContent);
                        relativeLayoutImgParams.AddRule(LayoutRules.CenterInParent);
                        RelativeLayout.LayoutParams relativeLayoutImgParamsImage = new RelativeLayout.LayoutParams((int)(imgWidth * metrics.Density), (int)(imgHeight * metrics.Density));
                        galleryLayout.AddView(relativeLayoutImg, relativeLayoutImgParams);
                        relativeLayoutImg.AddView(X, relativeLayoutImgParamsImage);
                        X.SetImageBitmap(bmp1);
                        X.SetScaleType(ImageView.ScaleType.FitXy);
                        X.Id = i;
                        // For the last image, i + 1 is past the end, so ElementAt throws and the
                        // catch below takes over. The first image of the row has already been
                        // added by then, and no separator follows it.
                        bmp2 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(i + 1).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia));
                        Drawable d2 = new BitmapDrawable(Resources, bmp2);
                        img2Width = d2.IntrinsicWidth;
                        img2Height = d2.IntrinsicHeight;
                        if (img2Width < 1300)
                        {
                            //Creating ImageView and adding Stuff
                            ImageView M = new ImageView(this);
                            RelativeLayout.LayoutParams relativeLayoutImage2Params = new RelativeLayout.LayoutParams((int)(img2Width * metrics.Density), (int)(img2Height * metrics.Density));
                            // The second image is offset by a left margin of 500
                            // density-independent units, which is 1000 pixels at density 2, so it
                            // sits to the right of the first one.
                            relativeLayoutImage2Params.SetMargins((int)(500 * metrics.Density), 0, 0, 0);

                            relativeLayoutImg.AddView(M, relativeLayoutImage2Params);
                            galleryLayout.AddView(child, childLayoutParams);
                            M.SetImageBitmap(bmp2);
                            // Advancing i here, together with the loop's own increment, skips the
                            // image already placed in this row.
                            i++;
                            M.SetScaleType(ImageView.ScaleType.FitXy);
                        }
                        galleryLayout.AddView(child, childLayoutParams);
                    }
                    else
                    {
                        ImageView M = new ImageView(this);
                        // Wide images take the screen width in pixels and a density-scaled height.
                        // For example, a 1400 by 500 image at density 1.5 on a screen 1080 pixels
                        // wide gets a 1080 by 750 view.
                        RelativeLayout.LayoutParams imageParams = new RelativeLayout.LayoutParams((int)(float)metrics.WidthPixels, (int)(imgHeight * metrics.Density));
                        imageParams.AddRule(LayoutRules.CenterInParent);
                        galleryLayout.AddView(M, imageParams);
                        galleryLayout.AddView(child, childLayoutParams);
                        M.SetImageBitmap(bmp1);
                        M.SetScaleType(ImageView.ScaleType.FitXy);
                    }
                }
                catch
                {
                    // Any failure drops the current image and the loop goes on with the next
                    // index.
                    bmp1 = null;
                }
            }
        }

        /// <summary>
        /// Fills the six-layout page with three images, a title and two paragraphs joined in one
        /// text view, and wires the images to the gallery at fixed positions 0, 1 and 2.
        /// </summary>
        private void UpdateEspeciales6Page()
        {
            //Show Relative Layout
            RelativeLayout parentLayout = (RelativeLayout)FindViewById(Resource.Id.relativeLayout6);
            parentLayout.Visibility = ViewStates.Visible;

            //Image 1,2,3 in special layout
            var img1 = FindViewById<ImageView>(Resource.Id.img1sp6);
            img1.Visibility = ViewStates.Visible;
            // Each image is decoded in its own try, so a missing list entry blanks only that
            // image; setting a null bitmap leaves the view empty.
            try
            {
                bmp1 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(0).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia));
            }
            catch
            {
                bmp1 = null;
            }
            img1.SetImageBitmap(bmp1);

            try
            {
                bmp2 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(1).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia));
            }
            catch
            {
                bmp2 = null;
            }

            try
            {
                bmp3 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(2).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia));
            }
            catch
            {
                bmp3 = null;
            }
            var img2 = FindViewById<ImageView>(Resource.Id.img2sp6);
            img2.Visibility = ViewStates.Visible;
            img2.SetImageBitmap(bmp2);
            var img3 = FindViewById<ImageView>(Resource.Id.img3sp6);
            img3.Visibility = ViewStates.Visible;
            img3.SetImageBitmap(bmp3);

            // These fixed positions are locals captured by the click delegates below.
            var img1sp6index = 0;
            var img2sp6index = 1;
            var img3sp6index = 2;

            // Event handlers added with += accumulate, so without this flag every visit would add
            // another handler and one tap would open the gallery several times.
            if (!SP6)
            {
                SP6 = true;
                img1.Click += delegate
                {
                    openGallery(img1sp6index);
                };

                img2.Click += delegate
                {
                    openGallery(img2sp6index);
                };

                img3.Click += delegate
                {
                    openGallery(img3sp6index);
                };
            }




            //Declaring TextView
            var title = FindViewById<TextView>(Resource.Id.titleTxtsp6);

            //Getting Title from json
            title.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).Title, lstCurrentPageSettings.ElementAt(0).Materia));
            ChangeFontColorTitle(title);

            //Declaring TextView
            var txt1 = FindViewById<TextView>(Resource.Id.txt1sp6);
            //Getting paragraphs from json
            var parr1 = parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia);
            txt1.TextFormatted = Html.FromHtml(parr1);

            var parr2 = parser.ParseForSearch(lstCurrentPageContentText.ElementAt(1).ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia);
            // Both paragraphs are joined with two HTML line breaks into txt1. ElementAt(1) is
            // outside any try, so a page with only one content entry throws here.
            txt1.TextFormatted = Html.FromHtml(parr1 + "<br><br>" + parr2);

        }

        /// <summary>
        /// Fills the four-layout page. Each of the first two paragraphs is shown either as text or,
        /// when it holds an img tag, as an image. A third paragraph and two images from the image
        /// list follow. Gallery positions for the four image views are then derived from which
        /// slots turned out to be images.
        /// </summary>
        private void UpdateEspeciales4Page()
        {
            //Show Relative Layout
            RelativeLayout parentLayout = (RelativeLayout)FindViewById(Resource.Id.relativeLayout4);
            parentLayout.Visibility = ViewStates.Visible;


            //Declaring TextViews/ImageViews
            var txt1 = FindViewById<TextView>(Resource.Id.txt1Container1);
            var txt2 = FindViewById<TextView>(Resource.Id.txt2Container1);
            var txt3 = FindViewById<TextView>(Resource.Id.txt1Container2);
            var img1 = FindViewById<ImageView>(Resource.Id.img1Container1);
            var img2 = FindViewById<ImageView>(Resource.Id.img2Container1);
            var img3 = FindViewById<ImageView>(Resource.Id.img1Container2);
            var img4 = FindViewById<ImageView>(Resource.Id.img2Container2);
            //Sample
            BitmapFactory.Options options = new BitmapFactory.Options();
            options.InSampleSize = 2;

            //Text1 and Image 1 Container 1
            try
            {
                var parr1 = parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia);

                // The img tag markup is stripped, and whatever is left is used as the file path.
                // For example, "<img src='p'></img>" becomes "p".
                if (parr1.Contains("<img src='"))
                {
                    parr1 = parr1.Replace("<img src='", string.Empty);
                    parr1 = parr1.Replace("'></img>", string.Empty);
                    // If the first try throws before this point, bmp keeps the value from the
                    // previous call, and that value still decides the index branch below.
                    bmp = BitmapFactory.DecodeFile(parr1);

                    img1.Visibility = ViewStates.Visible;
                    img1.SetImageBitmap(bmp);
                    img1SP4index = 0;
                    txt1.Visibility = ViewStates.Gone;
                }
                else
                {
                    bmp = null;
                    img1.Visibility = ViewStates.Gone;
                    txt1.Visibility = ViewStates.Visible;
                    txt1.TextFormatted = Android.Text.Html.FromHtml(parr1);
                }
            }
            catch
            {
            }
            //Text2 and Image 2 Container 1
            try
            {
                var parr2 = parser.ParseForSearch(lstCurrentPageContentText.ElementAt(1).ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia);

                if (parr2.Contains("<img src='"))
                {
                    // Replacing with null removes every occurrence, just like the string.Empty
                    // replacements used for the first slot.
                    parr2 = parr2.Replace("<img src='", null);
                    parr2 = parr2.Replace("'></img>", null);
                    bmp1 = BitmapFactory.DecodeFile(parr2);

                    img2.Visibility = ViewStates.Visible;
                    img2.SetImageBitmap(bmp1);
                    img2SP4index = 1;
                    txt2.Visibility = ViewStates.Gone;
                }
                else
                {
                    bmp1 = null;
                    img2.Visibility = ViewStates.Gone;
                    txt2.Visibility = ViewStates.Visible;
                    txt2.TextFormatted = Android.Text.Html.FromHtml(parr2);

                }
            }
            catch
            {
                bmp1 = null;
                img2.Visibility = ViewStates.Gone;
                txt2.Visibility = ViewStates.Visible;

                var parr2 = parser.ParseForSearch(lstCurrentPageContentText.ElementAt(1).ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia);
                txt2.TextFormatted = Android.Text.Html.FromHtml(parr2);
            }


            //Text Container 2
            txt3.Visibility = ViewStates.Visible;
            // The third content entry is required here; this line is not wrapped in a try.
            var parr3 = parser.ParseForSearch(lstCurrentPageContentText.ElementAt(2).ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia);
            txt3.TextFormatted = Android.Text.Html.FromHtml(parr3);


            try
            {
                // These two list images always fill the second container's image views, whatever
                // the first container shows.
                bmp3 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(0).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia));
            }
            catch
            {
                bmp3 = null;
            }
            try
            {
                bmp4 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(1).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia));
            }
            catch
            {
                bmp4 = null;
            }
            img3.SetImageBitmap(bmp3);
            img4.SetImageBitmap(bmp4);

            // Gallery positions are numbered with the image slots of container 1 first. If both
            // slots are text, img3 and img4 get 0 and 1. If only slot two is an image, it gets 0
            // and img3 and img4 get 1 and 2. If both are images, img1 and img2 keep the 0 and 1
            // set above, and img3 and img4 get 2 and 3.
            if (bmp == null && bmp1 == null)
            {
                img3SP4index = 0;
                img4SP4index = 1;
            }
            else if (bmp == null && bmp1 != null)
            {
                // This overrides the 1 assigned when slot two was found to hold an image, because
                // slot one holds none.
                img2SP4index = 0;
                img3SP4index = 1;
                img4SP4index = 2;
            }
            else if (bmp != null && bmp1 == null)
            {
                img1SP4index = 0;
                img3SP4index = 1;
                img4SP4index = 2;
            }
            else
            {
                img3SP4index = 2;
                img4SP4index = 3;
            }

            // The handlers are attached only once. They read the index fields when clicked, not
            // when attached, so the indices computed on later calls still apply.
            if (!SP4)
            {
                SP4 = true;
                img1.Click += delegate
                {
                    openGallery(img1SP4index);
                };

                img2.Click += delegate
                {
                    openGallery(img2SP4index);
                };

                img3.Click += delegate
                {
                    openGallery(img3SP4index);
                };

                img4.Click += delegate
                {
                    openGallery(img4SP4index);
                };
            }
        }
    }
}
