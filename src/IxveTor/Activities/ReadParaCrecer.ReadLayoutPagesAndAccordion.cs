/*
 * Renders several page layouts of a reader activity and fills in its accordion header. Each
 * UpdateContenido method shows one layout container and sets which of its image views appear. It
 * passes text and image paths through parser.ParseForSearch, mostly with the first page setting's
 * Materia, then decodes images into bitmap fields and fills text views from HTML. Gallery click
 * handlers are attached only the first time a view is used, guarded by boolean flags, and read an
 * index field when tapped, so each later call only refreshes those index fields. Several methods
 * share the same views, flags and fields, so the last page rendered decides what a shared view's
 * handler opens.
 */
using System;
using System.Linq;
using State = Android.Animation.TimeAnimator;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.Gestures;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Android.Locations;
using IxveTor.Classes;
using LorraRio.Books.BookModels;
using LorraRio.Models;
using Android.Media;
using Java.Util;
using Android.Text.Method;
using Android.Text;
using Android.Webkit;
using Android.Graphics;

namespace IxveTor.Activities
{
    public partial class ReadParaCrecer:Activity,Html.IImageGetter{

        /// <summary>
        /// Fills the read6 layout with one paragraph and four images, with all four image views
        /// shown. It needs at least one content text, one setting and four images. The ElementAt
        /// calls for the image paths sit outside the try blocks, so a shorter list throws out of
        /// the method instead of leaving a view blank.
        /// </summary>
        private void UpdateContenido22Page()
        {

            BitmapFactory.Options opts = new BitmapFactory.Options();
            opts.InSampleSize = 2;
            RelativeLayout linear = this.FindViewById<RelativeLayout>(Resource.Id.linearActivity);
            linear.Visibility = ViewStates.Visible;

            TextView txtTitle = FindViewById<TextView>(Resource.Id.txtread6Title);
            // The read6 title view is hidden in this layout, yet it is still passed to
            // ChangeFontColorTitle.
            txtTitle.Visibility = ViewStates.Gone;
            ChangeFontColorTitle(txtTitle);

            TextView txtContenido = FindViewById<TextView>(Resource.Id.txtread6Content);
            txtContenido.Visibility = ViewStates.Visible;
            // The parsed paragraph is treated as HTML by Html.FromHtml, so its tags become styled
            // spans rather than literal text.
            string par1st6= parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia);
            txtContenido.TextFormatted = Html.FromHtml(par1st6);

            ImageView read2im3 = FindViewById<ImageView>(Resource.Id.read6img1);
           
            string img1st6 =parser.ParseForSearch(lstCurrentPageImages.ElementAt(0).ImgUri,lstCurrentPageSettings.ElementAt(0).Materia);
            try
            {
               
                // DecodeFile returns null for a file it cannot decode, and any exception is caught
                // and mapped to null too. SetImageBitmap then clears the view instead of keeping
                // the bitmap from the previous page. The bmp field is also written by
                // UpdateContenido10Page.
                bmp=Android.Graphics.BitmapFactory.DecodeFile(img1st6);
            }
            catch
            {
                bmp = null;
            }
            read2im3.SetImageBitmap(bmp);
            // The handler below reads img1st6index when tapped, not when it is attached. Setting
            // the field on every call therefore keeps a handler that was added once pointing at
            // the right position.
            img1st6index = 0;
            // Without this flag each call would add another delegate, and one tap would then open
            // the gallery once per earlier visit.
            if (UC22a == false)
            {
                UC22a = true;
                read2im3.Click += delegate { openGallery(img1st6index); };
            }
            
            ImageView read2im4 = FindViewById<ImageView>(Resource.Id.read6img2);
          
            string img2st6 = parser.ParseForSearch(lstCurrentPageImages.ElementAt(1).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia);
            try
            {
                bmp2=Android.Graphics.BitmapFactory.DecodeFile(img2st6);
            }
            catch
            {
                bmp2 = null;
            }
            read2im4.SetImageBitmap(bmp2);
            // The index equals the list position that this view's image was taken from, here
            // ElementAt(1).
            img2st6index = 1;
            if (UC22b == false)
            {
                UC22b = true;
                read2im4.Click += delegate { openGallery(img2st6index); };
            }
            
