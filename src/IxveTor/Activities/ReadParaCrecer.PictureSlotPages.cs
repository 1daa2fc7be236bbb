/*
 * Fills the reader activity's picture-and-text page layouts from the current page's data. Each
 * UpdateContenidoNPage routine shows one RelativeLayout and sets which ImageView slots are
 * visible. It decodes up to four entries of lstCurrentPageImages into the shared bmp1–bmp4 fields
 * and writes the title and paragraph. Several routines reuse the same layout ids (contenido15,
 * contenido12, contenido24) with different slot arrangements. Image references and text pass
 * through parser.ParseForSearch with the first settings entry's Materia. Tapping a slot calls
 * openGallery with an index field that is rewritten on every call, while handlers are attached
 * once per flag, so a shared slot opens whichever index the latest routine wrote.
 */
using System;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Net.NetworkInformation;

using Android.App;
using Android.App.Backup;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Preferences;
using Android.Provider;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Android.Webkit;
using Android.Media;


using LorraRio.Books.BookModels;
using LorraRio.Books;


using IxveTor.Classes;

namespace IxveTor.Activities
{
    public partial class ReadParaCrecer : Activity, Android.Text.Html.IImageGetter
    {
        /// <summary>
        /// Shows the contenido15 layout with slots 3 to 6 and puts the page's first four images in
        /// them in order, so slot n+3 holds image n. UpdateContenido6Page and UpdateContenido11Page
        /// show other slots of this same layout, so all of its views are shared state between the
        /// three routines.
        /// </summary>
        private void UpdateContenido15Page()
        {
           RelativeLayout contenido15Rela = FindViewById<RelativeLayout>(Resource.Id.contenido15);
                        
            contenido15Rela.Visibility = ViewStates.Visible;

                        ImageView image1_contenido15 = FindViewById<ImageView>(Resource.Id.image1_contenido15);
                        ImageView image2_contenido15 = FindViewById<ImageView>(Resource.Id.image2_contenido15);
                        ImageView image3_contenido15 = FindViewById<ImageView>(Resource.Id.image3_contenido15);
                        ImageView image4_contenido15 = FindViewById<ImageView>(Resource.Id.image4_contenido15);
                        ImageView image5_contenido15 = FindViewById<ImageView>(Resource.Id.image5_contenido15);
                        ImageView image6_contenido15 = FindViewById<ImageView>(Resource.Id.image6_contenido15);
                        ImageView image7_contenido15 = FindViewById<ImageView>(Resource.Id.image7_contenido15);
                        ImageView image8_contenido15 = FindViewById<ImageView>(Resource.Id.image8_contenido15);
                        ImageView image9_contenido15 = FindViewById<ImageView>(Resource.Id.image9_contenido15);

                        // All nine slot visibilities are set on every call, not just the four used
                        // here, because a slot left visible by another routine on this layout
                        // would otherwise keep showing its picture.
                        image1_contenido15.Visibility = ViewStates.Gone;
                        image2_contenido15.Visibility = ViewStates.Gone;
                        image3_contenido15.Visibility = ViewStates.Visible;
                        image4_contenido15.Visibility = ViewStates.Visible;
                        image5_contenido15.Visibility = ViewStates.Visible;
                        image6_contenido15.Visibility = ViewStates.Visible;
                        image7_contenido15.Visibility = ViewStates.Gone;
                        image8_contenido15.Visibility = ViewStates.Gone;
                        image9_contenido15.Visibility = ViewStates.Gone;

                        // The bitmap fields are cleared first because the catch blocks for bmp2 to
                        // bmp4 are empty: when one of those decodes throws, the slot then receives
                        // null instead of the bitmap decoded for the page shown before.
                        bmp1 = null;
                        bmp2 = null;
                        bmp3 = null;
                        bmp4 = null;
                        var options = new BitmapFactory.Options();
                        options.InSampleSize = 2;
                        
                        try
                        {
                            // ElementAt throws when the page has fewer images than this position;
                            // for a page with two images, the third and fourth calls throw and
                            // those bitmaps stay null. The image reference is passed through
                            // ParseForSearch with the first settings entry's Materia, and the
                            // result is given to DecodeFile as the file path.
                            bmp1 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(0).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia));
                        }
                        catch(Exception e)
                        {
                            bmp1 = null;
                        }

