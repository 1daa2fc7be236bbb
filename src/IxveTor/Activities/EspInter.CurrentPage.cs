/*
 * Builds the reading screen for the current book page. UpdateCurrentPage takes the page's slice
 * from each of several parallel per-page lists, hides the previous page's views, and then picks
 * one loader by the page's style string. The loaders share the same layout widgets: the content
 * layout, the tools column, the box container, the header icon, the title and the epigraph. Each
 * loader clears the box container and refills it with views built from the page's content lists;
 * text passes through ParseForSearch and is rendered as HTML, with this activity as the image
 * getter. Decoded bitmaps go into the shared bmp1 field, which is set to null before each decode
 * and after a failed one. The per-page lists and currentPageNumber must be set before
 * UpdateCurrentPage runs, because every loader reads the page fields it assigns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Xml;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Speech.Tts;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Android.Text.Util;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Newtonsoft.Json;
using LorraRio.Books.BookModels;
using Attribute = Android.Util.Attribute;
using XElement = System.Xml.Linq.XElement;
using XNamespace = System.Xml.Linq.XNamespace;
using IxveTor.Classes;


namespace IxveTor.Activities
{
    public partial class EspInter : Activity, Html.IImageGetter
    {
        /// <summary>
        /// Refreshes every per-page field for currentPageNumber and then renders the page, so call
        /// it after changing that number. The loaders depend on the fields assigned below, so those
        /// assignments must come before the style dispatch.
        /// </summary>
        private void UpdateCurrentPage()
        {
            // The teacher button is shown and the teacher guides are hidden only when the book
            // path contains this folder; otherwise both keep whatever visibility they already had.
            if (myBookLocation.Contains("/Recursos para el docente/"))
            {
                BtnMaestroEsp.Visibility = ViewStates.Visible;
                GuiasMaestro.Visibility = ViewStates.Gone;
            }

            UpdateBookmarksList();
            // The lists are parallel and indexed by page, so currentPageNumber 3 takes the fourth
            // entry of each. ElementAt throws ArgumentOutOfRangeException if any list is shorter
            // than currentPageNumber + 1, and that happens before anything is hidden or redrawn.
            lstCurrentPageContentText = lstFileContentText.ElementAt<IEnumerable<ContentText>>(currentPageNumber);
            lstCurrentPageRegContentBox = lstFileRegContentBoxes.ElementAt<IEnumerable<RegContentBox>>(currentPageNumber);
            lstCurrentPageGlosary = lstFileGlosary.ElementAt<IEnumerable<Glosary>>(currentPageNumber);
            currentPageSettings = lstpageSettings.ElementAt<BookSettings>(currentPageNumber);
            lstcurrentPageSpContentBox = lstFileSpContentBoxes.ElementAt<IEnumerable<SpContentBox>>(currentPageNumber);
            lstcurrentPageImages = lstFileImages.ElementAt<IEnumerable<ImageContent>>(currentPageNumber);
            // This runs after the page data is chosen and before any loader, so each loader only
            // has to make visible the parts it uses.
            HideEverything();

            // Styles are matched by exact, case-sensitive string equality, and the first matching
            // branch wins. The styles "Técnicas de estudio", "Conjugacion de verbos", "RAE" and
            // those containing "Mas lecturas" reach an empty branch, and so does any style that
            // matches nothing, so the page stays hidden.
            if (currentPageSettings.PageStyle == "Apertura" ||
                currentPageSettings.PageStyle == "Introduction" ||
                currentPageSettings.PageStyle == "Apertura (SUPERIOR)")
            {
                LoadButtons();
                LoadApertura();
            }
            else if (currentPageSettings.PageStyle == "PreIntroduction" || currentPageSettings.PageStyle == "PreApertura")
            {
                // Pre-introduction pages are the only rendered style that skips LoadButtons.
                LoadPreIntro();
            }
            else if (currentPageSettings.PageStyle == "Leo un texto" || currentPageSettings.PageStyle == "Leo un texto (SUPERIOR)")
            {
                LoadButtons();
                LoadLeoText();
            }
            else if (currentPageSettings.PageStyle == "Interpreto el texto" ||
                currentPageSettings.PageStyle == "Interpreto el texto (SUPERIOR)")
            {
                LoadButtons();
                LoadInterpretoUnTexto();
            }
            else if (currentPageSettings.PageStyle == "Estudio la literatura" ||
                currentPageSettings.PageStyle == "Estudio la literatura (SUPERIOR)" || currentPageSettings.PageStyle == "Estudio el texto")
            {
                LoadButtons();
                LoadEstudioUnTexto();
            }
            else if (currentPageSettings.PageStyle == "Razonamiento lexico en el uso" ||
                currentPageSettings.PageStyle == "Razonamiento lexico en el uso (SUPERIOR)")
            {
                LoadButtons();
                LoadLexico();
            }
            else if (currentPageSettings.PageStyle == "Ortografia en el uso")
            {
                LoadButtons();
                LoadOrtografia();
            }
            else if (currentPageSettings.PageStyle == "Gramatica en el uso" ||
                currentPageSettings.PageStyle == "Gramatica en el uso (SUPERIOR)")
            {
                LoadButtons();
                GramaticaEnUso();
            }
            else if (currentPageSettings.PageStyle == "Produzco un texto")
            {
                LoadButtons();
                LoadProduzcoUnTexto();
            }
            else if (currentPageSettings.PageStyle == "Nos comunicamos" ||
                currentPageSettings.PageStyle == "Nos comunicamos (SUPERIOR)")
            {
                LoadButtons();
                LoadNosComunicamos();
            }
            else if (currentPageSettings.PageStyle.Contains("Punto Convergente"))
            {
                LoadButtons();
                LoadPuntoConvergente();
            }
            else if (currentPageSettings.PageStyle == "¡A reflexionar!" ||
                currentPageSettings.PageStyle == "¡A reflexionar! (SUPERIOR)")
            {
                LoadButtons();
                LoadReflex();
            }
            else if (currentPageSettings.PageStyle == "Taller de Estudio Literario" ||
                currentPageSettings.PageStyle == "Taller de Estudio Literario (Superior)")
            {
                LoadButtons();
                LoadTaller();
            }
            else if (currentPageSettings.PageStyle == "Técnicas de estudio" ||
                currentPageSettings.PageStyle == "Tecnica de estudio" ||
                currentPageSettings.PageStyle == "Conjugacion de verbos" ||
                currentPageSettings.PageStyle == "Al dia con la RAE" ||
                currentPageSettings.PageStyle == "RAE" ||
                currentPageSettings.PageStyle.Contains("Mas lecturas"))
            {
            }
            else if (currentPageSettings.PageStyle == "¡A trabajar en equipo!")
            {
                LoadButtons();
                LoadEquipo();
            }
            else if (currentPageSettings.PageStyle.Contains("Actividades finales"))
            {
                // This is the last test and it also matches by substring, so any style containing
                // "Actividades finales" that did not match an earlier branch is handled here.
                LoadButtons();
                LoadActividadesFinales();
            }
        }

        /// <summary>
        /// Renders a workshop page. The epigraph fills the first tab, the first special box's
        /// paragraph becomes the body text, and that box's first image, if it decodes, appears
        /// below it, centred.
        /// </summary>
        private void LoadTaller()
        {
            Typeface titleFont = Typeface.CreateFromAsset(Assets, "Impact.ttf");
            var contenido = FindViewById<RelativeLayout>(Resource.Id.idLayoutContenido);
            contenido.Visibility = ViewStates.Visible;

            TextView TitleWhite = FindViewById<TextView>(Resource.Id.txt_EquipBoxTitle);

            var layBox = FindViewById<LinearLayout>(Resource.Id.layEquipBoxContainer);
            layBox.RemoveAllViews();
            Button btnEje0 = FindViewById<Button>(Resource.Id.equipo_boton1);
            Button btnEje1 = FindViewById<Button>(Resource.Id.equipo_boton2);
            Button btnEje2 = FindViewById<Button>(Resource.Id.equipo_boton3);
            Button btnEje3 = FindViewById<Button>(Resource.Id.equipo_boton4);
            // The first tab is green and the other three are grey, so the first tab shows as the
            // selected one.
            btnEje0.SetBackgroundColor(Color.Rgb(65, 173, 73));
            btnEje1.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
            btnEje2.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
            btnEje3.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
            // The epigraph appears both on the first tab, cut to one line with an ellipsis at the
            // end, and in the epigraph view in the Impact font.
            btnEje0.Text = currentPageSettings.Epigraph;
            btnEje0.Ellipsize = TextUtils.TruncateAt.End;
            btnEje0.SetMaxLines(1);

            TextView TitleLiteratura = FindViewById<TextView>(Resource.Id.txtEpigrafe);
            TitleLiteratura.SetTypeface(titleFont, TypefaceStyle.Normal);
            TitleLiteratura.Text = currentPageSettings.Epigraph;

            var LyToolsColumn = FindViewById<RelativeLayout>(Resource.Id.lycToolsColumn);
            LyToolsColumn.Visibility = ViewStates.Visible;

            var booksIc = FindViewById<ImageView>(Resource.Id.preIntro_ic);
            booksIc.SetImageResource(Resource.Raw.taller_contenidos_standard);

            lstCurrentPageContentText = lstFileContentText.ElementAt<IEnumerable<ContentText>>(currentPageNumber);

            BitmapFactory.Options sampleSizeOptions = new BitmapFactory.Options() { InSampleSize = 1 };
            var mDensity = Resources.DisplayMetrics;

            var parser = new myParser();

            
            // The title letter and the page title are parsed separately and then joined into one
            // HTML string, so any markup in either part is rendered.
            TitleWhite.TextFormatted = Html.FromHtml(parser.ParseForSearch(currentPageSettings.TitleLetter, "Espanol") + parser.ParseForSearch(currentPageSettings.PageTitle, "Espanol"), this, null);

            var explorarTxt = new TextView(this);
            explorarTxt.TextSize = 24;
            // ElementAt(0) needs at least one SpContentBox on the page. This line is outside the
            // try, so an empty list throws here and the image step never runs.
            var txtExplorar = parser.ParseForSearch(this.lstcurrentPageSpContentBox.ElementAt(0).ParagraphText, "Espanol");
            explorarTxt.TextFormatted = Html.FromHtml(txtExplorar, this, null);
            layBox.AddView(explorarTxt);

            var img1 = new ImageView(this);
            LinearLayout.LayoutParams Iprms = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            Iprms.Gravity = GravityFlags.Center;
            img1.SetScaleType(Android.Widget.ImageView.ScaleType.FitXy);
            BitmapFactory.Options sampleSizeOptions3 = new BitmapFactory.Options() { InSampleSize = 1 };

            // Android's DecodeFile returns null for a file it cannot decode, and in that case the
            // image view is still added with no bitmap. The catch only handles exceptions, such as
            // one thrown by the parser or by the box lookup.
            try
            {
                var uri = parser.ParseForSearch(this.lstcurrentPageSpContentBox.ElementAt(0).ImgUri1, string.Empty);
                 bmp1 = null;
                // InSampleSize 1 decodes the image at full resolution.
                bmp1 = BitmapFactory.DecodeFile(uri, sampleSizeOptions3);
                img1.SetImageBitmap(bmp1);
                layBox.AddView(img1, Iprms);
            }
            catch
            {
                bmp1 = null;
            }

        }
        /// <summary>
        /// Renders a pre-introduction page. It hides all six tab buttons and the epigraph, then
        /// writes the ContentText entries into a new view in the box container and the
        /// RegContentBox entries into the message view.
        /// </summary>
        private void LoadPreIntro()
        {
            var contenido = FindViewById<RelativeLayout>(Resource.Id.idLayoutContenido);
            contenido.Visibility = ViewStates.Visible;
            Typeface titleFont = Typeface.CreateFromAsset(Assets, "Impact.ttf");

            var LyToolsColumn = FindViewById<RelativeLayout>(Resource.Id.lycToolsColumn);
            LyToolsColumn.Visibility = ViewStates.Visible;

            var EqBoxContainer = FindViewById<LinearLayout>(Resource.Id.layEquipBoxContainer);
            EqBoxContainer.RemoveAllViews();

            var AperturaIc = FindViewById<ImageView>(Resource.Id.preIntro_ic);
            AperturaIc.SetImageResource(Resource.Raw.pre_introduccion_superior);

            var AperturaTitle = FindViewById<TextView>(Resource.Id.txt_EquipBoxTitle);
            AperturaTitle.SetTypeface(titleFont, TypefaceStyle.Bold);
            AperturaTitle.Text = currentPageSettings.PageTitle;

            var boton1 = FindViewById<Button>(Resource.Id.equipo_boton1);
            var boton2 = FindViewById<Button>(Resource.Id.equipo_boton2);
            var boton3 = FindViewById<Button>(Resource.Id.equipo_boton3);
            var boton4 = FindViewById<Button>(Resource.Id.equipo_boton4);
            var boton5 = FindViewById<Button>(Resource.Id.equipo_boton5);
            var boton6 = FindViewById<Button>(Resource.Id.equipo_boton6);
            boton1.Visibility = ViewStates.Gone;
            boton2.Visibility = ViewStates.Gone;
            boton3.Visibility = ViewStates.Gone;
            boton4.Visibility = ViewStates.Gone;
            boton5.Visibility = ViewStates.Gone;
            boton6.Visibility = ViewStates.Gone;

            var boton7 = FindViewById<TextView>(Resource.Id.txtEpigrafe);
            boton7.Visibility = ViewStates.Gone;

            var EquipoText = FindViewById<TextView>(Resource.Id.txt_EquipBoxMessage);
            EquipoText.Visibility = ViewStates.Visible;
            // The view is added before its text is set; the layout picks up the text when it is
            // assigned later.
            TextView txtView7 = new TextView(this);
            EqBoxContainer.AddView(txtView7);
            txtView7.TextSize = 20;
            String _parrafo7 = string.Empty;
            // Each entry adds a bold red title, two line breaks, the paragraph and three line
            // breaks. For title "A" and paragraph "B" this gives "<b><font color='#C22126'>A</b>
            // <br><br>B<br><br><br>". An empty list leaves the string empty, so the view shows no
            // text.
            foreach (var parrafo in lstCurrentPageContentText)
            {
                _parrafo7 +=
                    "<b><font color='#C22126'>" + parser.ParseForSearch(parrafo.Title, "espanol") +
                    "</b> <br><br>" + parser.ParseForSearch(parrafo.ParagraphText, "espanol") + "<br><br><br>";
            }

            txtView7.TextFormatted = Html.FromHtml(_parrafo7, this, null);

            // The buffer is cleared here so that the regular boxes render separately into the
            // message view instead of adding to the text already shown.
            _parrafo7 = string.Empty;
            foreach (var parrafo in lstCurrentPageRegContentBox)
            {
                _parrafo7 +=
                    "<b><font color='#C22126'>" + parser.ParseForSearch(parrafo.Title, "espanol") +
                    "</b> <br><br>" + parser.ParseForSearch(parrafo.ParagraphText, "espanol") + "<br><br><br>";
            }

            EquipoText.TextFormatted = Html.FromHtml(_parrafo7, this, null);
        }
        /// <summary>
        /// Renders a team-work page. A fixed-width text column holds the first text block, a column
        /// of images sits beside it, and below them comes one title, paragraph and image group for
        /// each special content box.
        /// </summary>
        private void LoadEquipo()
        {
            // The dispatch calls LoadButtons just before this method, so esconderBotones runs
            // after it.
            esconderBotones();
            // This layout holds the first title, its text and the image column, and it is added to
            // the box container ahead of the per-box sections.
            var boxContainer = new RelativeLayout(this);
            boxContainer.RemoveAllViews();

            DisplayMetrics metrics = Resources.DisplayMetrics;
            Typeface newFont = Typeface.CreateFromAsset(Assets, "frutiger-lt-45-light-1361546693.ttf");
            Typeface titleFont = Typeface.CreateFromAsset(Assets, "Impact.ttf");
            var LayContenido = FindViewById<RelativeLayout>(Resource.Id.idLayoutContenido);
            LayContenido.Visibility = ViewStates.Visible;
            var LyToolsColumn = FindViewById<RelativeLayout>(Resource.Id.lycToolsColumn);
            LyToolsColumn.Visibility = ViewStates.Visible;

            var EqBoxContainer = FindViewById<LinearLayout>(Resource.Id.layEquipBoxContainer);
            EqBoxContainer.RemoveAllViews();

            var AperturaIc = FindViewById<ImageView>(Resource.Id.preIntro_ic);
            AperturaIc.SetImageResource(Resource.Raw.pre_introduccion_superior);

            var AperturaTitle = FindViewById<TextView>(Resource.Id.txt_EquipBoxTitle);
            AperturaTitle.SetTypeface(titleFont, TypefaceStyle.Bold);
            AperturaTitle.Text = currentPageSettings.TitleLetter + currentPageSettings.PageTitle;

            var EquipoText = FindViewById<TextView>(Resource.Id.txtEpigrafe);
            EquipoText.SetTypeface(titleFont, TypefaceStyle.Normal);
            EquipoText.Text = currentPageSettings.Epigraph;

            BitmapFactory.Options sampleSizeOptions = new BitmapFactory.Options() { InSampleSize = 1 };

            var Titulo1 = new TextView(this);
            var TxtView1 = new TextView(this);
            // 825 is in dp and is turned into pixels through the display density. At density 2.0
            // the text column is 1650 px wide.
            TxtView1.SetWidth((int)(825 * metrics.Density));
            Titulo1.SetTypeface(newFont, TypefaceStyle.Bold);
            Titulo1.TextSize = 26;
            Titulo1.SetTextColor(Color.Rgb(194, 33, 38));
            // This requires at least one ContentText on the page. The title is shown as raw text
            // and is not parsed as HTML.
            Titulo1.Text = lstCurrentPageContentText.ElementAt(0).Title;
            // A generated id is needed so that the text view can take a Below rule against this
            // title.
            Titulo1.Id = View.GenerateViewId();
            boxContainer.AddView(Titulo1);
            TxtView1.SetTypeface(newFont, TypefaceStyle.Normal);
            TxtView1.TextSize = 20;
            var parser = new myParser();
            TxtView1.TextFormatted = Html.FromHtml(parser.ParseForSearch(this.lstCurrentPageContentText.ElementAt(0).ParagraphText, "Espanol"), this, null);
            TxtView1.SetPadding(0, 0, 0, 20);
            var txtPrms = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            txtPrms.AddRule(LayoutRules.Below, Titulo1.Id);
            boxContainer.AddView(TxtView1, txtPrms);
            EqBoxContainer.AddView(boxContainer);
            //Carga la imagen
            try
            {
                var Layimagenes = new LinearLayout(this);
                // The left padding matches the text column's width of 825 dp, so the images start
                // to the right of the text instead of on top of it.
                Layimagenes.SetPadding((int)(825 * metrics.Density), 0, 0, 0);
                Layimagenes.Orientation = Orientation.Vertical;
                int imagecout = this.lstcurrentPageImages.Count();

                for (int i = 0; i < imagecout; i++)
                {
                    // InSampleSize 2 halves both dimensions, so a 1200×800 file decodes to
                    // 600×400.
                    sampleSizeOptions.InSampleSize = 2;
                    var img1 = new ImageView(this);
                    img1.SetPadding(0, 20, 0, 0);
                    var uri = parser.ParseForSearch(this.lstcurrentPageImages.ElementAt(i).ImgUri, string.Empty);
                   bmp1 = null;
                    bmp1 = BitmapFactory.DecodeFile(uri, sampleSizeOptions);
                   Android.Graphics.Drawables.Drawable d = new BitmapDrawable(Resources, bmp1);
                    var width = d.IntrinsicWidth;
                    var heigth = d.IntrinsicHeight;
                    // The view size is the decoded bitmap's intrinsic size times the density. A
                    // 600×400 drawable at density 1.5 gets 900×600 px.
                    var rprms3 = new RelativeLayout.LayoutParams((int)(width * metrics.Density), (int)(heigth * metrics.Density));
                    rprms3.AddRule(LayoutRules.AlignParentRight);
                    img1.SetImageBitmap(bmp1);
                    Layimagenes.AddView(img1, rprms3);
                }
                boxContainer.AddView(Layimagenes);
                 
            }
            catch
            {
                // Any exception in the loop stops the images that remain and clears bmp1, but the
                // views added before it stay on screen.
                bmp1 = null;
            }

            // add content
            //primero es el titulo de te lo que vamos a leer
            foreach (SpContentBox item in this.lstcurrentPageSpContentBox)
            {
                //contenedor de los titulos
                var txtTitDescription = new TextView(this);
                //contenedor de los textos
                var txtDescription = new TextView(this);
                // Padding is in pixels here: 15 px above and below each paragraph, and 50 px above
                // each section title to separate the sections.
                txtDescription.SetPadding(0, 15, 0, 15);

                txtTitDescription.SetPadding(0, 50, 0, 0);
                txtTitDescription.TextSize = 26;
                txtTitDescription.SetTypeface(newFont, TypefaceStyle.Normal);
                txtDescription.TextSize = 20;
                txtDescription.SetTypeface(newFont, TypefaceStyle.Normal);
                txtTitDescription.SetTextColor(Color.Rgb(194, 33, 38));
                // The title is parsed with a null language, while the paragraph is parsed with
                // "Espanol".
                txtTitDescription.TextFormatted = Html.FromHtml(parser.ParseForSearch(item.Title, null), this, null);
                txtDescription.TextFormatted = Html.FromHtml(parser.ParseForSearch(item.ParagraphText, "Espanol"), this, null);
                EqBoxContainer.AddView(txtTitDescription);
                EqBoxContainer.AddView(txtDescription);

                try
                {
                    var img2 = new ImageView(this);
                    img2.SetPadding(0, 0, 0, 20);
                    var uri1 = parser.ParseForSearch(item.ImgUri1, string.Empty);
                    // The same options object was set to 2 in the image loop, so it is reset here
                    // to decode section images at full resolution.
                    sampleSizeOptions.InSampleSize = 1;
                    bmp1 = null;
                    bmp1 = BitmapFactory.DecodeFile(uri1, sampleSizeOptions);
                    img2.SetImageBitmap(bmp1);
                    // If the decode or the parser fails, only this section's image is skipped. Its
                    // title and text were added before the try, and the loop goes on to the next
                    // box.
                    EqBoxContainer.AddView(img2);
                }
                catch
                {

                }
            }

        }
        /// <summary>
        /// Renders a reflection page. The first text block comes first, then the page images
        /// stacked at full resolution, then a title and a paragraph for each regular content box.
        /// </summary>
        private void LoadReflex()
        {
            esconderBotones();
            DisplayMetrics metrics = Resources.DisplayMetrics;
            Typeface newFont = Typeface.CreateFromAsset(Assets, "frutiger-lt-45-light-1361546693.ttf");
            Typeface titleFont = Typeface.CreateFromAsset(Assets, "Impact.ttf");

            var LayContenido = FindViewById<RelativeLayout>(Resource.Id.idLayoutContenido);
            LayContenido.Visibility = ViewStates.Visible;
            var LyToolsColumn = FindViewById<RelativeLayout>(Resource.Id.lycToolsColumn);
            LyToolsColumn.Visibility = ViewStates.Visible;

            var EqBoxContainer = FindViewById<LinearLayout>(Resource.Id.layEquipBoxContainer);
            EqBoxContainer.RemoveAllViews();

            var AperturaIc = FindViewById<ImageView>(Resource.Id.preIntro_ic);
            AperturaIc.SetImageResource(Resource.Raw.pre_introduccion_superior);

            var AperturaTitle = FindViewById<TextView>(Resource.Id.txt_EquipBoxTitle);
            AperturaTitle.SetTypeface(titleFont, TypefaceStyle.Bold);
            AperturaTitle.Text = currentPageSettings.TitleLetter + currentPageSettings.PageTitle;

            var EquipoText = FindViewById<TextView>(Resource.Id.txtEpigrafe);
            EquipoText.SetTypeface(titleFont, TypefaceStyle.Normal);
            EquipoText.Text = currentPageSettings.Epigraph;

            BitmapFactory.Options sampleSizeOptions = new BitmapFactory.Options() { InSampleSize = 1 };

            var Titulo1 = new TextView(this);
            var TxtView1 = new TextView(this);

            // btn1 is turned red here after esconderBotones has run, which keeps it marked
            // whatever that call did to it.
            btn1.SetBackgroundColor(Color.Rgb(194, 33, 38));
            Titulo1.SetTypeface(newFont, TypefaceStyle.Bold);
            Titulo1.TextSize = 26;
            Titulo1.SetTextColor(Color.Rgb(194, 33, 38));
            Titulo1.Text = lstCurrentPageContentText.ElementAt(0).Title;

            EqBoxContainer.AddView(Titulo1);

            TxtView1.SetTypeface(newFont, TypefaceStyle.Normal);
            TxtView1.TextSize = 20;
            // The parser used here is not a local variable, unlike in LoadTaller and LoadEquipo.
            TxtView1.TextFormatted = Html.FromHtml(parser.ParseForSearch(this.lstCurrentPageContentText.ElementAt(0).ParagraphText, "Espanol"), this, null);
            TxtView1.SetPadding(0, 0, 0, 20);
            EqBoxContainer.AddView(TxtView1);

            try
            {

                // The images go straight into the box container below the intro text, in list
                // order. If one of them throws, the rest are skipped.
                foreach (var item in this.lstcurrentPageImages)
                {
                    var img1 = new ImageView(this);
                    var uri = parser.ParseForSearch(item.ImgUri, string.Empty);
                    bmp1 = null;
                    bmp1 = BitmapFactory.DecodeFile(uri, sampleSizeOptions);
                    img1.SetImageBitmap(bmp1);
                    EqBoxContainer.AddView(img1);
                }

            }
            catch
            {
                bmp1 = null;
            }
            //da formato a los contenidos, diferenciando el tipo de letra, y titulos

            foreach (RegContentBox item in this.lstCurrentPageRegContentBox)
            {
                var txtTitDescription = new TextView(this);
                var txtDescription = new TextView(this);
                txtDescription.SetPadding(0, 15, 0, 15);

                txtTitDescription.TextSize = 26;
                txtTitDescription.SetTypeface(newFont, TypefaceStyle.Normal);
                txtDescription.TextSize = 20;
                txtDescription.SetTypeface(newFont, TypefaceStyle.Normal);
                txtTitDescription.SetTextColor(Color.Rgb(194, 33, 38));
                txtTitDescription.TextFormatted = Html.FromHtml(parser.ParseForSearch(item.Title, null), this, null);
                txtDescription.TextFormatted = Html.FromHtml(parser.ParseForSearch(item.ParagraphText, "Espanol"), this, null);
                EqBoxContainer.AddView(txtTitDescription);
                EqBoxContainer.AddView(txtDescription);
            }
        }
    }
}