            ImageView img5 = FindViewById<ImageView>(Resource.Id.read6img3);
            // Set visible explicitly because UpdateContenido10Page hides this same view.
            img5.Visibility = ViewStates.Visible;
           
            string img3st6 = parser.ParseForSearch(lstCurrentPageImages.ElementAt(2).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia);
            try
            {
               
                bmp3=Android.Graphics.BitmapFactory.DecodeFile(img3st6);
            }
            catch
            {
                bmp3 =null;
            }
            img5.SetImageBitmap(bmp3);
            img3st6index = 2;
            if (UC22c == false)
            {
                UC22c = true;
                img5.Click += delegate { openGallery(img3st6index); };
            }
            
            ImageView img6 = FindViewById<ImageView>(Resource.Id.read6img4);
           
            string img4st6 = parser.ParseForSearch(lstCurrentPageImages.ElementAt(3).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia);
            try
            {
                bmp4=Android.Graphics.BitmapFactory.DecodeFile(img4st6);
            }
            catch
            {
                bmp4 = null;
            }
            img6.SetImageBitmap(bmp4);
            // This stores 3, while UpdateContenido10Page stores 2 for the same read6img4 view,
            // because it puts its third image there. The single handler opens whichever value the
            // last rendered page left.
            img4st6index = 3;
            if (UC22d == false)
            {
                UC22d = true;
                img6.Click += delegate { openGallery(img4st6index); };
            }
           
            // These two views are shown only after their bitmaps and handlers are in place. The
            // visibility of read6img2 is not set here.
            read2im3.Visibility = ViewStates.Visible; ;
            img6.Visibility = ViewStates.Visible;

        }

        /// <summary>
        /// Uses the same read6 layout with three images. The third view is hidden, and the third
        /// image goes into the fourth view. Of the page methods here, only this one also binds the
        /// accordion. As in UpdateContenido22Page, the ElementAt calls for the image paths sit
        /// outside the try blocks, so at least three images are required.
        /// </summary>
        private void UpdateContenido10Page()
        {
            BitmapFactory.Options opts = new BitmapFactory.Options();
            opts.InSampleSize = 2;
            RelativeLayout linear = this.FindViewById<RelativeLayout>(Resource.Id.linearActivity);
            linear.Visibility = ViewStates.Visible;
            TextView txtTitle = FindViewById<TextView>(Resource.Id.txtread6Title);
            txtTitle.Visibility = ViewStates.Gone;
            ChangeFontColorTitle(txtTitle);

            TextView txtContenido = FindViewById<TextView>(Resource.Id.txtread6Content);
            txtContenido.Visibility = ViewStates.Visible;
            string par = parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia);
            txtContenido.TextFormatted = Html.FromHtml(par);
            