                        try
                        {
                            bmp2 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(1).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia));
                        }
                        catch
                        {
                        }

                        try
                        {
                            bmp3 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(2).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia));
                        }
                        catch
                        {
                        }
                            
                        try
                        {
                            bmp4 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(3).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia));
                        }
                        catch
                        {
                        }

                        

                        // Mapping is bmp1 to slot 3, bmp2 to slot 4, bmp3 to slot 5 and bmp4 to
                        // slot 6; a bitmap left null is passed to the slot as is.
                        image3_contenido15.SetImageBitmap(bmp1);
                        image4_contenido15.SetImageBitmap(bmp2);
                        image5_contenido15.SetImageBitmap(bmp3);
                        image6_contenido15.SetImageBitmap(bmp4);

                        // Each index is the position in lstCurrentPageImages of the bitmap just
                        // placed in that slot, so a tap on slot 3 opens image 0. The fields are
                        // written on every call because the handlers read them at tap time:
                        // UpdateContenido6Page and UpdateContenido11Page write img3st7index as 1,
                        // so after either runs, a tap on slot 3 opens image 1, which is the
                        // picture those routines put there.
                        img3st7index = 0;
                        img4st7index = 1;
                        img5st7index = 2;
                        img6st7index = 3;


                        // UC15 lets this block run once while the flag stays set, so repeated
                        // visits to such a page do not stack handlers. Slots 3 and 4 are also
                        // wired by the other contenido15 routines and get a handler only when
                        // galleryViews.Add returns true for them; the if has no braces and guards
                        // just the attachment that follows. Slots 5 and 6 are wired by no other
                        // routine here and are attached without that check.
                        if (!UC15)
                        {
                            UC15 = true;                            
                            if (galleryViews.Add(image3_contenido15))
                            image3_contenido15.Click += delegate
                            {
                                openGallery(img3st7index);
                            };
                            if (galleryViews.Add(image4_contenido15))
                            image4_contenido15.Click += delegate
                            {
                                openGallery(img4st7index);
                            };
                            image5_contenido15.Click += delegate
                            {
                                openGallery(img5st7index);
                            };
                            image6_contenido15.Click += delegate
                            {
                                openGallery(img6st7index);
                            };
                        }
                        
                        // The text lookups sit outside any try, so a page with no content text
                        // entry or no settings entry makes ElementAt throw out of this method
                        // after the images are already set.
                        TextView texto_contenido15 = FindViewById<TextView>(Resource.Id.texto_contenido15);

                        // The paragraph goes through ParseForSearch and then Html.FromHtml, and
                        // the resulting spanned text is assigned through TextFormatted so its
                        // markup is rendered.
                        string currString = parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia);
                        texto_contenido15.TextFormatted = Html.FromHtml(currString);
        }

        /// <summary>
        /// Uses the contenido15 layout and view ids instead of a layout of its own, showing only
        /// slots 1 and 3 with the page's first two images. Since these are the same views
        /// UpdateContenido15Page and UpdateContenido11Page fill, it sets all nine visibilities and
        /// rewrites the st7 index fields that those routines' handlers read.
        /// </summary>
        private void UpdateContenido6Page()
        {
           RelativeLayout contenido6Rela = FindViewById<RelativeLayout>(Resource.Id.contenido15);
                        
                       contenido6Rela.Visibility = ViewStates.Visible;

                        ImageView image1_contenido6 = FindViewById<ImageView>(Resource.Id.image1_contenido15);
                        ImageView image2_contenido6 = FindViewById<ImageView>(Resource.Id.image2_contenido15);
                        ImageView image3_contenido6 = FindViewById<ImageView>(Resource.Id.image3_contenido15);
                        ImageView image4_contenido6 = FindViewById<ImageView>(Resource.Id.image4_contenido15);
                        ImageView image5_contenido6 = FindViewById<ImageView>(Resource.Id.image5_contenido15);
                        ImageView image6_contenido6 = FindViewById<ImageView>(Resource.Id.image6_contenido15);
                        ImageView image7_contenido6 = FindViewById<ImageView>(Resource.Id.image7_contenido15);
                        ImageView image8_contenido6 = FindViewById<ImageView>(Resource.Id.image8_contenido15);
                        ImageView image9_contenido6 = FindViewById<ImageView>(Resource.Id.image9_contenido15);

                        image1_contenido6.Visibility = ViewStates.Visible;
                        image2_contenido6.Visibility = ViewStates.Gone;
                        image3_contenido6.Visibility = ViewStates.Visible;
                        image4_contenido6.Visibility = ViewStates.Gone;
                        image5_contenido6.Visibility = ViewStates.Gone;
                        image6_contenido6.Visibility = ViewStates.Gone;
                        image7_contenido6.Visibility = ViewStates.Gone;
                        image8_contenido6.Visibility = ViewStates.Gone;
                        image9_contenido6.Visibility = ViewStates.Gone;

                        // Only bmp1 and bmp2 are cleared, the two fields this routine decodes
                        // into; with bmp2's empty catch, a failed second decode leaves null rather
                        // than an older bitmap.
                        bmp1 = null;
                        bmp2 = null;

                        var options = new BitmapFactory.Options();
                        options.InSampleSize = 2;


                        try
                        {
                            bmp1 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(0).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia));
                        }
                        catch (Exception e)
                        {
                            bmp1 = null;
                        }

                        try
                        {
                            bmp2 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(1).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia));
                        }
                        catch
                        {                            
                        }

                        
                        // Slot 1 gets image 0 and slot 3 gets image 1. On the same slot
                        // UpdateContenido15Page places image 0, so img3st7index is rewritten below
                        // to keep a tap on slot 3 matched to what it now shows.
                        image1_contenido6.SetImageBitmap(bmp1);
                        image3_contenido6.SetImageBitmap(bmp2);

                        // img1st7index is also written by UpdateContenido24Page and
                        // UpdateContenido11Page, and each of them writes 0, so handlers reading it
                        // get the same value whichever routine ran last.
                        img1st7index = 0;
                        img3st7index = 1;
                       

                        // UC6 has its own guard even though this routine uses the same contenido15
                        // views as UpdateContenido15Page. Slots 1 and 3 get a handler here only if
                        // no other routine gave them one; every such handler reads the same
                        // img1st7index or img3st7index field, so one tap opens the gallery once.
                        if (!UC6)
                        {
                            UC6 = true;
                            
                            if (galleryViews.Add(image1_contenido6))
                            image1_contenido6.Click += delegate
                            {
                                openGallery(img1st7index);
                            };
                            if (galleryViews.Add(image3_contenido6))
                            image3_contenido6.Click += delegate
                            {
                                openGallery(img3st7index);
                            }; 

                        }

                       
                        // The paragraph goes to texto_contenido15, the same text view the other
                        // contenido15 routines fill, so each call replaces whatever text a
                        // previous page left there.
                        TextView texto_contenido6 = FindViewById<TextView>(Resource.Id.texto_contenido15);

                        string currString = parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia);
                        texto_contenido6.TextFormatted = Html.FromHtml(currString);

        }

        /// <summary>
        /// Shows the contenido24 layout with slots 1, 2, 5 and 6 holding the page's first four
        /// images in that order, and hides slots 3 and 4. UpdateContenido1Page shows only slot 1 of
        /// this layout, so this routine sets the visibility of all six slots it looks up.
        /// </summary>
        private void UpdateContenido24Page()
        {
                        RelativeLayout contenido24Rela = FindViewById<RelativeLayout>(Resource.Id.contenido24);
                        contenido24Rela.Visibility = ViewStates.Visible;

                        ImageView image1_contenido24 = FindViewById<ImageView>(Resource.Id.image1_contenido24);

                        image1_contenido24.Visibility = ViewStates.Visible;

                        // The bitmap fields are not cleared beforehand here; instead each catch
                        // assigns null itself, which still keeps a failed decode from leaving an
                        // older bitmap in the field.
                        try
                        {
                            bmp1 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(0).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia));
                        }
                        catch (Exception e)
                        {
                            bmp1 = null;
                        }

                        
                        image1_contenido24.SetImageBitmap(bmp1);

                        ImageView image2_contenido24 = FindViewById<ImageView>(Resource.Id.image2_contenido24);
                        image2_contenido24.Visibility = ViewStates.Visible;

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
                    

                        
                        image2_contenido24.SetImageBitmap(bmp2);

                        ImageView image3_contenido24 = FindViewById<ImageView>(Resource.Id.image3_contenido24);
                        image3_contenido24.Visibility = ViewStates.Gone;

                        ImageView image4_contenido24 = FindViewById<ImageView>(Resource.Id.image4_contenido24);
                        image4_contenido24.Visibility = ViewStates.Gone;

                        ImageView image5_contenido24 = FindViewById<ImageView>(Resource.Id.image5_contenido24);
                        image5_contenido24.Visibility = ViewStates.Visible;

                        ImageView image6_contenido24 = FindViewById<ImageView>(Resource.Id.image6_contenido24);
                        image6_contenido24.Visibility = ViewStates.Visible;

                        // Image 2 goes to slot 5 and image 3 to slot 6 while slots 3 and 4 stay
                        // hidden, so the indices below skip those slots: slot 5 maps to 2 and slot
                        // 6 to 3.
                        image5_contenido24.SetImageBitmap(bmp3);
                        image6_contenido24.SetImageBitmap(bmp4);

                        // These reuse the st7 index fields of the contenido15 routines even though
                        // the views differ; img5st7index and img6st7index get the same 2 and 3 as
                        // in UpdateContenido15Page, and img1st7index gets 0 as in every routine
                        // that writes it.
                        img1st7index = 0;
                        img2st7index = 1;
                        img5st7index = 2;
                        img6st7index = 3;
                        

                        // Slot 1 is checked with galleryViews.Add because UpdateContenido1Page
                        // registers the same image1_contenido24 view the same way, so whichever
                        // routine runs first supplies its handler. Slots 2, 5 and 6 are wired only
                        // under UC24 and need no such check.
                        if (!UC24)
                        {
                            UC24 = true;
                            
                            if (galleryViews.Add(image1_contenido24))
                            image1_contenido24.Click += delegate
                            {
                                openGallery(img1st7index);
                            };
                            image2_contenido24.Click += delegate
                            {
                                openGallery(img2st7index);
                            };
                            image5_contenido24.Click += delegate
                            {
                                openGallery(img5st7index);
                            };
                            image6_contenido24.Click += delegate
                            {
                                openGallery(img6st7index);
                            };
                        }
                        


                        // Unlike the contenido12 routines, the title here goes through
                        // ParseForSearch and Html.FromHtml; ChangeFontColorTitle is then called
                        // with the view after its text is set.
                        TextView titulo_contenido24 = FindViewById<TextView>(Resource.Id.titulo_contenido24);
                        titulo_contenido24.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).Title, lstCurrentPageSettings.ElementAt(0).Materia));
                        ChangeFontColorTitle(titulo_contenido24);

                        TextView texto_contenido24 = FindViewById<TextView>(Resource.Id.texto_contenido24);

                        string currString = parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia);
                        texto_contenido24.TextFormatted = Html.FromHtml(currString);


    }
        /// <summary>
        /// Shows the contenido15 layout with slots 1, 3 and 4 holding the page's first three
        /// images. Each of these slots is also used by UpdateContenido15Page or
        /// UpdateContenido6Page, so every attachment below is checked with galleryViews.Add, and
        /// the index fields are rewritten on each call.
        /// </summary>
        private void UpdateContenido11Page()
        {
            RelativeLayout contenido11Rela = FindViewById<RelativeLayout>(Resource.Id.contenido15);
            contenido11Rela.Visibility = ViewStates.Visible;

                        ImageView image1_contenido11 = FindViewById<ImageView>(Resource.Id.image1_contenido15);
                        ImageView image2_contenido11 = FindViewById<ImageView>(Resource.Id.image2_contenido15);
                        ImageView image3_contenido11 = FindViewById<ImageView>(Resource.Id.image3_contenido15);
                        ImageView image4_contenido11 = FindViewById<ImageView>(Resource.Id.image4_contenido15);
                        ImageView image5_contenido11 = FindViewById<ImageView>(Resource.Id.image5_contenido15);
                        ImageView image6_contenido11 = FindViewById<ImageView>(Resource.Id.image6_contenido15);
                        ImageView image7_contenido11 = FindViewById<ImageView>(Resource.Id.image7_contenido15);
                        ImageView image8_contenido11 = FindViewById<ImageView>(Resource.Id.image8_contenido15);
                        ImageView image9_contenido11 = FindViewById<ImageView>(Resource.Id.image9_contenido15);

                        image1_contenido11.Visibility = ViewStates.Visible;
                        image2_contenido11.Visibility = ViewStates.Gone;
                        image3_contenido11.Visibility = ViewStates.Visible;
                        image4_contenido11.Visibility = ViewStates.Visible;
                        image5_contenido11.Visibility = ViewStates.Gone;
                        image6_contenido11.Visibility = ViewStates.Gone;
                        image7_contenido11.Visibility = ViewStates.Gone;
                        image8_contenido11.Visibility = ViewStates.Gone;
                        image9_contenido11.Visibility = ViewStates.Gone;


                        // bmp4 is not reset because no slot in this arrangement shows it.
                        bmp1 = null;
                        bmp2 = null;
                        bmp3 = null;

                        var options = new BitmapFactory.Options();
                        options.InSampleSize = 2;


                        try
                        {
                            bmp1 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(0).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia));
                        }
                        catch (Exception e)
                        {
                            bmp1 = null;
                        }

                        try
                        {
                            bmp2 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(1).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia));
                        }
                        catch
                        {                            
                        }

                        try
                        {
                            bmp3 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(2).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia));
                        }
                        catch
                        {                            
                        }


                        
                        // Slot 1 gets image 0, slot 3 image 1 and slot 4 image 2. Trace: after
                        // UpdateContenido15Page and then this routine, a tap on slot 4 runs the
                        // handler UpdateContenido15Page attached, which reads img4st7index; that
                        // field is now 2, so the gallery opens at bmp3's image, the one slot 4
                        // shows.
                        image1_contenido11.SetImageBitmap(bmp1);
                        image3_contenido11.SetImageBitmap(bmp2);
                        image4_contenido11.SetImageBitmap(bmp3);

                        img1st7index = 0;
                        img3st7index = 1;
                        img4st7index = 2;
                       

                        // UC11 is a separate flag from UC15 and UC6, so this block still runs once
                        // when those routines have already wired the shared slots; the
                        // galleryViews.Add checks then keep an already registered slot from
                        // gaining a second handler.
                        if (!UC11)
                        {
                            UC11 = true;
                            
                            if (galleryViews.Add(image1_contenido11))
                            image1_contenido11.Click += delegate
                            {
                                openGallery(img1st7index);
                            };
                            if (galleryViews.Add(image3_contenido11))
                            image3_contenido11.Click += delegate
                            {
                                openGallery(img3st7index);
                            };
                            if (galleryViews.Add(image4_contenido11))
                            image4_contenido11.Click += delegate
                            {
                                openGallery(img4st7index);
                            };
                        }

                        
                        TextView texto_contenido11 = FindViewById<TextView>(Resource.Id.texto_contenido15);

                        string currString = parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia);
                        texto_contenido11.TextFormatted = Html.FromHtml(currString);


        }

        /// <summary>
        /// Shows the contenido12 layout with slots 1, 2 and 4 holding the page's first three images
        /// and slot 3 hidden. The steps are interleaved: image 0 is placed, then the title and
        /// paragraph are written, then images 1 and 2 are placed, and the slot visibilities come
        /// last.
        /// </summary>
        private void UpdateContenido12Page()
        {
            RelativeLayout contenido12Rela = FindViewById<RelativeLayout>(Resource.Id.contenido12);
            contenido12Rela.Visibility = ViewStates.Visible;

                        ImageView image1_contenido12 = FindViewById<ImageView>(Resource.Id.image1_contenido12);
                        ImageView image2_contenido12 = FindViewById<ImageView>(Resource.Id.image2_contenido12);
                        ImageView image3_contenido12 = FindViewById<ImageView>(Resource.Id.image3_contenido12);
                        ImageView image4_contenido12 = FindViewById<ImageView>(Resource.Id.image4_contenido12);


                        try
                        {
                            bmp1 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(0).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia));
                        }
                        catch (Exception e)
                        {
                            bmp1 = null;
                        }


                        
                        image1_contenido12.SetImageBitmap(bmp1);

                        TextView titulo_contenido12 = FindViewById<TextView>(Resource.Id.titulo_contenido12);
                        // The title is assigned as plain Text, with neither ParseForSearch nor
                        // Html.FromHtml, while the paragraph below goes through both.
                        titulo_contenido12.Text = lstCurrentPageContentText.ElementAt(0).Title;
                        ChangeFontColorTitle(titulo_contenido12);

                        TextView texto_contenido12 = FindViewById<TextView>(Resource.Id.texto_contenido12);
                        // This paragraph write is outside any try, so an empty content text or
                        // settings list throws here, after slot 1 has already been given its
                        // bitmap but before the remaining images are decoded.
                        texto_contenido12.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia));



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

                        
                        // Image 1 goes to slot 2 and image 2 to slot 4, skipping the hidden slot
                        // 3; the st6 indices below follow the same order.
                        image2_contenido12.SetImageBitmap(bmp2);
                        image4_contenido12.SetImageBitmap(bmp3);

                        // Slot 1 maps to 0, slot 2 to 1 and slot 4 to 2, the positions of bmp1,
                        // bmp2 and bmp3 in lstCurrentPageImages. These st6 fields are separate
                        // from the st7 fields used by the contenido15 and contenido24 routines.
                        img1st6index = 0;
                        img2st6index = 1;
                        img4st6index = 2;

                        // img2st6index is shared with UpdateContenido9Page. Slot 2 takes the
                        // handler of whichever routine runs first, and both read that field.
                        if (!UC12)
                        {
                            // Slots 1 and 4 are attached without galleryViews.Add because no other
                            // routine here wires them; slot 2 is checked because
                            // UpdateContenido9Page registers the same view.
                            UC12 = true;
                            
                            image1_contenido12.Click += delegate
                            {
                                openGallery(img1st6index);
                            };
                            if (galleryViews.Add(image2_contenido12))
                            image2_contenido12.Click += delegate
                            {
                                openGallery(img2st6index);
                            };
                            image4_contenido12.Click += delegate
                            {
                                openGallery(img4st6index);
                            };
                        }

                        // Slot 3 is hidden here because UpdateContenido9Page shows it on this same
                        // layout with its own image.
                        image2_contenido12.Visibility = ViewStates.Visible;
                        image3_contenido12.Visibility = ViewStates.Gone;
                        image1_contenido12.Visibility = ViewStates.Visible;
                        image4_contenido12.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Shows the contenido12 layout like UpdateContenido12Page but with only slots 2 and 3:
        /// image 0 in slot 2 and image 1 in slot 3, with slots 1 and 4 hidden. Each image is
        /// followed by its index write and its own one-time guard, UC9a for slot 2 and UC9b for
        /// slot 3, so the two slots are wired independently.
        /// </summary>
        private void UpdateContenido9Page()
        {

            RelativeLayout contenido9Rela = FindViewById<RelativeLayout>(Resource.Id.contenido12);
            contenido9Rela.Visibility = ViewStates.Visible;

                        ImageView image1_contenido9 = FindViewById<ImageView>(Resource.Id.image1_contenido12);
                        ImageView image2_contenido9 = FindViewById<ImageView>(Resource.Id.image2_contenido12);
                        ImageView image3_contenido9 = FindViewById<ImageView>(Resource.Id.image3_contenido12);
                        ImageView image4_contenido9 = FindViewById<ImageView>(Resource.Id.image4_contenido12);
                        


                        try
                        {
                            bmp1 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(0).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia));
                        }
                        catch (Exception e)
                        {
                            bmp1 = null;
                        }


                        
                        // Slot 2 receives image 0 here, while UpdateContenido12Page puts image 1
                        // there; img2st6index is set to 0 so whichever handler slot 2 already
                        // holds opens the picture now shown.
                        image2_contenido9.SetImageBitmap(bmp1);

                        img2st6index = 0;

                        if (!UC9a)
                        {
                            UC9a = true;
                            
                            if (galleryViews.Add(image2_contenido9))
                            image2_contenido9.Click += delegate
                            {
                                openGallery(img2st6index);
                            };
                        }

                        // Title and paragraph go to the contenido12 text views that
                        // UpdateContenido12Page also fills, and the title is again plain text
                        // without ParseForSearch.
                        TextView titulo_contenido9 = FindViewById<TextView>(Resource.Id.titulo_contenido12);
                        titulo_contenido9.Text = lstCurrentPageContentText.ElementAt(0).Title;
                        ChangeFontColorTitle(titulo_contenido9);

                        TextView texto_contenido9 = FindViewById<TextView>(Resource.Id.texto_contenido12);
                        texto_contenido9.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia));



                        try
                        {
                            bmp2 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(1).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia));
                        }
                        catch
                        {
                            bmp2 = null;
                        }


                        
                        image3_contenido9.SetImageBitmap(bmp2);

                        // img3st6index is written only by this routine; the value 1 is bmp2's
                        // position in lstCurrentPageImages.
                        img3st6index = 1;

                        // Slot 3 is wired only by this routine, and its handler is attached
                        // without galleryViews.Add.
                        if (!UC9b)
                        {
                            UC9b = true;
                            
                            image3_contenido9.Click += delegate
                            {
                                openGallery(img3st6index);
                            };
                        }

                        // Slots 1 and 4 are hidden because UpdateContenido12Page leaves them
                        // visible with its own images on this layout.
                        image2_contenido9.Visibility = ViewStates.Visible;
                        image3_contenido9.Visibility = ViewStates.Visible;
                        image1_contenido9.Visibility = ViewStates.Gone;
                        image4_contenido9.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Shows the contenido24 layout with only slot 1, holding the page's first image, and hides
        /// slots 2 to 6, which UpdateContenido24Page fills on the same layout.
        /// </summary>
        private void UpdateContenido1Page()
        {
            RelativeLayout contenido1Rela = FindViewById<RelativeLayout>(Resource.Id.contenido24);
            contenido1Rela.Visibility = ViewStates.Visible;

                        ImageView image1_contenido1 = FindViewById<ImageView>(Resource.Id.image1_contenido24);
                        ImageView image2_contenido1 = FindViewById<ImageView>(Resource.Id.image2_contenido24);
                        ImageView image3_contenido1 = FindViewById<ImageView>(Resource.Id.image3_contenido24);
                        ImageView image4_contenido1 = FindViewById<ImageView>(Resource.Id.image4_contenido24);
                        ImageView image5_contenido1 = FindViewById<ImageView>(Resource.Id.image5_contenido24);
                        ImageView image6_contenido1 = FindViewById<ImageView>(Resource.Id.image6_contenido24);
                        

                        image1_contenido1.Visibility = ViewStates.Visible;
                        image2_contenido1.Visibility = ViewStates.Gone;
                        image3_contenido1.Visibility = ViewStates.Gone;
                        image4_contenido1.Visibility = ViewStates.Gone;
                        image5_contenido1.Visibility = ViewStates.Gone;
                        image6_contenido1.Visibility = ViewStates.Gone;

                        // bmp1 is not cleared first; the catch sets it to null when the lookup or
                        // decode throws.
                        try
                        {
                            bmp1 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(0).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia));
                        }
                        catch (Exception e)
                        {
                            bmp1 = null;
                        }



                        
                        image1_contenido1.SetImageBitmap(bmp1);

                        // img1st2index is a field of its own, written only here.
                        img1st2index = 0;

                        if (!UC1a)
                        {
                            UC1a = true;
                            
                            // If UpdateContenido24Page ran first, galleryViews.Add returns false
                            // here and slot 1 keeps that routine's handler, which reads
                            // img1st7index instead of img1st2index. Every routine here that writes
                            // img1st7index writes 0, the same value as img1st2index, so the tap
                            // opens image 0 either way.
                            if (galleryViews.Add(image1_contenido1))
                            image1_contenido1.Click += delegate
                            {
                                openGallery(img1st2index);
                            };
                        }

                        TextView titulo_contenido1 = FindViewById<TextView>(Resource.Id.titulo_contenido24);
                        // The title and text views are made visible explicitly here;
                        // UpdateContenido24Page writes the same two views without setting their
                        // visibility.
                        titulo_contenido1.Visibility = ViewStates.Visible;
                        titulo_contenido1.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).Title, lstCurrentPageSettings.ElementAt(0).Materia));
                        ChangeFontColorTitle(titulo_contenido1);
                       
                        TextView texto_contenido1 = FindViewById<TextView>(Resource.Id.texto_contenido24);
                        texto_contenido1.Visibility = ViewStates.Visible;

                        string currString = parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia);
                        texto_contenido1.TextFormatted = Html.FromHtml(currString);
                        
        }

    }

}
