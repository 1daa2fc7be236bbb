/*
 * Fills the reader activity's thumbnail-and-text page layouts from the current page's data. Each
 * UpdateContenido method shows one container and one group of thumbnail views, and hides the
 * sibling groups that share that container. It then decodes image files whose paths come from
 * parser.ParseForSearch, given each image's ImgUri and the first page-setting's Materia, and
 * stores the results in the shared bmp fields. Each method resets its gallery index fields,
 * attaches openGallery click handlers once behind a UC flag, and renders the first content
 * paragraph, run through the same parser, as HTML.
 */
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Media;
using Android.Media.Session;
using Android.Net;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Android.Webkit;
using Android.Util;
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json;
using LorraRio.Books.BookModels;
using IxveTor.Classes;


namespace IxveTor.Activities
{
    public partial class ReadParaCrecer : Activity, Html.IImageGetter
    {

        /// <summary>
        /// Shows the first group of four thumbnails (p16img1 to p16img4) inside p16MainRelative and
        /// hides the p17 and p18 groups. UpdateContenido17Page and UpdateContenido18Page use those
        /// groups in the same container. All three methods write the visibility of all twelve
        /// views, so whichever ran last decides which four thumbnails are on screen.
        /// </summary>
        private void UpdateContenido16Page()
        {
            RelativeLayout layout = FindViewById<RelativeLayout>(Resource.Id.p16MainRelative);
            layout.Visibility = ViewStates.Visible;
            ImageView contenidoThumb1 = FindViewById<ImageView>(Resource.Id.p16img1);
            ImageView contenidoThumb2 = FindViewById<ImageView>(Resource.Id.p16img2);
            ImageView contenidoThumb3 = FindViewById<ImageView>(Resource.Id.p16img3);
            ImageView contenidoThumb4 = FindViewById<ImageView>(Resource.Id.p16img4);
            ImageView contenidoThumb5 = FindViewById<ImageView>(Resource.Id.p17img1);
            ImageView contenidoThumb6 = FindViewById<ImageView>(Resource.Id.p17img2);
            ImageView contenidoThumb7 = FindViewById<ImageView>(Resource.Id.p17img3);
            ImageView contenidoThumb8 = FindViewById<ImageView>(Resource.Id.p17img4);
            ImageView contenidoThumb9 = FindViewById<ImageView>(Resource.Id.p18img1);
            ImageView contenidoThumb10 = FindViewById<ImageView>(Resource.Id.p18img2);
            ImageView contenidoThumb11 = FindViewById<ImageView>(Resource.Id.p18img3);
            ImageView contenidoThumb12 = FindViewById<ImageView>(Resource.Id.p18img4);
            contenidoThumb1.Visibility = ViewStates.Visible;
            contenidoThumb2.Visibility = ViewStates.Visible;
            contenidoThumb3.Visibility = ViewStates.Visible;
            contenidoThumb4.Visibility = ViewStates.Visible;
            // Gone, unlike Invisible, takes these views out of layout, so the hidden groups take
            // up no space in the relative container.
            contenidoThumb5.Visibility = ViewStates.Gone;
            contenidoThumb6.Visibility = ViewStates.Gone;
            contenidoThumb7.Visibility = ViewStates.Gone;
            contenidoThumb8.Visibility = ViewStates.Gone;
            contenidoThumb9.Visibility = ViewStates.Gone;
            contenidoThumb10.Visibility = ViewStates.Gone;
            contenidoThumb11.Visibility = ViewStates.Gone;
            contenidoThumb12.Visibility = ViewStates.Gone;
            // Each image is decoded in its own try block, so if lstCurrentPageImages has fewer
            // than four entries, ElementAt throws and only that slot falls back to null. For
            // example, with two images, slots 1 and 2 show bitmaps while slots 3 and 4 are cleared
            // by SetImageBitmap(null). DecodeFile returns null rather than throwing when the file
            // cannot be decoded.
            try {
                // The path is built from the image's ImgUri and the Materia of the first settings
                // entry. The same Materia is used for every image and for the paragraph on this
                // page.
                bmp1 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(0).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia));
            } catch {
                bmp1 = null;
            }
            contenidoThumb1.SetImageBitmap(bmp1);
            try {
                bmp2 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(1).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia));
            } catch {
                bmp2 = null;
            }
            contenidoThumb2.SetImageBitmap(bmp2);
            try {
                bmp3 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(2).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia));
            } catch {
                bmp3 = null;
            }
            contenidoThumb3.SetImageBitmap(bmp3);
            try {
                bmp4 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(3).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia));
            } catch {
                bmp4 = null;
            }
            contenidoThumb4.SetImageBitmap(bmp4);

            // The handlers below read these fields when the click happens, not when they are
            // attached. Resetting them on every call therefore decides which gallery position each
            // thumbnail opens.
            img1st3index = 0;
            img2st3index = 1;
            img3st3index = 2;
            img4st3index = 3;
            // Click += adds a handler each time it runs, so without the UC16 flag every revisit of
            // this page would stack another handler and one tap would call openGallery several
            // times. Once set, the flag is never cleared in this code, so the handlers are
            // attached on the first call only.
            if (!UC16)
            {
                UC16 = true;
                contenidoThumb1.Click += delegate
                {
                    openGallery(img1st3index);
                };
                contenidoThumb2.Click += delegate
                {
                    openGallery(img2st3index);
                };
                contenidoThumb3.Click += delegate
                {
                    openGallery(img3st3index);
                };
                contenidoThumb4.Click += delegate
                {
                    openGallery(img4st3index);
                };
            }
            // Unlike the images, the paragraph lookup is not wrapped in try. The page needs at
            // least one entry in lstCurrentPageContentText and in lstCurrentPageSettings, or
            // ElementAt throws out of the method.
            TextView contenidoText = FindViewById<TextView>(Resource.Id.p16topText);
            contenidoText.Visibility = ViewStates.Visible;
            var text1 = parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia);
            // Html.FromHtml turns the parsed paragraph's markup into styled spans for the text
            // view.
            contenidoText.TextFormatted = Html.FromHtml(text1);
        }


        /// <summary>
        /// Same flow as UpdateContenido16Page, but the p17 thumbnails are visible in the shared
        /// p16MainRelative container and the p16 and p18 groups are hidden.
        /// </summary>
        private void UpdateContenido17Page()
        {
            RelativeLayout layout = FindViewById<RelativeLayout>(Resource.Id.p16MainRelative);
            layout.Visibility = ViewStates.Visible;
            ImageView contenidoThumb1 = FindViewById<ImageView>(Resource.Id.p16img1);
            ImageView contenidoThumb2 = FindViewById<ImageView>(Resource.Id.p16img2);
            ImageView contenidoThumb3 = FindViewById<ImageView>(Resource.Id.p16img3);
            ImageView contenidoThumb4 = FindViewById<ImageView>(Resource.Id.p16img4);
            ImageView contenidoThumb5 = FindViewById<ImageView>(Resource.Id.p17img1);
            ImageView contenidoThumb6 = FindViewById<ImageView>(Resource.Id.p17img2);
            ImageView contenidoThumb7 = FindViewById<ImageView>(Resource.Id.p17img3);
            ImageView contenidoThumb8 = FindViewById<ImageView>(Resource.Id.p17img4);
            ImageView contenidoThumb9 = FindViewById<ImageView>(Resource.Id.p18img1);
            ImageView contenidoThumb10 = FindViewById<ImageView>(Resource.Id.p18img2);
            ImageView contenidoThumb11 = FindViewById<ImageView>(Resource.Id.p18img3);
            ImageView contenidoThumb12 = FindViewById<ImageView>(Resource.Id.p18img4);
            contenidoThumb1.Visibility = ViewStates.Gone;
            contenidoThumb2.Visibility = ViewStates.Gone;
            contenidoThumb3.Visibility = ViewStates.Gone;
            contenidoThumb4.Visibility = ViewStates.Gone;
            contenidoThumb5.Visibility = ViewStates.Visible;
            contenidoThumb6.Visibility = ViewStates.Visible;
            contenidoThumb7.Visibility = ViewStates.Visible;
            contenidoThumb8.Visibility = ViewStates.Visible;
            contenidoThumb9.Visibility = ViewStates.Gone;
            contenidoThumb10.Visibility = ViewStates.Gone;
            contenidoThumb11.Visibility = ViewStates.Gone;
            contenidoThumb12.Visibility = ViewStates.Gone;
            try
            {
                bmp1 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(0).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia));
            }
            catch
            {
                bmp1 = null;
            }
            // Image 0 goes into the first p17 view. The p16 views keep whatever bitmaps they were
            // last given, but they are hidden.
            contenidoThumb5.SetImageBitmap(bmp1);
            try
            {
                bmp2 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(1).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia));
            }
            catch
            {
                bmp2 = null;
            }
            contenidoThumb6.SetImageBitmap(bmp2);
            try
            {
                bmp3 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(2).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia));
            }
            catch
            {
                bmp3 = null;
            }
            contenidoThumb7.SetImageBitmap(bmp3);
            try
            {
                bmp4 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(3).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia));
            }
            catch
            {
                bmp4 = null;
            }
            contenidoThumb8.SetImageBitmap(bmp4);

            // These index fields are also written by UpdateContenido16Page and
            // UpdateContenido18Page, so the handlers of all three groups read shared values. Each
            // method writes 0 to 3, so the nth thumbnail of a group opens gallery position n-1.
            img1st3index = 0;
            img2st3index = 1;
            img3st3index = 2;
            img4st3index = 3;
            // UC17 is a separate flag from UC16 because these handlers attach to different views
            // (p17img1 to p17img4), which need their own one-time registration.
            if (!UC17)
            {
                UC17 = true;
                contenidoThumb5.Click += delegate
                {
                    openGallery(img1st3index);
                };
                contenidoThumb6.Click += delegate
                {
                    openGallery(img2st3index);
                };
                contenidoThumb7.Click += delegate
                {
                    openGallery(img3st3index);
                };
                contenidoThumb8.Click += delegate
                {
                    openGallery(img4st3index);
                };
            }

            TextView contenidoText = FindViewById<TextView>(Resource.Id.p16topText);
            contenidoText.Visibility = ViewStates.Visible;
            var text1 = parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia);
            contenidoText.TextFormatted = Html.FromHtml(text1);
        }

        /// <summary>
        /// Third variant of the shared container: only the p18 group is shown, and it receives the
        /// four decoded images in order.
        /// </summary>
        private void UpdateContenido18Page()
        {
            RelativeLayout layout = FindViewById<RelativeLayout>(Resource.Id.p16MainRelative);
            layout.Visibility = ViewStates.Visible;
            ImageView contenidoThumb1 = FindViewById<ImageView>(Resource.Id.p16img1);
            ImageView contenidoThumb2 = FindViewById<ImageView>(Resource.Id.p16img2);
            ImageView contenidoThumb3 = FindViewById<ImageView>(Resource.Id.p16img3);
            ImageView contenidoThumb4 = FindViewById<ImageView>(Resource.Id.p16img4);
            ImageView contenidoThumb5 = FindViewById<ImageView>(Resource.Id.p17img1);
            ImageView contenidoThumb6 = FindViewById<ImageView>(Resource.Id.p17img2);
            ImageView contenidoThumb7 = FindViewById<ImageView>(Resource.Id.p17img3);
            ImageView contenidoThumb8 = FindViewById<ImageView>(Resource.Id.p17img4);
            ImageView contenidoThumb9 = FindViewById<ImageView>(Resource.Id.p18img1);
            ImageView contenidoThumb10 = FindViewById<ImageView>(Resource.Id.p18img2);
            ImageView contenidoThumb11 = FindViewById<ImageView>(Resource.Id.p18img3);
            ImageView contenidoThumb12 = FindViewById<ImageView>(Resource.Id.p18img4);
            contenidoThumb1.Visibility = ViewStates.Gone;
            contenidoThumb2.Visibility = ViewStates.Gone;
            contenidoThumb3.Visibility = ViewStates.Gone;
            contenidoThumb4.Visibility = ViewStates.Gone;
            contenidoThumb5.Visibility = ViewStates.Gone;
            contenidoThumb6.Visibility = ViewStates.Gone;
            contenidoThumb7.Visibility = ViewStates.Gone;
            contenidoThumb8.Visibility = ViewStates.Gone;
            contenidoThumb9.Visibility = ViewStates.Visible;
            contenidoThumb10.Visibility = ViewStates.Visible;
            contenidoThumb11.Visibility = ViewStates.Visible;
            contenidoThumb12.Visibility = ViewStates.Visible;
            try
            {
                bmp1 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(0).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia));
            }
            catch
            {
                bmp1 = null;
            }
            contenidoThumb9.SetImageBitmap(bmp1);
            try
            {
                bmp2 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(1).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia));
            }
            catch
            {
                bmp2 = null;
            }
            contenidoThumb10.SetImageBitmap(bmp2);
            try
            {
                bmp3 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(2).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia));
            }
            catch
            {
                bmp3 = null;
            }
            contenidoThumb11.SetImageBitmap(bmp3);
            try
            {
                bmp4 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(3).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia));
            }
            catch
            {
                bmp4 = null;
            }
            contenidoThumb12.SetImageBitmap(bmp4);

            // Reset so a tap on the p18 thumbnails opens gallery positions 0 to 3, in the order
            // the images were decoded.
            img1st3index = 0;
            img2st3index = 1;
            img3st3index = 2;
            img4st3index = 3;
            // Guarded by its own flag for the same reason as UC16: repeated calls must not stack
            // handlers on p18img1 to p18img4.
            if (!UC18)
            {
                UC18 = true;
                contenidoThumb9.Click += delegate
                {
                    openGallery(img1st3index);
                };
                contenidoThumb10.Click += delegate
                {
                    openGallery(img2st3index);
                };
                contenidoThumb11.Click += delegate
                {
                    openGallery(img3st3index);
                };
                contenidoThumb12.Click += delegate
                {
                    openGallery(img4st3index);
                };
            }

            // The same p16topText view serves all three thumbnail groups, so the paragraph
            // replaces whatever the previous page put there.
            TextView contenidoText = FindViewById<TextView>(Resource.Id.p16topText);
            contenidoText.Visibility = ViewStates.Visible;
            var text1 = parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia);
            contenidoText.TextFormatted = Html.FromHtml(text1);
        }

        /// <summary>
        /// Prepares the p23 layout. It hides the two p23 images, the three p23 text views and their
        /// character buttons, and shows the bottom layout. It then sets the chapter number through
        /// SetChapterNumber, puts the first paragraph into p23TextView and puts the page title into
        /// p23BottomText in the course colour.
        /// </summary>
        private void UpdateContenido23Page()
        {
            RelativeLayout layout1 = FindViewById<RelativeLayout>(Resource.Id.p23MainRelative);
            ImageView aperturaThumb1 = FindViewById<ImageView>(Resource.Id.p23img0);
            ImageView aperturaThumb2 = FindViewById<ImageView>(Resource.Id.p23img1);
            TextView aperturaCenterText = FindViewById<TextView>(Resource.Id.p23text0);
            TextView aperturaRightText = FindViewById<TextView>(Resource.Id.p23text1);
            TextView aperturaBottomText = FindViewById<TextView>(Resource.Id.p23text2);
            ImageButton btnCenterText = FindViewById<ImageButton>(Resource.Id.p23charBtn0);
            ImageButton btnRightText = FindViewById<ImageButton>(Resource.Id.p23charBtn1);
            ImageButton btnBottomText = FindViewById<ImageButton>(Resource.Id.p23charBtn2);
            aperturaThumb1.Visibility = ViewStates.Gone;
            aperturaThumb2.Visibility = ViewStates.Gone;
            layout1.Visibility = ViewStates.Visible;
            aperturaCenterText.Visibility = ViewStates.Gone;
            aperturaRightText.Visibility = ViewStates.Gone;
            aperturaBottomText.Visibility = ViewStates.Gone;
            btnCenterText.Visibility = ViewStates.Gone;
            btnRightText.Visibility = ViewStates.Gone;
            btnBottomText.Visibility = ViewStates.Gone;
            RelativeLayout layout2 = FindViewById<RelativeLayout>(Resource.Id.p23bottomLayout);
            layout2.Visibility = ViewStates.Visible;
            // SetChapter
            SetChapterNumber();

            TextView contenidoRightText = FindViewById<TextView>(Resource.Id.p23TextView);
            contenidoRightText.Visibility = ViewStates.Visible;
            // There is no try here, so an empty lstCurrentPageContentText or
            // lstCurrentPageSettings makes ElementAt throw out of the method.
            contenidoRightText.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia));

            // This looks up p23img0 again, the same view set to Gone above as aperturaThumb1. It
            // is the view that receives the gallery click handler.
            ImageView contenidoThumb = FindViewById<ImageView>(Resource.Id.p23img0);
            TextView contenidoBottomText = FindViewById<TextView>(Resource.Id.p23BottomText);
            // The title comes from currentPageSettings, a separate field from the
            // lstCurrentPageSettings list used for Materia.
            contenidoBottomText.Text = currentPageSettings.PageTitle;
            contenidoBottomText.Visibility = ViewStates.Visible;
            // DetermineColorByCourse maps the page's Materia to a colour string, which
            // Color.ParseColor converts. ParseColor throws for a string it cannot parse, and
            // nothing here catches that.
            contenidoBottomText.SetTextColor(Color.ParseColor(parser.DetermineColorByCourse(lstCurrentPageSettings.ElementAt(0).Materia)));
            // Called after the course colour is applied, so it acts on a view whose colour is
            // already set.
            ChangeFontColorTitle(contenidoBottomText);
            // The single handler reads imgAperIndex at click time. Setting it to 0 makes a tap
            // open the first gallery image.
            imgAperIndex = 0;
            // UC23 keeps the handler from being added again on later visits to this page, which
            // would otherwise open the gallery once per stacked handler.
            if (!UC23)
            {
                UC23 = true;
                contenidoThumb.Click += delegate
                {
                    openGallery(imgAperIndex);
                };
            }
        }

        /// <summary>
        /// Uses the p20ParentLayout container with its first pair of thumbnails (p20Thumbnail1 and
        /// p20Thumbnail2) and the linearLayout2 row visible, and hides the A, B, C and D
        /// thumbnails. UpdateContenido13Page uses the same container with the opposite settings, so
        /// each must set every view it shares with the other.
        /// </summary>
        private void UpdateContenido20Page()
        {
            RelativeLayout layout = FindViewById<RelativeLayout>(Resource.Id.p20ParentLayout);
            layout.Visibility = ViewStates.Visible;
            LinearLayout layoutimgs = FindViewById<LinearLayout>(Resource.Id.linearLayout2);
            ImageView contenidoThumb1 = FindViewById<ImageView>(Resource.Id.p20Thumbnail1);
            ImageView contenidoThumb2 = FindViewById<ImageView>(Resource.Id.p20Thumbnail2);
            ImageView contenidoThumb3 = FindViewById<ImageView>(Resource.Id.p20ThumbnailA1);
            ImageView contenidoThumb4 = FindViewById<ImageView>(Resource.Id.p20ThumbnailA2);
            ImageView contenidoThumb5 = FindViewById<ImageView>(Resource.Id.p20ThumbnailB1);
            ImageView contenidoThumb6 = FindViewById<ImageView>(Resource.Id.p20ThumbnailB2);
            ImageView contenidoThumb7 = FindViewById<ImageView>(Resource.Id.p20ThumbnailC1);
            ImageView contenidoThumb8 = FindViewById<ImageView>(Resource.Id.p20ThumbnailC2);
            ImageView contenidoThumb9 = FindViewById<ImageView>(Resource.Id.p20ThumbnailD1);
            contenidoThumb1.Visibility = ViewStates.Visible;
            contenidoThumb2.Visibility = ViewStates.Visible;
            contenidoThumb3.Visibility = ViewStates.Gone;
            contenidoThumb4.Visibility = ViewStates.Gone;
            contenidoThumb5.Visibility = ViewStates.Gone;
            contenidoThumb6.Visibility = ViewStates.Gone;
            contenidoThumb7.Visibility = ViewStates.Gone;
            contenidoThumb8.Visibility = ViewStates.Gone;
            contenidoThumb9.Visibility = ViewStates.Gone;
            // linearLayout2 is set Visible here and Gone in UpdateContenido13Page, so moving
            // between those two pages toggles that row.
            layoutimgs.Visibility = ViewStates.Visible;
            var options = new BitmapFactory.Options();
            options.InSampleSize = 2;
            // Only two images are decoded here. If the list holds one image, the second ElementAt
            // throws, bmp2 becomes null and the second thumbnail shows nothing.
            try
            {
                bmp1 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(0).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia));
            }
            catch
            {
                bmp1 = null;
            }
            try
            {
                bmp2 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(1).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia));
            }
            catch
            {
                bmp2 = null;
            }
            // Both bitmaps are assigned after both decodes, while the 16 to 18 pages assign after
            // each decode. Either order leaves the same images on screen.
            contenidoThumb1.SetImageBitmap(bmp1);
            contenidoThumb2.SetImageBitmap(bmp2);

            // Set to 0 and 1 so each of the two thumbnails opens its own image in the gallery when
            // tapped.
            img1st7index = 0;
            img2st7index = 1;
            // UC20 guards only these two handlers. UpdateContenido13Page attaches to different
            // views and keeps its own flag.
            if (!UC20)
            {
                UC20 = true;
                contenidoThumb1.Click += delegate
                {
                    openGallery(img1st7index);
                };
                contenidoThumb2.Click += delegate
                {
                    openGallery(img2st7index);
                };
            }
            // This method does not set the visibility of p20BottomText, so the text shows only if
            // the view is already visible.
            TextView contenidoText2 = FindViewById<TextView>(Resource.Id.p20BottomText);
            var textA = parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia);
            contenidoText2.TextFormatted = Html.FromHtml(textA);
        }

        /// <summary>
        /// Second use of the p20ParentLayout container. It shows the C1, C2 and D1 thumbnails,
        /// hides everything else including the linearLayout2 row, and fills the three visible views
        /// in order.
        /// </summary>
        private void UpdateContenido13Page()
        {
            RelativeLayout layout = FindViewById<RelativeLayout>(Resource.Id.p20ParentLayout);
            layout.Visibility = ViewStates.Visible;
            LinearLayout layoutimgs = FindViewById<LinearLayout>(Resource.Id.linearLayout2);
            ImageView contenidoThumb1 = FindViewById<ImageView>(Resource.Id.p20Thumbnail1);
            ImageView contenidoThumb2 = FindViewById<ImageView>(Resource.Id.p20Thumbnail2);
            ImageView contenidoThumb3 = FindViewById<ImageView>(Resource.Id.p20ThumbnailA1);
            ImageView contenidoThumb4 = FindViewById<ImageView>(Resource.Id.p20ThumbnailA2);
            ImageView contenidoThumb5 = FindViewById<ImageView>(Resource.Id.p20ThumbnailB1);
            ImageView contenidoThumb6 = FindViewById<ImageView>(Resource.Id.p20ThumbnailB2);
            ImageView contenidoThumb7 = FindViewById<ImageView>(Resource.Id.p20ThumbnailC1);
            ImageView contenidoThumb8 = FindViewById<ImageView>(Resource.Id.p20ThumbnailC2);
            ImageView contenidoThumb9 = FindViewById<ImageView>(Resource.Id.p20ThumbnailD1);
            contenidoThumb1.Visibility = ViewStates.Gone;
            contenidoThumb2.Visibility = ViewStates.Gone;
            contenidoThumb3.Visibility = ViewStates.Gone;
            contenidoThumb4.Visibility = ViewStates.Gone;
            contenidoThumb5.Visibility = ViewStates.Gone;
            contenidoThumb6.Visibility = ViewStates.Gone;
            contenidoThumb7.Visibility = ViewStates.Visible;
            contenidoThumb8.Visibility = ViewStates.Visible;
            contenidoThumb9.Visibility = ViewStates.Visible;
            layoutimgs.Visibility = ViewStates.Gone;
            var options = new BitmapFactory.Options();
            options.InSampleSize = 2;
            try
            {
                bmp1 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(0).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia));
            }
            catch
            {
                bmp1 = null;
            }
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
            try
            {
                bmp4 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(3).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia));
            }
            catch
            {
                bmp4 = null;
            }
            // Images 0, 1 and 2 go to C1, C2 and D1, the same order the index fields below pass to
            // openGallery.
            contenidoThumb7.SetImageBitmap(bmp1);
            contenidoThumb8.SetImageBitmap(bmp2);
            contenidoThumb9.SetImageBitmap(bmp3);
            // Set to 0, 1 and 2 so a tap on C1, C2 or D1 opens the matching gallery position. The
            // handlers read these fields at click time.
            img7st7index = 0;
            img8st7index = 1;
            img9st7index = 2;
            // Registered once for the same reason as the other UC flags: a second += would make
            // each tap open the gallery twice.
            if (!UC13)
            {
                UC13 = true;
                contenidoThumb7.Click += delegate
                {
                    openGallery(img7st7index);
                };
                contenidoThumb8.Click += delegate
                {
                    openGallery(img8st7index);
                };
                contenidoThumb9.Click += delegate
                {
                    openGallery(img9st7index);
                };
            }
            // Same bottom text view as UpdateContenido20Page, so this paragraph replaces the
            // previous page's text.
            TextView contenidoText2 = FindViewById<TextView>(Resource.Id.p20BottomText);
            var textA = parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia);
            contenidoText2.TextFormatted = Html.FromHtml(textA);
        }
    }
}
