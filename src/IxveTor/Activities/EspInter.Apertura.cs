/*
 * Fills the Apertura page layout of EspInter from the current page's settings, content boxes and
 * first image. LoadApertura shows the rl1 container and decodes the image path returned by
 * parser.ParseForSearch into the shared bmp1 field as the background. It then sets the title,
 * number letter, lesson headings, body paragraphs and caption. Every HTML fragment passes through
 * parser.ParseForSearch with "Espanol" and then Html.FromHtml with this activity as the image
 * getter, so embedded images are resolved by the class's Html.IImageGetter implementation.
 * lstcurrentPageImages, lstCurrentPageRegContentBox and currentPageSettings must already hold the
 * current page before it is called.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Widget;
using LorraRio;
using LorraRio.Books.BookModels;
using Android.Graphics;
using System.Linq;
using Android.Util;
using Android.Views;
using LorraRio.Books;
using IxveTor.Classes;
using Android.Webkit;
using Android.Media;
using Android.Runtime;
using Android.Views.Animations;

namespace IxveTor.Activities
{
    public partial class EspInter : Activity, Html.IImageGetter
    {
        /// <summary>
        /// Needs at least one image and two content boxes, or three for the SUPERIOR style, because
        /// ElementAt throws on a shorter list.
        /// </summary>
        private void LoadApertura() {

            RelativeLayout rl1 = FindViewById<RelativeLayout>(Resource.Id.rl1);
            rl1.Visibility = ViewStates.Visible;
            Typeface tfFrutiger = Typeface.CreateFromAsset(Assets, "frutiger-lt-45-light-1361546693.ttf");
            Typeface tfImpact = Typeface.CreateFromAsset(Assets, "Impact.ttf");
            DisplayMetrics metrics = this.Resources.DisplayMetrics;

            ImageView imgLoader = FindViewById<ImageView>(Resource.Id.imgBackgroundApertura);
            TextView txtPageTitle = FindViewById<TextView>(Resource.Id.txtPageTitle);
            TextView txtNumberLetter1 = FindViewById<TextView>(Resource.Id.txtNumberLetter1);
            TextView txtNumberLetter = FindViewById<TextView>(Resource.Id.txtNumberLetter);
            TextView txtLesson = FindViewById<TextView>(Resource.Id.txtLesson);
            TextView txtLesson1 = FindViewById<TextView>(Resource.Id.txtLesson1);
            TextView txtSuperior = FindViewById<TextView>(Resource.Id.txtSuperior);
            TextView txtContentText = FindViewById<TextView>(Resource.Id.txtContentText);
            TextView txtContentText1 = FindViewById<TextView>(Resource.Id.txtContentText1);
            TextView txtEnlazandoCon = FindViewById<TextView>(Resource.Id.txtEnlazandoCon);
            ScrollView scrollViewAperturaSuperior = FindViewById<ScrollView>(Resource.Id.scrollViewAperturaSuperior);
            // Hidden by default so that a page of another style never shows a stale paragraph from
            // an earlier page; only the SUPERIOR branch below shows it again.
            scrollViewAperturaSuperior.Visibility = ViewStates.Gone;
            BitmapFactory.Options Options = new BitmapFactory.Options();
            // A sample size of 1 decodes the background at full resolution, with no downscaling.
            Options.InSampleSize = 1;
            ImageContent objImage = lstcurrentPageImages.ElementAt(0);
            string temp = parser.ParseForSearch(objImage.ImgUri, string.Empty);
            
            // bmp1 is kept across loads, so the previous page's bitmap is recycled to release its
            // native pixels before the field is replaced.
            if (bmp1 != null)
            {
                bmp1.Recycle();
            }
            bmp1 = null;
            // DecodeFile returns null when the path cannot be decoded, and the size reads below
            // then fall back to zero.
            bmp1 = BitmapFactory.DecodeFile(temp, Options);
            int width = bmp1 != null ? bmp1.Width : 0;
            int height = bmp1 != null ? bmp1.Height : 0;
            imgLoader.SetScaleType(ImageView.ScaleType.FitXy);

            imgLoader.SetImageBitmap(bmp1);
            txtPageTitle.SetTypeface(tfImpact, TypefaceStyle.Bold);
            txtPageTitle.Text = currentPageSettings.PageTitle;
            // Throws FormatException if TitleLetter is not an integer. Values up to 9, such as "7"
            // and also negatives, go to txtNumberLetter; 10 and above, such as "12", go to
            // txtNumberLetter1. The other view is hidden so only one number shows.
            int TableletterNo = Int32.Parse(currentPageSettings.TitleLetter);
            if (TableletterNo <= 9)
            {
                txtNumberLetter.Visibility = ViewStates.Visible;
                txtNumberLetter.SetTypeface(tfImpact, TypefaceStyle.Bold);
                txtNumberLetter.Text = currentPageSettings.TitleLetter;
                txtNumberLetter1.Visibility = ViewStates.Gone;
            }
            else
            {
                txtNumberLetter1.Visibility = ViewStates.Visible;
                txtNumberLetter1.SetTypeface(tfImpact, TypefaceStyle.Bold);
                txtNumberLetter1.Text = currentPageSettings.TitleLetter;
                txtNumberLetter.Visibility = ViewStates.Gone;
            }

            txtLesson.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt(0).Title, "Espanol"), this, null);
            txtLesson1.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt(1).Title, "Espanol"), this, null);
            
            txtLesson.SetTypeface(tfImpact, TypefaceStyle.Normal);
            txtLesson1.SetTypeface(tfImpact, TypefaceStyle.Normal);
            // An exact, case-sensitive string match; any other style leaves the scroll view hidden
            // and content box 2 unread.
            if (currentPageSettings.PageStyle == "Apertura (SUPERIOR)")
            {
                scrollViewAperturaSuperior.Visibility = ViewStates.Visible;
                txtSuperior.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt(2).ParagraphText, "Espanol"), this, null);

                txtSuperior.SetTypeface(tfFrutiger, TypefaceStyle.Normal);
            }
  
            // Boxes 0 and 1 supply both the lesson headings above and these paragraphs, so their
            // order in the list decides which heading and paragraph views they fill.
            txtContentText.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt(0).ParagraphText, "Espanol"), this, null);
            txtContentText1.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt(1).ParagraphText, "Espanol"), this, null);
            txtContentText1.SetTypeface(tfFrutiger, TypefaceStyle.Normal);
            txtContentText.SetTypeface(tfFrutiger, TypefaceStyle.Normal);

            txtEnlazandoCon.SetTypeface(tfFrutiger, TypefaceStyle.Bold);
            // The caption comes from the same first image that supplies the background bitmap.
            txtEnlazandoCon.TextFormatted = Html.FromHtml(parser.ParseForSearch(objImage.Calce, "Espanol"), this, null);
        }
    }
}
