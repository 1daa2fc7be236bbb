/*
 * Builds several kinds of lesson page inside this activity and sets the labels and visibility of
 * the five section buttons. Each Load method shows the header block and clears llContainer. It
 * fills the header icon, title and epigraph from currentPageSettings. It then appends a coloured
 * title and an HTML body taken from the first entry of one content list, passed through
 * parser.ParseForSearch and Html.FromHtml with the activity as image getter. LoadButtons reads the
 * same lists, so currentPageSettings and every list must be loaded before any of these methods
 * run.
 */
using System;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

using LorraRio.Books;
using LorraRio.Books.BookModels;

using Android.Runtime;
using Android.Webkit;
using IxveTor.Classes;

namespace IxveTor.Activities
{
    public partial class Ingles : Activity, Html.IImageGetter
    {
        /// <summary>
        /// Fills the page from the first entry of lstcurrentPageSpContentBox. Unlike the other
        /// layouts it reads that list rather than lstCurrentPageContentText, and it does not call
        /// esconderBotones. ElementAt(0) throws on an empty list, and no handler here catches it.
        /// </summary>
        private void LoadOrtografia()
        {

            // Both typefaces are created from assets on every call. The light face styles the body
            // views and the Impact face styles the header.
            var customFont = Typeface.CreateFromAsset(Assets, "frutiger-lt-45-light-1361546693.ttf");

            var impactFont = Typeface.CreateFromAsset(Assets, "Impact.ttf");

            RelativeLayout rlTitulos = FindViewById<RelativeLayout>(Resource.Id.rlTitulos);

            rlTitulos.Visibility = ViewStates.Visible;

            RelativeLayout tituloNivel = FindViewById<RelativeLayout>(Resource.Id.tituloNivel);

            tituloNivel.Visibility = ViewStates.Visible;

            LinearLayout llContainer = FindViewById<LinearLayout>(Resource.Id.llContainer);

            // Clearing the container first keeps views from a previously shown page from piling up
            // under the new one.
            llContainer.RemoveAllViews();

            ImageView tituloNivelIcon = FindViewById<ImageView>(Resource.Id.nivelIcon);

            tituloNivelIcon.SetImageResource(Resource.Drawable.TituloIcon);

            TextView tituloNivelText = FindViewById<TextView>(Resource.Id.nivelTitulo);

            tituloNivelText.SetTypeface(impactFont, TypefaceStyle.Bold);

            // TitleLetter and PageTitle are joined with no separator, so any space between them
            // must already be part of the stored strings.
            tituloNivelText.Text = currentPageSettings.TitleLetter + currentPageSettings.PageTitle;

            TextView tituloEpigraph = FindViewById<TextView>(Resource.Id.tituloEpigraph);

            tituloEpigraph.SetTypeface(impactFont, TypefaceStyle.Normal);

            tituloEpigraph.Text = currentPageSettings.Epigraph;

            TextView unitTitle = new TextView(this);

            TextView unitTitleText = new TextView(this);

            // Recolours btn1 to the same blue used for this page's title, so the button matches
            // the section being shown.
            btn1.SetBackgroundColor(Color.Rgb(22, 142, 198));

            unitTitle.SetTypeface(customFont, TypefaceStyle.Bold);
            unitTitle.TextSize = 26;
            unitTitle.SetTextColor(Color.Rgb(22, 142, 198));
            unitTitle.Text = lstcurrentPageSpContentBox.ElementAt(0).Title;
            llContainer.AddView(unitTitle);


            unitTitleText.SetTypeface(customFont, TypefaceStyle.Normal);
            unitTitleText.TextSize = 24;
            // Html.FromHtml gets this activity as its IImageGetter, so any img tag in the parsed
            // paragraph is resolved through the activity's own drawable lookup. No tag handler is
            // passed. The second ParseForSearch argument is "ingles" for this body.
            unitTitleText.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ParagraphText, "ingles"), this, null);
            llContainer.AddView(unitTitleText);
        }
        /// <summary>
        /// Text-only layout in green, built from the first lstCurrentPageContentText entry. It
        /// hides the buttons first through esconderBotones and leaves btn1's colour unchanged.
        /// </summary>
        private void LoadProduzcoUnTexto()
        {
            esconderBotones();

            DisplayMetrics displayMetrics = this.Resources.DisplayMetrics;

            var customFont = Typeface.CreateFromAsset(Assets, "frutiger-lt-45-light-1361546693.ttf");

            var impactFont = Typeface.CreateFromAsset(Assets, "Impact.ttf");

            RelativeLayout rlTitulos = FindViewById<RelativeLayout>(Resource.Id.rlTitulos);

            rlTitulos.Visibility = ViewStates.Visible;

            RelativeLayout tituloNivel = FindViewById<RelativeLayout>(Resource.Id.tituloNivel);

            tituloNivel.Visibility = ViewStates.Visible;

            LinearLayout llContainer = FindViewById<LinearLayout>(Resource.Id.llContainer);

            llContainer.RemoveAllViews();

            ImageView tituloNivelIcon = FindViewById<ImageView>(Resource.Id.nivelIcon);

            tituloNivelIcon.SetImageResource(Resource.Drawable.ProduzcoIcon);

            TextView tituloNivelText = FindViewById<TextView>(Resource.Id.nivelTitulo);

            tituloNivelText.SetTypeface(impactFont, TypefaceStyle.Bold);

            tituloNivelText.Text = currentPageSettings.TitleLetter + currentPageSettings.PageTitle;

            TextView tituloEpigraph = FindViewById<TextView>(Resource.Id.tituloEpigraph);

            tituloEpigraph.SetTypeface(impactFont, TypefaceStyle.Normal);

            tituloEpigraph.Text = currentPageSettings.Epigraph;

            BitmapFactory.Options options = new BitmapFactory.Options();

            options.InSampleSize = 1;

            TextView unitTitle = new TextView(this);

            TextView unitTitleText = new TextView(this);

            unitTitle.SetTypeface(customFont, TypefaceStyle.Bold);
            unitTitle.TextSize = 26;
            unitTitle.SetTextColor(Color.Rgb(65, 173, 73));
            unitTitle.Text = lstCurrentPageContentText.ElementAt(0).Title;
            llContainer.AddView(unitTitle);


            unitTitleText.SetTypeface(customFont, TypefaceStyle.Normal);
            unitTitleText.TextSize = 24;
            unitTitleText.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, "ingles"), this, null);
            // The bottom padding of 20 is in pixels and separates the body from any view added
            // after it.
            unitTitleText.SetPadding(0, 0, 0, 20);
            llContainer.AddView(unitTitleText);

        }
        /// <summary>
        /// Orange layout that, after the title and body, appends one ImageView per entry in
        /// lstcurrentPageImages. It then adds a subtitle and paragraph pair for each entry in
        /// lstCurrentPageRegContentBox. Its body text is parsed with "Espanol" rather than
        /// "ingles".
        /// </summary>
        private void LoadNosComunicamos()
        {
            esconderBotones();

            DisplayMetrics displayMetrics = this.Resources.DisplayMetrics;

            var customFont = Typeface.CreateFromAsset(Assets, "frutiger-lt-45-light-1361546693.ttf");

            var impactFont = Typeface.CreateFromAsset(Assets, "Impact.ttf");

            RelativeLayout rlTitulos = FindViewById<RelativeLayout>(Resource.Id.rlTitulos);

            rlTitulos.Visibility = ViewStates.Visible;

            RelativeLayout tituloNivel = FindViewById<RelativeLayout>(Resource.Id.tituloNivel);

            tituloNivel.Visibility = ViewStates.Visible;

            LinearLayout llContainer = FindViewById<LinearLayout>(Resource.Id.llContainer);

            llContainer.RemoveAllViews();

            ImageView tituloNivelIcon = FindViewById<ImageView>(Resource.Id.nivelIcon);

            tituloNivelIcon.SetImageResource(Resource.Drawable.NosIcon);

            TextView tituloNivelText = FindViewById<TextView>(Resource.Id.nivelTitulo);

            tituloNivelText.SetTypeface(impactFont, TypefaceStyle.Bold);

            tituloNivelText.Text = currentPageSettings.TitleLetter + currentPageSettings.PageTitle;

            TextView tituloEpigraph = FindViewById<TextView>(Resource.Id.tituloEpigraph);

            tituloEpigraph.SetTypeface(impactFont, TypefaceStyle.Normal);

            tituloEpigraph.Text = currentPageSettings.Epigraph;

            TextView unitTitle = new TextView(this);

            TextView unitTitleText = new TextView(this);

            btn1.SetBackgroundColor(Color.Rgb(247, 143, 30));

            unitTitle.SetTypeface(customFont, TypefaceStyle.Bold);
            unitTitle.TextSize = 26;
            unitTitle.SetTextColor(Color.Rgb(247, 143, 30));
            unitTitle.Text = lstCurrentPageContentText.ElementAt(0).Title;
            llContainer.AddView(unitTitle);


            unitTitleText.SetTypeface(customFont, TypefaceStyle.Normal);
            unitTitleText.TextSize = 24;
            unitTitleText.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, "Espanol"), this, null);
            unitTitleText.SetPadding(0, 0, 0, 20);
            llContainer.AddView(unitTitleText);


            BitmapFactory.Options options = new BitmapFactory.Options();

            options.InSampleSize = 1;
            // Releases the native pixels of the bitmap kept in bmp1 before new images are decoded.
            // The container was already emptied above, so no view added by this method still shows
            // it.
            if (bmp1 != null)
            {
                bmp1.Recycle();
            }
            bmp1 = null;
            try
            {
                // Each path comes from ParseForSearch with an empty second argument and is decoded
                // at full size, because InSampleSize is 1. After the loop, bmp1 holds only the
                // last decoded bitmap.
                foreach (var item in lstcurrentPageImages)
                {
                    ImageView unitImage = new ImageView(this);

                    string uri = parser.ParseForSearch(item.ImgUri, string.Empty);

                    bmp1 = null;

                    // DecodeFile returns null when the file cannot be decoded. In that case the
                    // ImageView is still added, with no picture.
                    bmp1 = BitmapFactory.DecodeFile(uri, options);
                    unitImage.SetImageBitmap(bmp1);
                    llContainer.AddView(unitImage);

                }
            }
            catch
            {
                // An exception stops the remaining images from being added but does not abort the
                // method, so the subtitle boxes below are still built.
                bmp1 = null;
            }

            // Each box adds a subtitle view followed by its paragraph view, in list order. The
            // paragraph gets 15 pixels of padding above and below.
            foreach (var item in lstCurrentPageRegContentBox)
            {
                TextView unitSubtitle = new TextView(this);
                TextView unitSubtitleText = new TextView(this);
                unitSubtitleText.SetPadding(0, 15, 0, 15);
                unitSubtitle.TextSize = 26;
                unitSubtitle.SetTypeface(customFont, TypefaceStyle.Normal);
                unitSubtitleText.TextSize = 24;
                unitSubtitleText.SetTypeface(customFont, TypefaceStyle.Normal);
                // The subtitle colour depends on exact, case-sensitive title text. "PREPARE" gives
                // pink, "SAY IT OUT LOUD" gives blue, and anything else, including "Prepare",
                // gives green.
                if (item.Title == "PREPARE")
                {
                    unitSubtitle.SetTextColor(Color.Rgb(199, 67, 150));
                }
                else if (item.Title == "SAY IT OUT LOUD")
                {
                    unitSubtitle.SetTextColor(Color.Rgb(20, 140, 201));
                }
                else
                {
                    unitSubtitle.SetTextColor(Color.Rgb(60, 175, 72));
                }

                // Titles are parsed with a null second argument, while paragraphs use "Espanol".
                unitSubtitle.TextFormatted = Html.FromHtml(parser.ParseForSearch(item.Title, null), this, null);
                unitSubtitleText.TextFormatted = Html.FromHtml(parser.ParseForSearch(item.ParagraphText, "Espanol"), this, null);
                llContainer.AddView(unitSubtitle);
                llContainer.AddView(unitSubtitleText);

            }
        }
        /// <summary>
        /// Blue layout with the same title, body, images and subtitle structure as
        /// LoadNosComunicamos. It does not recolour btn1, does not recycle bmp1 before decoding,
        /// and gives every subtitle one teal colour.
        /// </summary>
        private void LoadPuntoConvergente()
        {
            esconderBotones();

            DisplayMetrics displayMetrics = this.Resources.DisplayMetrics;

            var customFont = Typeface.CreateFromAsset(Assets, "frutiger-lt-45-light-1361546693.ttf");

            var impactFont = Typeface.CreateFromAsset(Assets, "Impact.ttf");


            RelativeLayout rlTitulos = FindViewById<RelativeLayout>(Resource.Id.rlTitulos);

            rlTitulos.Visibility = ViewStates.Visible;

            RelativeLayout tituloNivel = FindViewById<RelativeLayout>(Resource.Id.tituloNivel);

            tituloNivel.Visibility = ViewStates.Visible;

            LinearLayout llContainer = FindViewById<LinearLayout>(Resource.Id.llContainer);

            llContainer.RemoveAllViews();

            ImageView tituloNivelIcon = FindViewById<ImageView>(Resource.Id.nivelIcon);

            tituloNivelIcon.SetImageResource(Resource.Drawable.TituloIcon);

            TextView tituloNivelText = FindViewById<TextView>(Resource.Id.nivelTitulo);

            tituloNivelText.SetTypeface(impactFont, TypefaceStyle.Bold);

            tituloNivelText.Text = currentPageSettings.TitleLetter + currentPageSettings.PageTitle;

            TextView tituloEpigraph = FindViewById<TextView>(Resource.Id.tituloEpigraph);

            tituloEpigraph.SetTypeface(impactFont, TypefaceStyle.Normal);

            tituloEpigraph.Text = currentPageSettings.Epigraph;

            BitmapFactory.Options options = new BitmapFactory.Options();

            options.InSampleSize = 1;

            TextView unitTitle = new TextView(this);

            TextView unitTitleText = new TextView(this);

            unitTitle.SetTypeface(customFont, TypefaceStyle.Bold);
            unitTitle.TextSize = 26;
            unitTitle.SetTextColor(Color.Rgb(22, 142, 198));
            unitTitle.Text = lstCurrentPageContentText.ElementAt(0).Title;
            llContainer.AddView(unitTitle);


            unitTitleText.SetTypeface(customFont, TypefaceStyle.Normal);
            unitTitleText.TextSize = 24;
            unitTitleText.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, "ingles"), this, null);
            unitTitleText.SetPadding(0, 0, 0, 20);
            llContainer.AddView(unitTitleText);

            // An exception while decoding or adding an image ends the image loop only. The title
            // and body are already in place and the subtitle section still runs.
            try
            {
                for (int i = 0; i < lstcurrentPageImages.Count(); i++)
                {
                    ImageView unitImage = new ImageView(this);

                    string uri = parser.ParseForSearch(lstcurrentPageImages.ElementAt(i).ImgUri, string.Empty);

                    bmp1 = null;

                    bmp1 = BitmapFactory.DecodeFile(uri, options);
                    unitImage.SetImageBitmap(bmp1);
                    llContainer.AddView(unitImage);

                }
            }
            catch
            {
                bmp1 = null;
            }

            // Any exception in the subtitle loop is swallowed silently, so the pairs added before
            // the failure stay on screen and the rest are skipped.
            try
            {

                foreach (var item in lstCurrentPageRegContentBox)
                {

                    TextView unitSubtitle = new TextView(this);
                    TextView unitSubtitleText = new TextView(this);
                    unitSubtitleText.SetPadding(0, 15, 0, 15);
                    unitSubtitle.TextSize = 26;
                    unitSubtitle.SetTypeface(customFont, TypefaceStyle.Normal);
                    unitSubtitleText.TextSize = 24;
                    unitSubtitleText.SetTypeface(customFont, TypefaceStyle.Normal);
                    unitSubtitle.SetTextColor(Color.Rgb(42, 157, 173));
                    unitSubtitle.TextFormatted = Html.FromHtml(parser.ParseForSearch(item.Title, null), this, null);
                    unitSubtitleText.TextFormatted = Html.FromHtml(parser.ParseForSearch(item.ParagraphText, "Espanol"), this, null);
                    llContainer.AddView(unitSubtitle);
                    llContainer.AddView(unitSubtitleText);
                }
            }
            catch { }
        }
        /// <summary>
        /// Teal layout with only the title and the "ingles" body from the first
        /// lstCurrentPageContentText entry. It leaves the buttons' visibility alone but recolours
        /// btn1, and its body has no bottom padding.
        /// </summary>
        private void LoadActividadesFinales()
        {

            DisplayMetrics displayMetrics = this.Resources.DisplayMetrics;

            var customFont = Typeface.CreateFromAsset(Assets, "frutiger-lt-45-light-1361546693.ttf");

            var impactFont = Typeface.CreateFromAsset(Assets, "Impact.ttf");

            RelativeLayout rlTitulos = FindViewById<RelativeLayout>(Resource.Id.rlTitulos);

            rlTitulos.Visibility = ViewStates.Visible;

            RelativeLayout tituloNivel = FindViewById<RelativeLayout>(Resource.Id.tituloNivel);

            tituloNivel.Visibility = ViewStates.Visible;

            LinearLayout llContainer = FindViewById<LinearLayout>(Resource.Id.llContainer);

            llContainer.RemoveAllViews();

            ImageView tituloNivelIcon = FindViewById<ImageView>(Resource.Id.nivelIcon);

            tituloNivelIcon.SetImageResource(Resource.Drawable.ActividadesIcon);

            TextView tituloNivelText = FindViewById<TextView>(Resource.Id.nivelTitulo);

            tituloNivelText.SetTypeface(impactFont, TypefaceStyle.Bold);

            tituloNivelText.Text = currentPageSettings.TitleLetter + currentPageSettings.PageTitle;

            TextView tituloEpigraph = FindViewById<TextView>(Resource.Id.tituloEpigraph);

            tituloEpigraph.SetTypeface(impactFont, TypefaceStyle.Normal);

            tituloEpigraph.Text = currentPageSettings.Epigraph;

            TextView unitTitle = new TextView(this);

            TextView unitTitleText = new TextView(this);

            btn1.SetBackgroundColor(Color.Rgb(0, 158, 177));

            unitTitle.SetTypeface(customFont, TypefaceStyle.Bold);
            unitTitle.TextSize = 26;
            unitTitle.SetTextColor(Color.Rgb(0, 158, 177));
            unitTitle.Text = lstCurrentPageContentText.ElementAt(0).Title;
            llContainer.AddView(unitTitle);


            unitTitleText.SetTypeface(customFont, TypefaceStyle.Normal);
            unitTitleText.TextSize = 24;
            unitTitleText.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, "ingles"), this, null);
            llContainer.AddView(unitTitleText);

        }

        /// <summary>
        /// Chooses a label for each of btn1..btn5 based on the exact PageStyle string. Each button
        /// sits in its own try block, so an index past the end of a list (ElementAt throws) or a
        /// null title hides only that button. Example: with "Nos comunicamos" and three
        /// lstCurrentPageContentText entries, btn1 and btn2 take entries 0 and 1. btn3 falls to the
        /// else branch and reads lstcurrentPageSpContentBox entry 2. btn4 and btn5 ask for entries
        /// 3 and 4, throw, and become Gone.
        /// </summary>
        private void LoadButtons()
        {
            // Texts are blanked first so a button whose lookup fails, or whose branch assigns
            // nothing, keeps no label from the previous page.
            btn1.Text = string.Empty;
            btn2.Text = string.Empty;
            btn3.Text = string.Empty;
            btn4.Text = string.Empty;
            btn5.Text = string.Empty;
            #region btn1

            try
            {
                // "Leo un texto" takes btn1 from the regular boxes. "Nos comunicamos" and "Reflect
                // Upon" take it from the content text. Every other style uses the first special
                // box.
                if (currentPageSettings.PageStyle == "Leo un texto")
                {
                    btn1.Text = lstCurrentPageRegContentBox.ElementAt(0).Title;
                }
                else if (currentPageSettings.PageStyle == "Nos comunicamos")
                {
                    btn1.Text = lstCurrentPageContentText.ElementAt(0).Title;
                }
                else if (currentPageSettings.PageStyle == "Reflect Upon")
                {
                    btn1.Text = lstCurrentPageContentText.ElementAt(0).Title;
                }
                else
                {
                    btn1.Text = lstcurrentPageSpContentBox.ElementAt(0).Title;
                }
                btn1.Visibility = ViewStates.Visible;
            }
            catch
            {
                btn1.Visibility = ViewStates.Gone;
            }
            #endregion 

            #region btn2

            try
            {
                if (currentPageSettings.PageStyle == "Leo un texto")
                {
                    btn2.Text = lstCurrentPageRegContentBox.ElementAt(1).Title;
                }
                else if (currentPageSettings.PageStyle == "Nos comunicamos")
                {
                    btn2.Text = lstCurrentPageContentText.ElementAt(1).Title;
                }
                else if (currentPageSettings.PageStyle == "Reflect Upon")
                {
                    // For "Reflect Upon", btn2, btn3 and btn4 take special boxes 0, 1 and 2,
                    // shifted down by one, because btn1 already used the content text.
                    btn2.Text = lstcurrentPageSpContentBox.ElementAt(0).Title;
                }
                else
                {
                    btn2.Text = lstcurrentPageSpContentBox.ElementAt(1).Title;
                }
                btn2.Visibility = ViewStates.Visible;
            }
            catch
            {
                btn2.Visibility = ViewStates.Gone;
            }
            #endregion 

            #region btn3

            try
            {
                if (currentPageSettings.PageStyle == "Grammar")
                {
                    btn3.Text = lstCurrentPageRegContentBox.ElementAt(0).Title;
                }
                else if (currentPageSettings.PageStyle == "Written Expression")
                {
                    // This label is fixed and cannot throw, so for "Written Expression" btn3 is
                    // always visible.
                    btn3.Text = "GET to work";
                }
                else if (currentPageSettings.PageStyle == "Reflect Upon")
                {
                    btn3.Text = lstcurrentPageSpContentBox.ElementAt(1).Title;
                }
                else
                {
                    btn3.Text = lstcurrentPageSpContentBox.ElementAt(2).Title;
                }
                btn3.Visibility = ViewStates.Visible;

                // For "Grammar", btn3 is hidden when the first regular box has a blank title or
                // blank paragraph after trimming. A null in either field makes Trim throw, and the
                // catch hides the button too.
                if (currentPageSettings.PageStyle == "Grammar")
                {

                    if (lstCurrentPageRegContentBox.ElementAt(0).Title.Trim() == string.Empty)
                    {
                        btn3.Visibility = ViewStates.Gone;
                    }
                    if (lstCurrentPageRegContentBox.ElementAt(0).ParagraphText.Trim() == string.Empty)
                    {
                        btn3.Visibility = ViewStates.Gone;
                    }
                }
            }
            catch
            {
                btn3.Visibility = ViewStates.Gone;
            }

            #endregion

            #region btn4

            try
            {
                if (currentPageSettings.PageStyle == "Written Expression")
                {
                    // For "Written Expression", if any regular box title equals "editing" ignoring
                    // case and surrounding spaces, the label is taken from box 3, wherever the
                    // match was. Example: titles at indexes 2 and 3 of "Editing" and "Publishing"
                    // give "Publishing", which the check below then hides.
                    foreach (var item in lstCurrentPageRegContentBox)
                    {
                        if (item.Title.ToLower().Trim() == "editing")
                        {
                            btn4.Text = lstCurrentPageRegContentBox.ElementAt(3).Title;
                        }
                    }
                }
                else if (currentPageSettings.PageStyle == "Nos comunicamos")
                {
                    btn4.Text = lstCurrentPageContentText.ElementAt(3).Title;
                }
                else if (currentPageSettings.PageStyle == "Reflect Upon")
                {
                    btn4.Text = lstcurrentPageSpContentBox.ElementAt(2).Title;
                }
                else
                {
                    btn4.Text = lstcurrentPageSpContentBox.ElementAt(3).Title;
                }
                btn4.Visibility = ViewStates.Visible;

                // For "Written Expression", btn4 stays visible only when its final label is itself
                // "editing". An empty label, because no box matched, also hides it.
                if (currentPageSettings.PageStyle == "Written Expression" && btn4.Text.ToLower().Trim() != "editing")
                {
                    btn4.Visibility = ViewStates.Gone;
                }
            }
            catch
            {
                btn4.Visibility = ViewStates.Gone;
            }
            #endregion

            #region btn5

            try
            {
                // btn5 reads index 4 of the list chosen for the style, except "Reflect Upon",
                // which takes the first regular box.
                if (currentPageSettings.PageStyle == "Leo un texto")
                {
                    btn5.Text = lstCurrentPageRegContentBox.ElementAt(4).Title;
                }
                else if (currentPageSettings.PageStyle == "Nos comunicamos")
                {
                    btn5.Text = lstCurrentPageContentText.ElementAt(4).Title;
                }
                else if (currentPageSettings.PageStyle == "Reflect Upon")
                {
                    btn5.Text = lstCurrentPageRegContentBox.ElementAt(0).Title;
                }
                else
                {
                    btn5.Text = lstcurrentPageSpContentBox.ElementAt(4).Title;
                }
                btn5.Visibility = ViewStates.Visible;
            }
            catch
            {
                btn5.Visibility = ViewStates.Gone;
            }

            #endregion
        }

    }

}
