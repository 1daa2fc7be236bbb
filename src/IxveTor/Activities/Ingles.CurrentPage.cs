/*
 * Fills the reading screen for the page at currentPageNumber. UpdateCurrentPage copies that page's
 * entry from each per-file list into the current-page fields, resets the screen, and dispatches on
 * the page's PageStyle to one loader. Each loader reads those current-page fields, so it must run
 * after UpdateCurrentPage has set them. The loaders build their content into shared layouts looked
 * up by id, mostly CenterLayout, and turn on the header views they need. Decoded images are held
 * in the bmp1 and bmp2 fields. Text goes through parser.ParseForSearch and Html.FromHtml, with
 * this activity as the image getter for any img tags.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Webkit;
using Android.Widget;
using Java.Lang;
using Newtonsoft.Json;
using LorraRio.Books.BookModels;
using IxveTor.Classes;
using System;
using System.Linq;
using Uri = Android.Net.Uri;

namespace IxveTor.Activities
{
    public partial class Ingles : Activity, Html.IImageGetter
    {
        void UpdateCurrentPage()
        {
            // Only pages under this folder switch these two views. For any other location they
            // keep whatever visibility they already had.
            if (myBookLocation.Contains("/Recursos para el docente/"))
            {
                BtnMaestroEsp.Visibility = ViewStates.Visible;
                GuiasMaestro.Visibility = ViewStates.Gone;
            }

            UpdateBookmarksList();
            // The six per-file lists are indexed in parallel, one entry per page. ElementAt throws
            // ArgumentOutOfRangeException if any list has no entry at currentPageNumber, and
            // nothing here catches it.
            lstCurrentPageContentText = lstFileContentText.ElementAt(currentPageNumber);
            lstCurrentPageRegContentBox = lstFileRegContentBoxes.ElementAt(currentPageNumber);
            lstCurrentPageGlosary = lstFileGlosary.ElementAt(currentPageNumber);
            currentPageSettings = lstpageSettings.ElementAt(currentPageNumber);
            lstcurrentPageSpContentBox = lstFileSpContentBoxes.ElementAt(currentPageNumber);
            lstcurrentPageImages = lstFileImages.ElementAt(currentPageNumber);
            // HideEverything runs before the dispatch below, so whatever a loader makes visible is
            // set after it.
            HideEverything();
            // Each page opens scrolled to the top instead of at the previous page's scroll
            // position.
            ScrollPrincipal.ScrollTo(0, 0);
            // PageStyle must match one of these strings exactly. "References" and any unrecognised
            // style load nothing after the reset above. "PreIntroduction" is the only loading case
            // that skips LoadButtons.
            switch (currentPageSettings.PageStyle)
            {
                case "Apertura":
                case "Introduction":
                    LoadButtons();
                    LoadApertura();
                    break;
                case "PreIntroduction":
                    LoadPreIntro();
                    break;
                case "Literature":
                    LoadButtons();
                    LoadLeoText();
                    break;//lee un texto.
                case "Literary Analysis":
                    LoadButtons();
                    LoadInterpretoUnTexto();
                    break;
                case "Language Workshop":
                    LoadButtons();
                    LoadEstudioUnTexto();
                    break;
                case "Grammar":
                    LoadButtons();
                    GramaticaEnUso();
                    break;
                case "Linguistic Study":
                    LoadButtons();
                    LoadLexico();
                    break;
                case "Written Expression":
                    LoadButtons();
                    LoadOrtografia();
                    break;
                case "Oral Expression":
                    LoadButtons();
                    LoadNosComunicamos();
                    break;
                case "Convergence Point":
                    LoadButtons();
                    LoadPuntoConvergente();
                    break;
                case "Reflect Upon":
                    LoadButtons();
                    LoadReflex();
                    break;
                case "Review":
                    LoadButtons();
                    LoadProduzcoUnTexto();
                    break;
                case "We learn in many ways":
                    LoadButtons();
                    LoadEquipo();
                    break;
                case "Student Handbook":
                    LoadButtons();
                    LoadActividadesFinales();
                    break;
                case "References":
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Lays out an introduction page with the part number hidden. The main text goes into a new
        /// TextView in CenterLayout, and the regular content boxes go into the SocialIdentity view.
        /// </summary>
        private void LoadPreIntro()
        {
            RelativeLayout RlApertura = FindViewById<RelativeLayout>(Resource.Id.ContentApertura);
            RlApertura.Visibility = ViewStates.Visible;
            Typeface font = Typeface.CreateFromAsset(Assets, "Impact.ttf");
            RelativeLayout RlAperturaRorL = FindViewById<RelativeLayout>(Resource.Id.ApeturaRorL);
            RlAperturaRorL.Visibility = ViewStates.Visible;
            LinearLayout Spanish = FindViewById<LinearLayout>(Resource.Id.CenterLayout);
            // Clears whatever a previous page added to the shared centre layout before new views
            // are added.
            Spanish.RemoveAllViews();
            ImageView IVMiniElehphant = FindViewById<ImageView>(Resource.Id.ApeturaBigElephant);
            IVMiniElehphant.SetImageResource(Resource.Drawable.ingles_mini_elephant_icon);
            TextView TVParteNombre = FindViewById<TextView>(Resource.Id.ApeturaRorLParteNombre);
            TVParteNombre.SetTypeface(font, TypefaceStyle.Bold);
            TVParteNombre.Text = currentPageSettings.PageTitle;
            Button M1 = FindViewById<Button>(Resource.Id.M1);
            Button M2 = FindViewById<Button>(Resource.Id.M2);
            Button M3 = FindViewById<Button>(Resource.Id.M3);
            Button M4 = FindViewById<Button>(Resource.Id.M4);
            Button M5 = FindViewById<Button>(Resource.Id.M5);
            Button M6 = FindViewById<Button>(Resource.Id.M6);
            M1.Visibility = ViewStates.Gone;
            M2.Visibility = ViewStates.Gone;
            M3.Visibility = ViewStates.Gone;
            M4.Visibility = ViewStates.Gone;
            M5.Visibility = ViewStates.Gone;
            M6.Visibility = ViewStates.Gone;
            TextView TVParteNumero = FindViewById<TextView>(Resource.Id.ApeturaRorLParteNumero);
            TVParteNumero.Visibility = ViewStates.Gone;
            TextView TouchingLives = FindViewById<TextView>(Resource.Id.SocialIdentity);
            TouchingLives.Visibility = ViewStates.Visible;
            TextView CommunityBonds = new TextView(this);
            Spanish.AddView(CommunityBonds);
            CommunityBonds.TextSize = 24;
            var contentfinal = "";
            // Each item becomes a bold orange title, two line breaks, the parsed paragraph and
            // three more breaks. For example, two items give title1, para1, title2, para2 in that
            // order. An empty list yields an empty string and a blank view.
            foreach (var item in lstCurrentPageContentText)
            {
                contentfinal = contentfinal + "<b><font color='#F78F1E'>" + parser.ParseForSearch(item.Title, "Ingles") + "</b> <br><br>" + parser.ParseForSearch(item.ParagraphText, "Ingles") + "<br><br><br>";
            }
            // Passing this as the image getter lets img tags produced by the parser resolve
            // through the activity's Html.IImageGetter implementation.
            CommunityBonds.TextFormatted = Html.FromHtml(contentfinal, this, null);
            // Reset so the regular boxes' HTML does not repeat the main text built above.
            contentfinal = "";
            foreach (var item in lstCurrentPageRegContentBox)
            {
                contentfinal = contentfinal + "<b><font color='#F78F1E'>" + parser.ParseForSearch(item.Title, "Ingles") + "</b> <br><br>" + parser.ParseForSearch(item.ParagraphText, "Ingles") + "<br><br><br>";
            }
            TouchingLives.TextFormatted = Html.FromHtml(contentfinal, this, null);
        }
        /// <summary>
        /// Builds the "We learn in many ways" page in CenterLayout. A title and message from the
        /// first content item come first, then the first page image, then a title, message and
        /// picture for each special content box.
        /// </summary>
        private void LoadEquipo()
        {
            esconderBotones();
            RelativeLayout RlOuterContent = new RelativeLayout(this);
            RlOuterContent.RemoveAllViews();
            DisplayMetrics metrics = Resources.DisplayMetrics;
            Typeface Helvetica45 = Typeface.CreateFromAsset(Assets, "frutiger-lt-45-light-1361546693.ttf");
            Typeface font = Typeface.CreateFromAsset(Assets, "Impact.ttf");
            // This local shadows the parser field for the rest of the method.
            myParser parser = new myParser();

            RelativeLayout RlApertura = FindViewById<RelativeLayout>(Resource.Id.ContentApertura);
            RlApertura.Visibility = ViewStates.Visible;
            RelativeLayout RlAperturaRorL = FindViewById<RelativeLayout>(Resource.Id.ApeturaRorL);
            RlAperturaRorL.Visibility = ViewStates.Visible;
            LinearLayout Spanish = FindViewById<LinearLayout>(Resource.Id.CenterLayout);
            Spanish.RemoveAllViews();
            ImageView IVMiniElehphant = FindViewById<ImageView>(Resource.Id.ApeturaBigElephant);
            IVMiniElehphant.SetImageResource(Resource.Drawable.ingles_team_icon);
            TextView TVParteNombre = FindViewById<TextView>(Resource.Id.ApeturaRorLParteNombre);
            TVParteNombre.SetTypeface(font, TypefaceStyle.Bold);
            // The header is TitleLetter and PageTitle joined with no separator.
            TVParteNombre.Text = currentPageSettings.TitleLetter + currentPageSettings.PageTitle;
            TextView TVParteNumero = FindViewById<TextView>(Resource.Id.ApeturaRorLParteNumero);
            TVParteNumero.SetTypeface(font, TypefaceStyle.Normal);
            TVParteNumero.Text = currentPageSettings.Epigraph;

            BitmapFactory.Options options = new BitmapFactory.Options();
            options.InSampleSize = 1;


            //El titulo de la actividad
            TextView TVTitulo = new TextView(this);
            //Contenido del recuadro
            TextView TVMensaje = new TextView(this);
            TVTitulo.SetTypeface(Helvetica45, TypefaceStyle.Bold);
            TVTitulo.TextSize = 26;
            TVTitulo.SetTextColor(Color.Rgb(69, 173, 78));
            // Requires at least one content text item. ElementAt(0) throws outside any try block
            // if the list is empty.
            TVTitulo.Text = (lstCurrentPageContentText.ElementAt(0)).Title;
            // A generated id is needed so the message's Below rule can refer to this title.
            TVTitulo.Id = View.GenerateViewId();
            RlOuterContent.AddView(TVTitulo);
            TVMensaje.SetTypeface(Helvetica45, TypefaceStyle.Normal);
            TVMensaje.TextSize = 24;

            TVMensaje.TextFormatted = Html.FromHtml(parser.ParseForSearch((lstCurrentPageContentText.ElementAt(0)).ParagraphText, "Ingles"), this, null);
            TVMensaje.SetPadding(0, 0, 0, 20);
            RelativeLayout.LayoutParams RlMensaje = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.WrapContent, RelativeLayout.LayoutParams.WrapContent);
            // The message sits under the title inside RlOuterContent, which is then added to the
            // centre layout as a single child.
            RlMensaje.AddRule(LayoutRules.Below, TVTitulo.Id);
            RlOuterContent.AddView(TVMensaje, RlMensaje);
            Spanish.AddView(RlOuterContent);
            #region Foto Principal
            // Any exception here, such as an empty image list making ElementAt(0) throw, is caught
            // and leaves bmp1 null. The page then continues without the main photo.
            try
            {
                options.InSampleSize = 1;
                ImageView photo = new ImageView(this);
                photo.SetPadding(0, 20, 0, 20);
                string foto = parser.ParseForSearch(lstcurrentPageImages.ElementAt(0).ImgThumbnail, string.Empty);
                bmp1 = null;
                // InSampleSize 1 decodes at full resolution. A failed decode returns null instead
                // of throwing, so the view below would be added with no picture.
                bmp1 = Android.Graphics.BitmapFactory.DecodeFile(foto, options);
                Drawable d = new BitmapDrawable(Resources, bmp1);
                int width = d.IntrinsicWidth;
                int height = d.IntrinsicHeight;
                RelativeLayout.LayoutParams Rlphoto = new RelativeLayout.LayoutParams((int)(width * this.Resources.DisplayMetrics.Density), (int)(height * this.Resources.DisplayMetrics.Density));
                Rlphoto.AddRule(LayoutRules.CenterHorizontal);

                photo.SetImageBitmap(bmp1);
                Spanish.AddView(photo);
            }
            catch
            {
                bmp1 = null;
            }
            #endregion
            // One title, message and optional picture per special box, in list order. An empty
            // list adds nothing after the main photo.
            foreach (var item in lstcurrentPageSpContentBox)
            {
                var titulo2 = new TextView(this);
                var mensaje2 = new TextView(this);
                mensaje2.SetPadding(0, 15, 0, 15);
                titulo2.SetPadding(0, 50, 0, 0);
                titulo2.TextSize = 26;
                titulo2.SetTypeface(Helvetica45, TypefaceStyle.Normal);
                mensaje2.TextSize = 24;
                mensaje2.SetTypeface(Helvetica45, TypefaceStyle.Normal);

                titulo2.SetTextColor(Color.Rgb(69, 173, 78));
                // Titles are parsed with a null second argument, while messages use "Ingles".
                titulo2.TextFormatted = Html.FromHtml(parser.ParseForSearch(item.Title, null), this, null);
                mensaje2.TextFormatted = Html.FromHtml(parser.ParseForSearch(item.ParagraphText, "Ingles"), this, null);

                Spanish.AddView(titulo2);
                Spanish.AddView(mensaje2);
                #region Foto de Spanish
                // The empty catch confines a failure to this box's picture. The title and message
                // are already added, and the loop moves on to the next box.
                try
                {
                    ImageView photo = new ImageView(this);
                    photo.SetPadding(0, 0, 0, 20);
                    string actualloc1 = parser.ParseForSearch(item.ImgUri1, string.Empty);

                    options.InSampleSize = 1;
                    bmp1 = null;

                    bmp1 = Android.Graphics.BitmapFactory.DecodeFile(actualloc1, options);
                    photo.SetImageBitmap(bmp1);
                    Spanish.AddView(photo);
                }
                catch
                {
                }
                #endregion
            }
        }

        /// <summary>
        /// Builds the "Reflect Upon" page. Under an orange title, a RelativeLayout holds the text
        /// on the left and, aligned right, a 300dp-wide vertical column with two page images.
        /// </summary>
        private void LoadReflex()
        {
            GrayOutBtn();
            Typeface Helvetica = Typeface.CreateFromAsset(Assets, "frutiger-lt-45-light-1361546693.ttf");
            Typeface Impact = Typeface.CreateFromAsset(Assets, "Impact.ttf");
            RelativeLayout RlAperturaRorL = FindViewById<RelativeLayout>(Resource.Id.ApeturaRorL);
            RlAperturaRorL.Visibility = ViewStates.Visible;

            LinearLayout llCuadroPrincipal = FindViewById<LinearLayout>(Resource.Id.CenterLayout);
            llCuadroPrincipal.RemoveAllViews();

            ImageView img = FindViewById<ImageView>(Resource.Id.ApeturaBigElephant);
            img.SetImageResource(Resource.Drawable.ingles_reflex_icon);
            TextView nombreaparte = FindViewById<TextView>(Resource.Id.ApeturaRorLParteNombre);
            nombreaparte.SetTypeface(Impact, TypefaceStyle.Bold);
            nombreaparte.Text = currentPageSettings.TitleLetter + currentPageSettings.PageTitle;
            // Rgb(247, 143, 30) is the same orange as the #F78F1E used in the HTML titles.
            btn1.SetBackgroundColor(Color.Rgb(247, 143, 30));

            RelativeLayout RlApertura = FindViewById<RelativeLayout>(Resource.Id.ContentApertura);
            RlApertura.Visibility = ViewStates.Visible;

            DisplayMetrics metrics = Resources.DisplayMetrics;

            RelativeLayout rlContenidoPrincipal = new RelativeLayout(this);
            LinearLayout llMainLayout = new LinearLayout(this);
            llMainLayout.Orientation = Orientation.Vertical;
            TextView txCuadrada = new TextView(this);
            ImageView imgRadiografia = new ImageView(this);
            ImageView imgAves = new ImageView(this);

            //Epigrafe
            TextView tvEpigrafe = FindViewById<TextView>(Resource.Id.ApeturaRorLParteNumero);
            tvEpigrafe.SetTypeface(Impact, TypefaceStyle.Normal);
            tvEpigrafe.Text = currentPageSettings.Epigraph;

            TextView tvTituloCuadrada = new TextView(this);
            tvTituloCuadrada.TextSize = 26;
            tvTituloCuadrada.SetTypeface(Helvetica, TypefaceStyle.Bold);
            // Density is cast to int before multiplying, so the fraction is dropped. At density
            // 1.5 the height is 34 px, and at 2.0 it is 68 px.
            tvTituloCuadrada.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, 34 * (int)metrics.Density);
            tvTituloCuadrada.SetTextColor(Color.Rgb(247, 143, 30));
            tvTituloCuadrada.Text = lstCurrentPageContentText.ElementAt(0).Title;

            // The 60 here is in raw pixels and is not scaled by density.
            RelativeLayout.LayoutParams Rltitles = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.MatchParent, 60);
            llCuadroPrincipal.AddView(tvTituloCuadrada, Rltitles);

            // The image column is 300dp wide, for example 600 px at density 2. The text's right
            // margin of the same size keeps it from running under the column.
            RelativeLayout.LayoutParams RltextAves = new RelativeLayout.LayoutParams((int)(300f * metrics.Density), (RelativeLayout.LayoutParams.WrapContent));
            RltextAves.AddRule(LayoutRules.AlignParentRight);
            RelativeLayout.LayoutParams Rlimagen = new RelativeLayout.LayoutParams((RelativeLayout.LayoutParams.WrapContent), (RelativeLayout.LayoutParams.WrapContent));
            Rlimagen.SetMargins(0, 0, (int)(300f * metrics.Density), 0);
            BitmapFactory.Options options1 = new BitmapFactory.Options();
            // InSampleSize 2 decodes the first image at half its width and height. The size
            // computed below doubles it back.
            options1.InSampleSize = 2;
            options1.InScaled = true;
            BitmapFactory.Options options = new BitmapFactory.Options();
            options.InSampleSize = 1;
            options.InScaled = true;

            txCuadrada.SetTypeface(Helvetica, TypefaceStyle.Normal);
            txCuadrada.TextSize = 20;
            txCuadrada.TextFormatted = Html.FromHtml(parser.ParseForSearch((lstCurrentPageContentText.ElementAt(0)).ParagraphText, "ingles"), this, null);

			#region Trabajando paramete eventos//
            // The first two page images are used with no try block. A list with fewer than two
            // entries makes ElementAt throw out of this method.
            bmp1 = Android.Graphics.BitmapFactory.DecodeFile(parser.ParseForSearch(lstcurrentPageImages.ElementAt(0).ImgUri, null), options1);
            Drawable d2 = new BitmapDrawable(Resources, bmp1);
            // Doubling the drawable's intrinsic size offsets the halving from sampling. The result
            // is then scaled by density for the layout size.
            int width1 = d2.IntrinsicWidth*2;
            int height1 = d2.IntrinsicHeight*2;
            #endregion
            RelativeLayout.LayoutParams Rlradiografia = new RelativeLayout.LayoutParams(
           (int)(width1 * metrics.Density), (int)(height1 * metrics.Density));
            Rlradiografia.AddRule(LayoutRules.AlignParentRight);
            imgRadiografia.SetImageBitmap(bmp1);

            rlContenidoPrincipal.AddView(txCuadrada, Rlimagen);
            llMainLayout.AddView(imgRadiografia, Rlradiografia);

            // The second image is decoded at full resolution and stored in bmp2, separate from
            // bmp1.
            bmp2 = Android.Graphics.BitmapFactory.DecodeFile(parser.ParseForSearch(lstcurrentPageImages.ElementAt(1).ImgUri, null), options);
            Drawable d = new BitmapDrawable(Resources, bmp2);
            int width = d.IntrinsicWidth;
            int height = d.IntrinsicHeight;
            RelativeLayout.LayoutParams Rlaves = new RelativeLayout.LayoutParams(
                (int)(width * metrics.Density), (int)(height * metrics.Density));
            // A 10 px top and 100 px bottom margin, unscaled, separate this image from the one
            // above and from what follows.
            Rlaves.SetMargins(0, 10, 0, 100);
            imgAves.SetImageBitmap(bmp2);
            // FitXy stretches the bitmap to fill the view's bounds, ignoring aspect ratio.
            imgAves.SetScaleType(ImageView.ScaleType.FitXy);
            llMainLayout.AddView(imgAves, Rlaves);
            rlContenidoPrincipal.AddView(llMainLayout, RltextAves);
            llCuadroPrincipal.AddView(rlContenidoPrincipal);
        }
        /// <summary>
        /// Fills the chapter opening layout, AperturaPrincipal. It shows the first page image as
        /// the main picture, the title, a part number in one of two number views, and the titles
        /// and paragraphs of the first two regular content boxes.
        /// </summary>
        private void LoadApertura()
        {
            RelativeLayout RlApertura = FindViewById<RelativeLayout>(Resource.Id.AperturaPrincipal);
            RlApertura.Visibility = ViewStates.Visible;
            Typeface Helvetica=Typeface.CreateFromAsset (Assets, "frutiger-lt-45-light-1361546693.ttf");
            Typeface font = Typeface.CreateFromAsset(Assets, "Impact.ttf");
            DisplayMetrics metrics = Resources.DisplayMetrics;


            ImageView mainApertura = FindViewById<ImageView>(Resource.Id.ApeturaMainImage);
            TextView tvParteNombre = FindViewById<TextView>(Resource.Id.ApeturaSobremi);
            TextView TVParteNumero = FindViewById<TextView>(Resource.Id.ApeturaC);
            TextView tvParteNumero1 = FindViewById<TextView>(Resource.Id.ApeturaC1);
            TextView ApD = FindViewById<TextView>(Resource.Id.ApeturaD);
            TextView ApD1 = FindViewById<TextView>(Resource.Id.ApeturaD1);
            TextView ApL = FindViewById<TextView>(Resource.Id.ApeturaL);
            TextView ApL1 = FindViewById<TextView>(Resource.Id.ApeturaL1);
            BitmapFactory.Options options = new BitmapFactory.Options();
            options.InSampleSize = 1;

            ImageContent img = lstcurrentPageImages.ElementAt(0);
            string actualloc = parser.ParseForSearch(img.ImgUri, string.Empty);

            // Recycle frees the previous bitmap's pixels. Clearing bmp1 afterwards means a failed
            // decode leaves it null instead of pointing at a recycled bitmap.
            if (bmp1 != null)
            {
                bmp1.Recycle();
            }
            bmp1 = null;

            // DecodeFile returns null when the file can't be read. The size then reads as zero
            // and the main image view is left without a picture.
            bmp1 = Android.Graphics.BitmapFactory.DecodeFile(actualloc, options);
            int width = bmp1?.Width ?? 0;
            int height = bmp1?.Height ?? 0;
            mainApertura.SetScaleType(ImageView.ScaleType.FitXy);
            mainApertura.SetImageBitmap(bmp1);

            tvParteNombre.SetTypeface(font, TypefaceStyle.Bold);
            tvParteNombre.Text = currentPageSettings.PageTitle;

            // TitleLetter must be a whole number here, or int.Parse throws FormatException. A
            // value of 9 or less, such as "7", goes to ApeturaC. A value of 10 or more, such as
            // "12", goes to ApeturaC1. Exactly one of the two views ends up visible.
            int size = int.Parse(currentPageSettings.TitleLetter);
            if (size <=9)
            {                    
                TVParteNumero.Visibility = ViewStates.Visible;
                TVParteNumero.SetTypeface(font, TypefaceStyle.Bold);
                TVParteNumero.Text = currentPageSettings.TitleLetter;
                tvParteNumero1.Visibility = ViewStates.Gone;                   
            }
            else
            {
                tvParteNumero1.Visibility = ViewStates.Visible;
                tvParteNumero1.SetTypeface(font, TypefaceStyle.Bold);
                tvParteNumero1.Text = currentPageSettings.TitleLetter;
                TVParteNumero.Visibility = ViewStates.Gone;
            }


            // Requires at least two regular content boxes, indexes 0 and 1, parsed with the
            // "Espanol" argument. Box 0 fills ApeturaD and ApeturaL, and box 1 fills ApeturaD1 and
            // ApeturaL1.
            ApD.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt(0).Title, "Espanol"), this, null);
            ApD1.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt(1).Title, "Espanol"), this, null);
            ApD.SetTypeface(font, TypefaceStyle.Normal);
            ApD1.SetTypeface(font, TypefaceStyle.Normal);

            // The paragraphs use the Helvetica asset face, while the box titles above use Impact.
            ApL.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt(0).ParagraphText, "Espanol"), this, null);
            ApL1.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt(1).ParagraphText, "Espanol"), this, null);
            ApL1.SetTypeface(Helvetica, TypefaceStyle.Normal);
            ApL.SetTypeface(Helvetica, TypefaceStyle.Normal);
        }
    }
}