            ImageView im1 = FindViewById<ImageView>(Resource.Id.read6img1);
            string img1 = parser.ParseForSearch(lstCurrentPageImages.ElementAt(0).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia);
            try
            {

                bmp=Android.Graphics.BitmapFactory.DecodeFile(img1);
            }
            catch
            {
                bmp = null;
            }
            im1.SetImageBitmap(bmp);
            // This layout shares the read6 views and the img*st6index fields with
            // UpdateContenido22Page, so the handlers are guarded by the same UC22 flags and each
            // view carries only one handler.
            img1st6index = 0;
            if (UC22a == false)
            {
                UC22a = true;
                im1.Click += delegate { openGallery(img1st6index); };
            }
            ImageView im2 = FindViewById<ImageView>(Resource.Id.read6img2);
            string img2 = parser.ParseForSearch(lstCurrentPageImages.ElementAt(1).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia);
            try
            {
                bmp2=Android.Graphics.BitmapFactory.DecodeFile(img2);
            }
            catch
            {
                bmp2 = null;
            }
            im2.SetImageBitmap(bmp2);
            img2st6index = 1;
            if (UC22b == false)
            {
                UC22b = true;
                im2.Click += delegate { openGallery(img2st6index); };
            }
            ImageView im3 = FindViewById<ImageView>(Resource.Id.read6img3);
            // Hidden here and made visible again by UpdateContenido22Page, so switching between
            // the two layouts keeps the third slot correct.
            im3.Visibility = ViewStates.Gone;
            ImageView im4 = FindViewById<ImageView>(Resource.Id.read6img4);
            // Position 2 fills read6img4. That is why img4st6index becomes 2 below, where
            // UpdateContenido22Page stores 3.
            string img4 = parser.ParseForSearch(lstCurrentPageImages.ElementAt(2).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia);
            try
            {
               
                bmp4=Android.Graphics.BitmapFactory.DecodeFile(img4);
            }
            catch
            {
                bmp4=null;
            }
            im4.SetImageBitmap(bmp4);
            img4st6index = 2;
            if (UC22d == false)
            {
                UC22d = true;
                im4.Click += delegate { openGallery(img4st6index); };
            }
            // Called after the images are set and before im1 and im4 are made visible.
            BindAccordion();
            im1.Visibility = ViewStates.Visible;
            im4.Visibility = ViewStates.Visible;

        }

        /// <summary>
        /// Fills the read2 layout with a title, a paragraph and one image in read2Imagen1. It hides
        /// the information panel and every other read2 image view. The ElementAt call for the image
        /// path is inside the try, so a missing list entry ends as a cleared view rather than an
        /// exception. The text lookups still need one content text and one setting.
        /// </summary>
        private void UpdateContenido2Page()
        {
            RelativeLayout rlActForm = this.FindViewById<RelativeLayout>(Resource.Id.linear2Activity);
            rlActForm.Visibility = ViewStates.Visible;
            LinearLayout llViewI = this.FindViewById<LinearLayout>(Resource.Id.ViewActivity2Informacion);
            // UpdateContenido19Page and UpdateContenido4Page show this panel in the same
            // container, so each of the three pages sets it explicitly.
            llViewI.Visibility = ViewStates.Gone;

            // Every read2 image view's visibility is set on each call because three pages reuse
            // these views with different image counts.
            ImageView read2im = this.FindViewById<ImageView>(Resource.Id.read2Imagen1);
            read2im.Visibility = ViewStates.Visible;
            ImageView read2imExt = this.FindViewById<ImageView>(Resource.Id.read2Imagen11);
            read2imExt.Visibility = ViewStates.Gone;
            ImageView read2im2 = this.FindViewById<ImageView>(Resource.Id.read2Imagen2);
            read2im2.Visibility = ViewStates.Gone;
            ImageView read2im3 = this.FindViewById<ImageView>(Resource.Id.read2Imagen3);
            read2im3.Visibility = ViewStates.Gone;
            ImageView read2im4 = this.FindViewById<ImageView>(Resource.Id.read2Imagen4);
            read2im4.Visibility = ViewStates.Gone;
            ImageView imgNeuronas = this.FindViewById<ImageView>(Resource.Id.imgNeuronas1);
            imgNeuronas.Visibility = ViewStates.Gone;
            
            try
            {
                string img = parser.ParseForSearch(lstCurrentPageImages.ElementAt(0).ImgUri,lstCurrentPageSettings.ElementAt(0).Materia);
                bmp1=Android.Graphics.BitmapFactory.DecodeFile(img);

            }
            catch
            {
                bmp1 = null;
            }
            read2im.SetImageBitmap(bmp1);
            // img1st2index and UC2a are shared with UpdateContenido19Page. Both pages store 0, so
            // the read2Imagen1 handler opens the same position from either page.
            img1st2index = 0;
            if (UC2a == false)
            {
                UC2a = true;
                read2im.Click += delegate { openGallery(img1st2index); };
            }
        
            TextView txttitle = FindViewById<TextView>(Resource.Id.txtTitle);
            txttitle.Visibility = ViewStates.Visible;
            // The title goes through ParseForSearch and then HTML parsing, just like the
            // paragraph.
            txttitle.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).Title, lstCurrentPageSettings.ElementAt(0).Materia));
            ChangeFontColorTitle(txttitle);
            TextView txtContenido = FindViewById<TextView>(Resource.Id.txtread2Content);
            txtContenido.Visibility = ViewStates.Visible;
            string pa2st2 = parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia);
            txtContenido.TextFormatted = Html.FromHtml(pa2st2);
            
        }

        /// <summary>
        /// Uses the read2 layout like UpdateContenido2Page, but also shows the information panel
        /// and a second image in read2Imagen11. Both image lookups are inside their try blocks, so
        /// a list with one image clears read2Imagen11 instead of throwing.
        /// </summary>
        private void UpdateContenido19Page()
        {
            RelativeLayout rlActForm = this.FindViewById<RelativeLayout>(Resource.Id.linear2Activity);
            rlActForm.Visibility = ViewStates.Visible;
            LinearLayout llViewI = this.FindViewById<LinearLayout>(Resource.Id.ViewActivity2Informacion);
            llViewI.Visibility = ViewStates.Visible;

            ImageView read2im = this.FindViewById<ImageView>(Resource.Id.read2Imagen1);
            read2im.Visibility = ViewStates.Visible;
            ImageView read2imExt = this.FindViewById<ImageView>(Resource.Id.read2Imagen11);
            read2imExt.Visibility = ViewStates.Visible;
            ImageView read2im2 = this.FindViewById<ImageView>(Resource.Id.read2Imagen2);
            read2im2.Visibility = ViewStates.Gone;
            ImageView read2im3 = this.FindViewById<ImageView>(Resource.Id.read2Imagen3);
            read2im3.Visibility = ViewStates.Gone;
            ImageView read2im4 = this.FindViewById<ImageView>(Resource.Id.read2Imagen4);
            read2im4.Visibility = ViewStates.Gone;
            ImageView imgNeuronas = this.FindViewById<ImageView>(Resource.Id.imgNeuronas1);
            imgNeuronas.Visibility = ViewStates.Gone;
           
            try
            {
                string imgst19 =parser.ParseForSearch( lstCurrentPageImages.ElementAt(0).ImgUri,lstCurrentPageSettings.ElementAt(0).Materia);
                bmp1=Android.Graphics.BitmapFactory.DecodeFile(imgst19);
            }
            catch
            {
                bmp1 = null;
            }
            read2im.SetImageBitmap(bmp1);
            try
            {
                string imgst19_1 =parser.ParseForSearch( lstCurrentPageImages.ElementAt(1).ImgUri,"");
                bmp2=Android.Graphics.BitmapFactory.DecodeFile(imgst19_1);
            }
            catch
            {
                bmp2 = null;
            }
            // bmp2 holds the extra image. This same field is also written by the read6, linear3
            // and read7 pages.
            read2imExt.SetImageBitmap(bmp2);
            img1st2index = 0;
            if (UC2a == false)
            {
                UC2a = true;
                read2im.Click += delegate { openGallery(img1st2index); };
            }
              // UpdateContenido4Page also writes img2st2index, storing 0 for this same
              // read2Imagen11 view. Because UC19b allows only one handler, a tap opens position 1
              // after this page renders and position 0 after that one.
              img2st2index = 1;
            if (UC19b == false)
            {
                UC19b = true;
                read2imExt.Click += delegate { openGallery(img2st2index); };
            }
            
            
            
            TextView txttitle = FindViewById<TextView>(Resource.Id.txtTitle);
            txttitle.Visibility = ViewStates.Visible;
            txttitle.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).Title, lstCurrentPageSettings.ElementAt(0).Materia));
            ChangeFontColorTitle(txttitle);
            TextView txtContenido = FindViewById<TextView>(Resource.Id.txtread2Content);
            txtContenido.Visibility = ViewStates.Visible;
            string pa2st19 = parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia);
            txtContenido.TextFormatted = Html.FromHtml(pa2st19);
           
        }

        /// <summary>
        /// Fills the linear3 layout with two category images and a paragraph, with no title. Both
        /// image lookups are inside try blocks, so missing entries clear the views. The paragraph
        /// still needs one content text and one setting.
        /// </summary>
        private void UpdateContenido8Page()
        {
            RelativeLayout rlActForm = this.FindViewById<RelativeLayout>(Resource.Id.linear3Activity);
            rlActForm.Visibility = ViewStates.Visible;
            ImageView ReadImgForm = this.FindViewById<ImageView>(Resource.Id.readImgCategory1);
            ImageView ReadImgForm2 = this.FindViewById<ImageView>(Resource.Id.readImgCategory2);
            ReadImgForm.Visibility = ViewStates.Visible;
            ReadImgForm2.Visibility = ViewStates.Visible;
            
            try
            {
                string imgst5 = parser.ParseForSearch(lstCurrentPageImages.ElementAt(0).ImgUri,lstCurrentPageSettings.ElementAt(0).Materia);
                bmp1=Android.Graphics.BitmapFactory.DecodeFile(imgst5);
            }
            catch
            {
                bmp1 = null;
            }
            ReadImgForm.SetImageBitmap(bmp1);
            try
            {
                string imgst5_1 =parser.ParseForSearch( lstCurrentPageImages.ElementAt(1).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia);
                bmp2=Android.Graphics.BitmapFactory.DecodeFile(imgst5_1);
            }
            catch
            {
                bmp2 = null;
            }
            ReadImgForm2.SetImageBitmap(bmp2);
            img1st5index = 0;
            img2st5index = 1;
            // One flag guards both subscriptions because this method always fills and shows the
            // two views together.
            if (UC8 == false)
            {
                UC8 = true;
                ReadImgForm.Click += delegate { openGallery(img1st5index); };
                ReadImgForm2.Click += delegate { openGallery(img2st5index); };
            }
           
            TextView txtContenido = FindViewById<TextView>(Resource.Id.readContent);
            txtContenido.Visibility = ViewStates.Visible;
            string pa1st5=parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText,lstCurrentPageSettings.ElementAt(0).Materia);
            txtContenido.TextFormatted = Html.FromHtml(pa1st5);
        }

        /// <summary>
        /// Uses the nine-view read7 grid but shows only views 3, 4 and 7. Image 0 goes to
        /// read7img3, image 1 to read7img4 and image 2 to read7img7. Views 1, 2, 5, 6, 8 and 9 are
        /// hidden on every call.
        /// </summary>
        private void UpdateContenido14Page()
        {
            RelativeLayout rlActForm = this.FindViewById<RelativeLayout>(Resource.Id.read7ActivityC);
            rlActForm.Visibility = ViewStates.Visible;
            ImageView read7im1 = this.FindViewById<ImageView>(Resource.Id.read7img1);
            ImageView read7im2 = this.FindViewById<ImageView>(Resource.Id.read7img2);
            ImageView read7im3 = this.FindViewById<ImageView>(Resource.Id.read7img3);
            ImageView read7im4 = this.FindViewById<ImageView>(Resource.Id.read7img4);
            ImageView read7im5 = this.FindViewById<ImageView>(Resource.Id.read7img5);
            ImageView read7im6 = this.FindViewById<ImageView>(Resource.Id.read7img6);
            ImageView read7im7 = this.FindViewById<ImageView>(Resource.Id.read7img7);
            ImageView read7im8 = this.FindViewById<ImageView>(Resource.Id.read7img8);
            ImageView read7im9 = this.FindViewById<ImageView>(Resource.Id.read7img9);

            read7im1.Visibility = ViewStates.Gone;
            read7im2.Visibility = ViewStates.Gone;
            read7im3.Visibility = ViewStates.Visible;
            read7im4.Visibility = ViewStates.Visible;
            read7im5.Visibility = ViewStates.Gone;
            read7im6.Visibility = ViewStates.Gone;
            read7im7.Visibility = ViewStates.Visible;
            read7im8.Visibility = ViewStates.Gone;
            read7im9.Visibility = ViewStates.Gone;
           

            // This is the same txtTitle view that the read2 pages fill, so its text is replaced on
            // each render.
            TextView txttitle = FindViewById<TextView>(Resource.Id.txtTitle);
            txttitle.Visibility = ViewStates.Visible;
            txttitle.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).Title, lstCurrentPageSettings.ElementAt(0).Materia));
            ChangeFontColorTitle(txttitle);
            // The paragraph goes to read7Tv1, not to the read2 or read6 content views.
            TextView txtContenido = FindViewById<TextView>(Resource.Id.read7Tv1);
            txtContenido.Visibility = ViewStates.Visible;
            string pa3st7=parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText,lstCurrentPageSettings.ElementAt(0).Materia);
            txtContenido.TextFormatted = Html.FromHtml(pa3st7);
            
           

            try
            {
                string img1st7 = parser.ParseForSearch(lstCurrentPageImages.ElementAt(0).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia);
                bmp1=Android.Graphics.BitmapFactory.DecodeFile(img1st7);
            }
            catch
            {
                bmp1 = null;
            }
            read7im3.SetImageBitmap(bmp1);
            try
            {
                string img2st7 = parser.ParseForSearch(lstCurrentPageImages.ElementAt(1).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia);
                bmp2=Android.Graphics.BitmapFactory.DecodeFile(img2st7);
            }
            catch
            {
                bmp2 = null;
            }
            read7im4.SetImageBitmap(bmp2);
            try
            {
                string img3st7 = parser.ParseForSearch(lstCurrentPageImages.ElementAt(2).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia);
                bmp3=Android.Graphics.BitmapFactory.DecodeFile(img3st7);
            }
            catch
            {
                bmp3 = null;
            }
            read7im7.SetImageBitmap(bmp3);
            // The indices follow list position, not the view number. For example, read7img7 opens
            // position 2 because it shows the third image.
            img3st7index = 0;
            img4st7index = 1;
            img7st7index = 2;

            // One flag covers all three handlers, and each handler reads its index field when
            // tapped.
            if (UC14 == false)
            {
                UC14 = true;
                read7im3.Click += delegate { openGallery(img3st7index); };
                read7im4.Click += delegate { openGallery(img4st7index); };
                read7im7.Click += delegate { openGallery(img7st7index); };
            }
        }

        /// <summary>
        /// Uses the read2 layout with the information panel and a single image. The image is placed
        /// in read2Imagen11 while read2Imagen1 is hidden, so only the view shared with
        /// UpdateContenido19Page is filled.
        /// </summary>
        private void UpdateContenido4Page()
        {

            RelativeLayout rlActForm = this.FindViewById<RelativeLayout>(Resource.Id.linear2Activity);
            rlActForm.Visibility = ViewStates.Visible;
            LinearLayout llViewI = this.FindViewById<LinearLayout>(Resource.Id.ViewActivity2Informacion);
            llViewI.Visibility = ViewStates.Visible;

            ImageView read2im = this.FindViewById<ImageView>(Resource.Id.read2Imagen1);
            read2im.Visibility = ViewStates.Gone;
            ImageView read2imExt = this.FindViewById<ImageView>(Resource.Id.read2Imagen11);
            read2imExt.Visibility = ViewStates.Visible;
            ImageView read2im2 = this.FindViewById<ImageView>(Resource.Id.read2Imagen2);
            read2im2.Visibility = ViewStates.Gone;
            ImageView read2im3 = this.FindViewById<ImageView>(Resource.Id.read2Imagen3);
            read2im3.Visibility = ViewStates.Gone;
            ImageView read2im4 = this.FindViewById<ImageView>(Resource.Id.read2Imagen4);
            read2im4.Visibility = ViewStates.Gone;
            ImageView imgNeuronas1 = this.FindViewById<ImageView>(Resource.Id.imgNeuronas1);
            imgNeuronas1.Visibility = ViewStates.Gone;
           
            try
            {
                string im4st2a = parser.ParseForSearch(lstCurrentPageImages.ElementAt(0).ImgUri,lstCurrentPageSettings.ElementAt(0).Materia);
                bmp1=Android.Graphics.BitmapFactory.DecodeFile(im4st2a);
            }
            catch
            {
                bmp1 = null;
            }
            read2imExt.SetImageBitmap(bmp1);
            // Stores 0 because this page's only image is at position 0. The read2Imagen11 handler,
            // attached once under UC19b, reads this value when tapped.
            img2st2index = 0;
            if (UC19b == false)
            {
                UC19b = true;
                read2imExt.Click += delegate { openGallery(img2st2index); };
            }
            
            // The title and paragraph are filled exactly as in the other read2 pages, using the
            // first content text entry.
            TextView txttitle = FindViewById<TextView>(Resource.Id.txtTitle);
            txttitle.Visibility = ViewStates.Visible;
            txttitle.TextFormatted =Html.FromHtml( parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).Title, lstCurrentPageSettings.ElementAt(0).Materia));
            ChangeFontColorTitle(txttitle);
            TextView txtContenido = FindViewById<TextView>(Resource.Id.txtread2Content);
            txtContenido.Visibility = ViewStates.Visible;
            string pa4st5 = parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia);
            txtContenido.TextFormatted =Html.FromHtml( pa4st5);

        }

        #region Accordion

        #region Spezial-Vocabeln


        /// <summary>
        /// Sets only the two accordion header labels: Spanish text when isSpanish is true, English
        /// otherwise. The accordion contents are left unchanged.
        /// </summary>
        private void LoadAccordionByLanguage(bool isSpanish)
        {
            TextView acordionTitle = this.FindViewById<TextView>(Resource.Id.acordion_title);
            TextView acordionTitle2 = this.FindViewById<TextView>(Resource.Id.acordion2_title);
            acordionTitle.Text = isSpanish ? "Vocabulario" : "Vocabulary";
            acordionTitle2.Text = isSpanish ? "Imágenes" : "Images";
        }
        /// <summary>
        /// Labels the second accordion button and sets its icon from the first special section of
        /// the current page. With no special sections it changes nothing. The early return is what
        /// keeps ElementAt(0) below from throwing.
        /// </summary>
        private void ChangeAccordionButtonStyle()
        {
            if (currentPageActivities.lstCurrentPageSpecialSections.Count == 0)
            { 
                return;         
            }
                ImageView accBtnImg = this.FindViewById<ImageView>(Resource.Id.imgBtnAccordion2);
                string txtBtnTitle2 = currentPageActivities.lstCurrentPageSpecialSections.ElementAt(0).Title;
                TextView acordioBtnTitle = this.FindViewById<TextView>(Resource.Id.txtAccordion2Title);
                acordioBtnTitle.Text = txtBtnTitle2;
                // Builds the icon path by swapping /XML/ in BookLocation for /Assets/ and
                // appending 1/Icons/ plus iconUri, converted to a 16-bit integer and raised by
                // one. For example, a BookLocation of /books/b1/XML/ with iconUri 4 gives
                // /books/b1/Assets/1/Icons/5.png. Convert.ToInt16 throws when the value cannot be
                // converted or exceeds the 16-bit range, and nothing here catches it.
                string uriImgPortada2 = MyBookMetadata.BookLocation.Replace("/XML/","/Assets/") + "1/Icons/" +(Convert.ToInt16(currentPageActivities.lstCurrentPageSpecialSections.ElementAt(0).iconUri) + 1).ToString() + ".png";
                // This decode writes to a local bmp3 with no try block, so the bmp3 field used by
                // the read6 layouts is untouched. A file that cannot be decoded gives null and
                // clears the button image.
                Bitmap bmp3 = Android.Graphics.BitmapFactory.DecodeFile(parser.ParseForSearch(uriImgPortada2,lstCurrentPageSettings.ElementAt(0).Materia));
                accBtnImg.SetImageBitmap(bmp3);

           
            
        }
        #endregion
        #endregion



    }
}
