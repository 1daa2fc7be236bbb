/*
 * Fills the reader activity's page layouts from the current page's data: each Update method makes
 * one layout visible, decodes image files whose paths come from parser.ParseForSearch with the
 * page subject, and renders HTML paragraph text into text views. Images, text, settings and
 * exercises are read by position from the lstCurrentPage lists, so those lists must be loaded for
 * the page before any of these methods run. Click handlers are attached only on a method's first
 * run, each guarded by its own bool field. They read index fields and the exercise list when
 * tapped, so later calls only reset those fields. The opening pages wire up to three buttons that
 * hide the opening layout, tint the popup frame through ARGBPopUpColor and load the chosen
 * exercise into the popup.
 */
using System;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using IxveTor.Classes;
using LorraRio.Books.BookModels;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using AlertDialog = Android.App.AlertDialog;
using Debug = System.Diagnostics.Debug;
using IDispatcherTimer = System.Timers.Timer;

namespace IxveTor.Activities
{
    public partial class ReadParaCrecer : Activity, Android.Text.Html.IImageGetter
    {
        #region Update Pages
        /// <summary>
        /// Shows the especiales7 layout with two tappable images and two text blocks. It needs at
        /// least one content entry and one settings entry, because those reads are not wrapped. A
        /// missing image only clears its view.
        /// </summary>
        private void UpdateEspeciales7Page()
        {
            (FindViewById<RelativeLayout>(Resource.Id.especiales7)).Visibility = ViewStates.Visible;
            var img1 = FindViewById<ImageView>(Resource.Id.mySP7imagen1);
            var img2 = FindViewById<ImageView>(Resource.Id.mySP7imagen2);
            img1.Visibility = ViewStates.Visible;
            img2.Visibility = ViewStates.Visible;
            try
            {
                // ElementAt throws when the page has fewer images than this slot. The catch turns
                // that, or a failure in the path lookup or decode, into a null bitmap, and
                // SetImageBitmap(null) then clears the view.
                bmp1 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(0).ImgUri, currentPageSettings.Materia));
            }
            catch (Exception)
            {
                bmp1 = null;
            }
            img1.SetImageBitmap(bmp1);
            try
            {
                bmp2 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(1).ImgUri, currentPageSettings.Materia));
            }
            catch (Exception)
            {
                bmp2 = null;
            }
            img2.SetImageBitmap(bmp2);

            // The handlers below read these fields at tap time, not when they are attached.
            // Resetting them on every call keeps taps pointing at gallery positions 0 and 1, even
            // though the handlers are attached only once.
            img1SP7index = 0;
            img2SP7index = 1;

            // UE7 stays true after the first call. Without it, every visit to this page type would
            // add another handler, and a single tap would open the gallery once per visit.
            if (UE7 == false)
            {
                UE7 = true;
                img1.Click += (c, d) =>
                {
                    openGallery(img1SP7index);
                };
                img2.Click += (c, d) =>
                {
                    openGallery(img2SP7index);
                };
            }

            TextView SP7text1 = FindViewById<TextView>(Resource.Id.mySP7texto1);
            SP7text1.Visibility = ViewStates.Visible;
            // The first content entry feeds the first text view and the second entry, when present,
            // feeds the second.
            var content = parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia);
            SP7text1.TextFormatted = Html.FromHtml(content);

            TextView SP7text2 = FindViewById<TextView>(Resource.Id.mySP7texto2);
            SP7text2.Visibility = ViewStates.Visible;
            // With only one content entry, the second view repeats the first paragraph instead of
            // throwing on ElementAt(1).
            var content2 = lstCurrentPageContentText.Count() > 1 ? parser.ParseForSearch(lstCurrentPageContentText.ElementAt(1).ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia) : content;
            SP7text2.TextFormatted = Html.FromHtml(content2);


        }

        /// <summary>
        /// Shows the contenido 7 layout and uses only the first and third of its four image slots.
        /// The other two slots and both right-hand images are set to Gone, so images left over from
        /// another page type stay hidden. Title and paragraph both come from the first content
        /// entry.
        /// </summary>
        private void UpdateContenido7Page()
        {
            (FindViewById<RelativeLayout>(Resource.Id.linearcontenido)).Visibility = ViewStates.Visible;
            var Linear1 = FindViewById<LinearLayout>(Resource.Id.myContenido7Mauchache);
            Linear1.Visibility = ViewStates.Visible;

            var img1 = FindViewById<ImageView>(Resource.Id.myAlgo7Img);
            var img2 = FindViewById<ImageView>(Resource.Id.myAlgoMasImg);
            var img3 = FindViewById<ImageView>(Resource.Id.myOtro7Img);
            var img4 = FindViewById<ImageView>(Resource.Id.myOtroMas7Img);

            var img5 = FindViewById<ImageView>(Resource.Id.myImageRight1);
            var img6 = FindViewById<ImageView>(Resource.Id.myImageRight2);

            img1.Visibility = ViewStates.Visible;
            img2.Visibility = ViewStates.Gone;
            img3.Visibility = ViewStates.Visible;
            img4.Visibility = ViewStates.Gone;
            img5.Visibility = ViewStates.Gone;
            img6.Visibility = ViewStates.Gone;
            try
            {
                bmp1 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(0).ImgUri, currentPageSettings.Materia));
            }
            catch (Exception)
            {
                bmp1 = null;
            }
            img1.SetImageBitmap(bmp1);
            try
            {
                bmp2 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(1).ImgUri, currentPageSettings.Materia));
            }
            catch (Exception)
            {
                bmp2 = null;
            }
            // The second page image goes into img3, not img2, matching the slots made visible
            // above.
            img3.SetImageBitmap(bmp2);

            // Indices are reset on every call for the same reason as in UpdateEspeciales7Page: the
            // once-attached handlers read them at tap time.
            img1st2index = 0;
            img3st2index = 1;
            // UC7 keeps these two handlers from being added again each time a contenido 7 page is
            // shown.
            if (UC7 == false)
            {
                UC7 = true;
                img1.Click += (c, d) =>
                {
                    openGallery(img1st2index);
                };
                img3.Click += (c, d) =>
                {
                    openGallery(img3st2index);
                };
            }

            TextView Title = FindViewById<TextView>(Resource.Id.myContenido7MauchacheTitulo);
            Title.Visibility = ViewStates.Visible;
            // The title is parsed with the first settings entry's subject, then passed to
            // ChangeFontColorTitle once its text is in place.
            Title.TextFormatted = Html.FromHtml(parser.ParseForSearch((lstCurrentPageContentText.ElementAt(0).Title), lstCurrentPageSettings.ElementAt(0).Materia));
            ChangeFontColorTitle(Title);

            TextView txt = FindViewById<TextView>(Resource.Id.myContenido7MauchacheTexto);
            txt.Visibility = ViewStates.Visible;
            var content = parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia);
            txt.TextFormatted = Html.FromHtml(content);
        }

        /// <summary>
        /// Shows the figurartemas5 layout with two tappable images, a title and one paragraph. The
        /// two column image slots are set to Gone so they do not show alongside the pair.
        /// </summary>
        private void UpdateContenido5Page()
        {
            (FindViewById<RelativeLayout>(Resource.Id.figurartemas5)).Visibility = ViewStates.Visible;
            var imageDerecho = FindViewById<ImageView>(Resource.Id.myFEimagenle);
            var imageIzquierdo = FindViewById<ImageView>(Resource.Id.myFEimagenLe2);
            var img3 = FindViewById<ImageView>(Resource.Id.myImageCol1);
            var img4 = FindViewById<ImageView>(Resource.Id.myImageCol2);
            imageDerecho.Visibility = ViewStates.Visible;
            imageIzquierdo.Visibility = ViewStates.Visible;
            img3.Visibility = ViewStates.Gone;
            img4.Visibility = ViewStates.Gone;
            try
            {
                // As in the other page builders, a missing image entry or a failed decode leaves a
                // null bitmap and an empty view rather than an exception.
                bmp1 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(0).ImgUri, currentPageSettings.Materia));
            }
            catch (Exception)
            {
                bmp1 = null;
            }
            imageDerecho.SetImageBitmap(bmp1);
            try
            {
                bmp2 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(1).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia));
            }
            catch (Exception)
            {
                bmp2 = null;
            }
            imageIzquierdo.SetImageBitmap(bmp2);

            // The handlers attached under UC5a read these two fields at tap time and pass them to
            // openGallery, so the images open gallery positions 0 and 1.
            img1st6index = 0;
            img2st6index = 1;
            // UC5a guards only this layout's pair of images. The other layouts keep their own
            // flags because they use different views.
            if (UC5a == false)
            {
                UC5a = true;
                imageDerecho.Click += (c, d) =>
                {
                    openGallery(img1st6index);
                };
                imageIzquierdo.Click += (c, d) =>
                {
                    openGallery(img2st6index);
                };
            }

            TextView title = FindViewById<TextView>(Resource.Id.myTextFETitle);
            title.Visibility = ViewStates.Visible;
            title.TextFormatted = Html.FromHtml(parser.ParseForSearch((lstCurrentPageContentText.ElementAt(0).Title), lstCurrentPageSettings.ElementAt(0).Materia));
            ChangeFontColorTitle(title);
            TextView txt = FindViewById<TextView>(Resource.Id.myTextFETexto);
            txt.Visibility = ViewStates.Visible;
            var content = parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia);
            txt.TextFormatted = Html.FromHtml(content);
        }

        /// <summary>
        /// Shows the figurasconsignia3 layout with a single tappable image and one paragraph, and
        /// no title. The second image slot is set to Gone.
        /// </summary>
        private void UpdateContenido3Page()
        {
            (FindViewById<RelativeLayout>(Resource.Id.figurasconsignia3)).Visibility = ViewStates.Visible;
            var img1 = FindViewById<ImageView>(Resource.Id.myFCimagen);
            var img2 = FindViewById<ImageView>(Resource.Id.myFCimagen2);
            img1.Visibility = ViewStates.Visible;
            img2.Visibility = ViewStates.Gone;
            try
            {
                // Only the first page image is read here. With no images the catch leaves bmp1
                // null and the view empty.
                bmp1 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstCurrentPageImages.ElementAt(0).ImgUri, lstCurrentPageSettings.ElementAt(0).Materia));
            }
            catch (Exception)
            {
                bmp1 = null;
            }
            img1.SetImageBitmap(bmp1);

            img1st5index = 0;
            // UC8 makes sure the single image gets one gallery handler, however many times this
            // layout is shown.
            if (UC8 == false)
            {
                UC8 = true;
                img1.Click += (c, d) =>
                {
                    openGallery(img1st5index);
                };
            }

            TextView txt = FindViewById<TextView>(Resource.Id.myTextFCTexto);
            txt.Visibility = ViewStates.Visible;
            var content = parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia);
            txt.TextFormatted = Html.FromHtml(content);
        }

        /// <summary>
        /// Shows popUpLayout when onoff is true and sets it to Gone otherwise. The exercise buttons
        /// pass false so the opening layout is cleared before the popup is shown.
        /// </summary>
        private void EnableDisableApertura(bool onoff)
        {
            var myPopLayout = FindViewById<RelativeLayout>(Resource.Id.popUpLayout);
            if (onoff == true)
            {
                myPopLayout.Visibility = ViewStates.Visible;
            }
            else
            {
                myPopLayout.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Builds the opening page. It shows popUpLayout, hides popUpTg, sets the chapter number,
        /// loads the thumbnail and labels up to three exercise buttons. Description and title start
        /// Gone, and only the title is shown again at the end.
        /// </summary>
        private void UpdateAperturaPages()
        {
            //Enable User Control on Pop up Layout
            (FindViewById<RelativeLayout>(Resource.Id.popUpLayout)).Visibility = ViewStates.Visible;
            (FindViewById<RelativeLayout>(Resource.Id.popUpTg)).Visibility = ViewStates.Gone;

            SetChapterNumber();

            var txt1 = FindViewById<TextView>(Resource.Id.myTextAperturaDescripcion);
            txt1.Visibility = ViewStates.Gone;
            txt1.SetTypeface(RegularFont, TypefaceStyle.Normal);
            ChangeFontSize(txt1);

            var title = FindViewById<TextView>(Resource.Id.myTextAperturaTit);
            title.Visibility = ViewStates.Gone;
            title.SetTypeface(RegularFont, TypefaceStyle.Normal);

            var img = FindViewById<ImageView>(Resource.Id.myImageApertura);
            // The opening image uses the thumbnail path from the first image entry, not ImgUri.
            // Unlike the other slots, this read is outside the try, so the page needs at least one
            // image entry.
            var myImg = parser.ParseForSearch(lstCurrentPageImages.ElementAt(0).ImgThumbnail, lstCurrentPageSettings.ElementAt(0).Materia);
            BitmapFactory.Options options1 = new BitmapFactory.Options();
            options1.InSampleSize = 2;
            // The previous opening bitmap is recycled before bmp is replaced, which releases its
            // pixel memory at once. The null check covers the first call, when nothing was decoded
            // yet.
            if (bmp != null)
                bmp.Recycle();
            try
            {
                bmp = BitmapFactory.DecodeFile(myImg);
            }
            catch (Exception)
            {
                bmp = null;
            }

            var aButton1Text = FindViewById<TextView>(Resource.Id.myApertura1btnTxt);
            var aButton2Text = FindViewById<TextView>(Resource.Id.myApertura2btnTxt);
            var aButton3Text = FindViewById<TextView>(Resource.Id.myApertura3btnTxt);

            var myBTN1 = FindViewById<ImageButton>(Resource.Id.myApertura1btn);
            var myBTN2 = FindViewById<ImageButton>(Resource.Id.myApertura2btn);
            var myBTN3 = FindViewById<ImageButton>(Resource.Id.myApertura3btn);

            try
            {
                // A blank exercise title falls back to the title of its SpecialContentBox. If the
                // page lacks this exercise, ElementAt throws; a null SpecialContentBox behind a
                // blank title throws too. Either way the catch blanks the label and sets the
                // button Gone. Example: with two exercises, buttons 1 and 2 show and button 3 is
                // Gone.
                if (lstCurrentPageBookExercises.ElementAt(0).Title == string.Empty)
                    aButton1Text.Text = lstCurrentPageBookExercises.ElementAt(0).SpecialContentBox.Title;
                else
                    aButton1Text.Text = lstCurrentPageBookExercises.ElementAt(0).Title;
                aButton1Text.SetTypeface(RegularFont, TypefaceStyle.Normal);
                myBTN1.Visibility = ViewStates.Visible;
            }
            catch (Exception)
            {
                aButton1Text.Text = string.Empty;
                myBTN1.Visibility = ViewStates.Gone;
            }

            try
            {
                // Same fallback and hiding rule for the second exercise: a missing second exercise
                // clears this label and hides its button.
                if (lstCurrentPageBookExercises.ElementAt(1).Title == string.Empty)
                    aButton2Text.Text = lstCurrentPageBookExercises.ElementAt(1).SpecialContentBox.Title;
                else
                    aButton2Text.Text = lstCurrentPageBookExercises.ElementAt(1).Title;
                aButton2Text.SetTypeface(RegularFont, TypefaceStyle.Normal);
                myBTN2.Visibility = ViewStates.Visible;
            }
            catch (Exception)
            {
                aButton2Text.Text = string.Empty;
                myBTN2.Visibility = ViewStates.Gone;
            }

            try
            {
                // Same rule for the third exercise. Buttons hidden here are laid out as Gone, so
                // they take no space.
                if (lstCurrentPageBookExercises.ElementAt(2).Title == string.Empty)
                    aButton3Text.Text = lstCurrentPageBookExercises.ElementAt(2).SpecialContentBox.Title;
                else
                    aButton3Text.Text = lstCurrentPageBookExercises.ElementAt(2).Title;
                aButton3Text.SetTypeface(RegularFont, TypefaceStyle.Normal);
                myBTN3.Visibility = ViewStates.Visible;
            }
            catch (Exception)
            {
                aButton3Text.Text = string.Empty;
                myBTN3.Visibility = ViewStates.Gone;
            }

            img.SetImageBitmap(bmp);

            // imgAperIndex is shared with UpdateApertura3Pages and is reset to 0 here, so tapping
            // the opening image opens the first gallery position.
            imgAperIndex = 0;
            // aper guards this method's image handler. UpdateApertura3Pages keeps its own flag,
            // aper3.
            if (aper == false)
            {
                aper = true;
                img.Click += (c, d) =>
                {
                    openGallery(imgAperIndex);
                };
            }

            HidePopUpLayouts();
            // btn1, btn2 and btn3 guard the three handlers. Each handler looks up
            // lstCurrentPageBookExercises when tapped, so after the reader moves on it loads the
            // exercise at that position on the page shown at tap time, not the page that was
            // current when the handler was attached.
            if (btn1 == false)
            {
                btn1 = true;
                myBTN1.Click += (c, d) =>
                {
                    EnableDisableApertura(false);
                    HidePopUpLayouts();
                    // The popup frame color comes from the page's SpecialBoxColor index, mapped
                    // through ARGBPopUpColor.
                    ChangePopUpFrameColor(ARGBPopUpColor(currentPageStyleAssets.SpecialBoxColor));
                    CloseMenu();
                    MakePopUpvisible();
                    LoadPopUpExercise(lstCurrentPageBookExercises.ElementAt(0));
                };
            }

            if (btn2 == false)
            {
                btn2 = true;
                myBTN2.Click += (c, d) =>
                {
                    EnableDisableApertura(false);
                    ChangePopUpFrameColor(ARGBPopUpColor(currentPageStyleAssets.SpecialBoxColor));
                    HidePopUpLayouts();
                    CloseMenu();
                    MakePopUpvisible();
                    LoadPopUpExercise(lstCurrentPageBookExercises.ElementAt(1));
                };
            }

            if (btn3 == false)
            {
                btn3 = true;
                myBTN3.Click += (c, d) =>
                {
                    EnableDisableApertura(false);
                    ChangePopUpFrameColor(ARGBPopUpColor(currentPageStyleAssets.SpecialBoxColor));
                    ARGBPopUpColor(currentPageStyleAssets.SpecialBoxColor);
                    CloseMenu();
                    HidePopUpLayouts();
                    MakePopUpvisible();
                    LoadPopUpExercise(lstCurrentPageBookExercises.ElementAt(2));
                };
            }

            var myName = FindViewById<TextView>(Resource.Id.myTextAperturaTit);
            // The title shows currentPageSettings.PageTitle. Its color comes from the course color
            // for the fixed key "EstudiosSociales" rather than from the page subject, as
            // UpdateApertura3Pages does.
            myName.Text = currentPageSettings.PageTitle;
            myName.Visibility = ViewStates.Visible;
            myName.SetTextColor(Color.ParseColor(parser.DetermineColorByCourse(("EstudiosSociales"))));
        }

        /// <summary>
        /// Maps a color index to a fully opaque Color. Indices 0 to 21 each have a case; any other
        /// value, negatives included, falls to default, which returns the same value as index 6.
        /// Indices 3 and 14 give the same color. Example: a SpecialBoxColor of 5 returns Argb(255,
        /// 0, 174, 239).
        /// </summary>
        Color ARGBPopUpColor(int index)
        {
            switch (index)
            {
                case 0:
                    return Color.Argb(255, 194, 33, 38);
                case 1:
                    return Color.Argb(255, 0, 74, 143);
                case 2:
                    return Color.Argb(255, 247, 143, 30);
                case 3:
                    return Color.Argb(255, 159, 200, 59);
                case 4:
                    return Color.Argb(255, 142, 55, 146);
                case 5:
                    return Color.Argb(255, 0, 174, 239);
                case 6:
                    return Color.Argb(255, 0, 0, 0);
                case 7:
                    return Color.Argb(255, 240, 240, 240);
                case 8:
                    return Color.Argb(255, 140, 140, 140);
                case 9:
                    return Color.Argb(255, 255, 255, 255);
                case 10:
                    return Color.Argb(255, 255, 196, 37);
                case 11:
                    return Color.Argb(255, 205, 18, 140);
                case 12:
                    return Color.Argb(255, 136, 193, 82);
                case 13:
                    return Color.Argb(255, 0, 111, 69);
                case 14:
                    return Color.Argb(255, 159, 200, 59);
                case 15:
                    return Color.Argb(255, 0, 158, 177);
                case 16:
                    return Color.Argb(255, 234, 37, 46);
                case 17:
                    return Color.Argb(255, 106, 74, 154);
                case 18:
                    return Color.Argb(255, 160, 101, 167);
                case 19:
                    return Color.Argb(255, 230, 90, 91);
                case 20:
                    return Color.Argb(255, 141, 59, 144);
                case 21:
                    return Color.Argb(255, 37, 64, 143);
                default:
                    return Color.Argb(255, 0, 0, 0);
            }
        }

        /// <summary>
        /// Opening-page variant that shows the first exercise's SpecialContentBox paragraph as the
        /// description and labels buttons with exercise titles only. It first sets every image,
        /// label and button Visible, so a button hidden on an earlier page comes back before its
        /// title is checked. It needs at least three exercises, because ElementAt(0) to (2) are
        /// read outside any try.
        /// </summary>
        private void UpdateApertura3Pages()
        {

            ImageView ImageLayout = FindViewById<ImageView>(Resource.Id.myImageApertura);
            ImageView T3P1PopUpLayout = FindViewById<ImageView>(Resource.Id.imageLayout);
            TextView TextExer1 = FindViewById<TextView>(Resource.Id.myApertura1btnTxt);
            TextView TextExer2 = FindViewById<TextView>(Resource.Id.myApertura2btnTxt);
            TextView TextExer3 = FindViewById<TextView>(Resource.Id.myApertura3btnTxt);
            ImageButton BtnPop1 = FindViewById<ImageButton>(Resource.Id.myApertura1btn);
            ImageButton BtnPop2 = FindViewById<ImageButton>(Resource.Id.myApertura2btn);
            ImageButton BtnPop3 = FindViewById<ImageButton>(Resource.Id.myApertura3btn);
            ImageLayout.Visibility = ViewStates.Visible;
            T3P1PopUpLayout.Visibility = ViewStates.Visible;
            TextExer1.Visibility = ViewStates.Visible;
            TextExer2.Visibility = ViewStates.Visible;
            TextExer3.Visibility = ViewStates.Visible;
            BtnPop1.Visibility = ViewStates.Visible;
            BtnPop2.Visibility = ViewStates.Visible;
            BtnPop3.Visibility = ViewStates.Visible;

            RelativeLayout popUpLayout = FindViewById<RelativeLayout>(Resource.Id.popUpLayout);
            popUpLayout.Visibility = ViewStates.Visible;
            RelativeLayout popUpTg = FindViewById<RelativeLayout>(Resource.Id.popUpTg);
            popUpTg.Visibility = ViewStates.Gone;

            SetChapterNumber();

            var myTextPage = FindViewById<TextView>(Resource.Id.myTextAperturaDescripcion);
            myTextPage.Visibility = ViewStates.Visible;
            // The description comes from the first exercise's special box paragraph.
            // ChangeFontSize is applied after the text is set.
            myTextPage.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageBookExercises.ElementAt(0).SpecialContentBox.ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia));
            ChangeFontSize((myTextPage));

            var img = FindViewById<ImageView>(Resource.Id.myImageApertura);
            var title = FindViewById<TextView>(Resource.Id.myTextAperturaTit);
            title.Text = currentPageSettings.PageTitle;
            title.Visibility = ViewStates.Visible;
            // The title color is looked up by the first settings entry's subject, then the view is
            // passed to ChangeFontColorTitle.
            title.SetTextColor(Color.ParseColor(parser.DetermineColorByCourse((lstCurrentPageSettings.ElementAt(0).Materia))));
            ChangeFontColorTitle(title);
            var myImg = parser.ParseForSearch(lstCurrentPageImages.ElementAt(0).ImgThumbnail, lstCurrentPageSettings.ElementAt(0).Materia);

            // The previous opening bitmap is released before a new one is decoded, as in
            // UpdateAperturaPages. The null check covers the first call.
            if (bmp != null)
                bmp.Recycle();

            BitmapFactory.Options options1 = new BitmapFactory.Options();
            options1.InSampleSize = 2;
            try
            {
                bmp = BitmapFactory.DecodeFile(myImg);
            }
            catch (Exception)
            {
                bmp = null;
            }
            img.SetImageBitmap(bmp);

            imgAperIndex = 0;
            // aper3 is separate from aper, so this variant attaches its own gallery handler to the
            // opening image the first time it runs.
            if (aper3 == false)
            {
                aper3 = true;
                img.Click += (c, d) =>
                {
                    openGallery(imgAperIndex);

                };
            }

            // An empty title hides the button with Invisible, not Gone, so it keeps its place in
            // the layout. Each button's handler is attached once, guarded by its own flag, so a
            // single tap opens the popup once.
            if (lstCurrentPageBookExercises.ElementAt(0).Title == string.Empty)
            {
                BtnPop1.Visibility = ViewStates.Invisible;
            }
            else
            {
                // The label is written only in this branch, so an empty title leaves the label's
                // previous text in place while the button is made Invisible.
                TextExer1.Text = lstCurrentPageBookExercises.ElementAt(0).Title;
                if (aper3btn1 == false)
                {
                    aper3btn1 = true;
                    BtnPop1.Click += (c, d) =>
                    {
                        // The handler hides the opening layout, tints the popup frame, closes the
                        // menu, then shows the popup and loads the first exercise on the current
                        // page.
                        EnableDisableApertura(false);

                        ChangePopUpFrameColor(ARGBPopUpColor(currentPageStyleAssets.SpecialBoxColor));
                        CloseMenu();
                        MakePopUpvisible();
                        LoadPopUpExercise(lstCurrentPageBookExercises.ElementAt(0));
                    };
                }
            }

            if (lstCurrentPageBookExercises.ElementAt(1).Title == string.Empty)
            {
                BtnPop2.Visibility = ViewStates.Invisible;
            }
            else
            {
                // Same rule for the second exercise: its label is set only when the title is
                // non-empty, and aper3btn2 limits the handler to one.
                TextExer2.Text = lstCurrentPageBookExercises.ElementAt(1).Title;
                if (aper3btn2 == false)
                {
                    aper3btn2 = true;
                    BtnPop2.Click += (c, d) =>
                    {
                        EnableDisableApertura(false);

                        ChangePopUpFrameColor(ARGBPopUpColor(currentPageStyleAssets.SpecialBoxColor));
                        CloseMenu();
                        MakePopUpvisible();
                        LoadPopUpExercise(lstCurrentPageBookExercises.ElementAt(1));
                    };
                }
            }

            if (lstCurrentPageBookExercises.ElementAt(2).Title == string.Empty)
            {
                BtnPop3.Visibility = ViewStates.Invisible;
            }
            else
            {
                // Same rule for the third exercise, under aper3btn3. Its handler loads
                // ElementAt(2) from the list current at tap time.
                TextExer3.Text = lstCurrentPageBookExercises.ElementAt(2).Title;
                if (aper3btn3 == false)
                {
                    aper3btn3 = true;
                    BtnPop3.Click += (c, d) =>
                    {
                        EnableDisableApertura(false);

                        ChangePopUpFrameColor(ARGBPopUpColor(currentPageStyleAssets.SpecialBoxColor));
                        CloseMenu();
                        MakePopUpvisible();
                        LoadPopUpExercise(lstCurrentPageBookExercises.ElementAt(2));
                    };
                }
            }

        }
        #endregion

    }
}
