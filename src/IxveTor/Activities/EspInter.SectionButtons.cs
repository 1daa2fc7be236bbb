/*
 * Builds the content for one of five section buttons on the current page, choosing what to show
 * from the button index and the page's PageStyle string. Most styles first clear the paginaDer
 * panel. They then add title, text and image views made during this call, filled from
 * lstcurrentPageSpContentBox, lstCurrentPageRegContentBox, lstCurrentPageContentText or
 * lstcurrentPageImages at the button's index. "Leo un texto" instead shows or hides one of four
 * note views that already live in the layout. Button background colours mark the chosen button.
 * Decoded bitmaps are kept in the bmp1 and bmp2 fields, so a later tap can recycle them before
 * decoding again.
 */
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using System.Net.Http;
using Newtonsoft.Json;
using LorraRio.Books;
using LorraRio.Books.BookModels;
using LorraRio.Helpers;
using IxveTor;

namespace IxveTor.Activities
{
    public partial class EspInter : Activity, Android.Text.Html.IImageGetter
    {
        /// <summary>
        /// Button is a zero-based index. Values 0 to 3 colour btn1 to btn4 and read entry 0 to 3 of
        /// the page lists; value 4 reads entry 4 and changes no button colour. Any other value, or
        /// a PageStyle no case lists, does nothing beyond the clearing step below. Entries are read
        /// with ElementAt, so a list shorter than index + 1 throws ArgumentOutOfRangeException.
        /// Where that read sits outside a try block, the exception leaves this method with whatever
        /// views were already added to the panel.
        /// </summary>
        void loadButtonFunction(int Button)
        {
            // Both fonts are loaded from the app's assets on every call. myFont sets most titles
            // and paragraphs in this method. myFont3 is applied only to the workshop subtitle
            // view. Titles built with titulo2 use the RegularFont field instead of either of
            // these.
            var myFont = Typeface.CreateFromAsset(Assets, "frutiger-lt-45-light-1361546693.ttf");
            var myFont3 = Typeface.CreateFromAsset(Assets, "Impact.ttf");
            // paginaDer comes from the inflated layout, so views added to it stay there until a
            // later call clears it. The local views created below are its only new children in
            // this call.
            LinearLayout paginaDer = FindViewById<LinearLayout>(Resource.Id.paginaDer);
            // op1Width and op1Height hold an image size before density scaling. Only the row
            // layouts of "Estudio la literatura" and "Produzco un texto" on button 0 set them,
            // each time to twice the drawable's intrinsic size.
            int op1Width = 0;
            int op1Height = 0;

            // The "Leo un texto" style leaves paginaDer as it is, because its cases only show or
            // hide note views held elsewhere in the layout. Every other style, "Leo un texto
            // (SUPERIOR)" included, empties the panel first. As a result each tap replaces the
            // whole panel instead of stacking new views under the previous tap's views.
            if (currentPageSettings.PageStyle == "Leo un texto")
            {

            }
            else
            {
                // The panel is emptied even when the matching case turns out to be empty, so a tap
                // on an unsupported button or style leaves a blank panel rather than the previous
                // content.
                paginaDer.RemoveAllViews();
            }

            // metrics.Density turns the unit sizes used below into pixels. For example, at Density
            // 2.0 the 300 unit text margin becomes 600 px, and an image whose drawable reports 320
            // wide is laid out 640 px wide.
            DisplayMetrics metrics = Resources.DisplayMetrics;

            // Holds parsed paragraph HTML. It is declared without a value, so any case that reads
            // it has to assign it first.
            string strLiteratura;

            // These views are created fresh on every call, so none of them carries state from a
            // previous tap; only the btn fields, bmp1 and bmp2 persist.
            TextView txtSubtitulo = new TextView(this);
            TextView txtTexto = new TextView(this);
            ImageView op1Imav = new ImageView(this);
            ImageView op2Imav = new ImageView(this);
            // columna2 is a RelativeLayout so that a text view and an image can share one row. The
            // image is pinned to the right edge with an AlignParentRight rule, while the text has
            // no rule and keeps a right margin that leaves room for the image.
            RelativeLayout columna2 = new RelativeLayout(this);
            TextView txtColumnaIzq = new TextView(this);
            ImageView columnaIzqImav = new ImageView(this);
            ImageView columnaDerImav = new ImageView(this);
            TextView titulo1 = new TextView(this);
            TextView titulo2 = new TextView(this);
            TextView txtImagenVertical = new TextView(this);

            // These four note views are looked up in the layout rather than created here, so their
            // visibility carries over from one call to the next. Each "Leo un texto" case toggles
            // exactly one of them, one per button.
            TextView txtSuperiorInterpretoElTexto = FindViewById<TextView>(Resource.Id.txtSuperiorInterpretoElTexto);
            TextView txtSuperiorLeoUnTexto = FindViewById<TextView>(Resource.Id.txtSuperiorLeoUnTexto);
            TextView txtInferiorLeoUnTexto = FindViewById<TextView>(Resource.Id.txtInferiorLeoUnTexto);
            TextView txtInferiorInterpretoElTexto = FindViewById<TextView>(Resource.Id.txtInferiorInterpretoElTexto);

            // Three sets of decode options are prepared. opcionesDeImagen and opcionesDeImagenCI
            // decode at full resolution with InSampleSize 1. opcionesDeImagenOP2 uses InSampleSize
            // 2, so a 1200×800 file decodes to a 600×400 bitmap, a quarter of the pixels.
            var opcionesDeImagen = new Android.Graphics.BitmapFactory.Options();
            opcionesDeImagen.InSampleSize = 1;
            var opcionesDeImagenOP2 = new Android.Graphics.BitmapFactory.Options();
            opcionesDeImagenOP2.InSampleSize = 2;
            opcionesDeImagenOP2.InScaled = true;

            var opcionesDeImagenCI = new Android.Graphics.BitmapFactory.Options();
            opcionesDeImagenCI.InSampleSize = 1;
            opcionesDeImagenCI.InScaled = true;

            // Shared layout params for titulo2 give it the parent's full width and a fixed height
            // of 60 raw pixels that Density does not scale. lp2 wraps the text column and only
            // gets its right margin in the "Estudio la literatura" cases.
            RelativeLayout.LayoutParams relativeParamsTitulo2 = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 60);
            RelativeLayout.LayoutParams lp2 = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);


            // The outer switch picks the button, and each inner switch matches PageStyle as an
            // exact, case-sensitive string. Spelling, accents, and the "(SUPERIOR)" or
            // "(Superior)" suffix must match the stored style for a case to run.
            switch (Button)
            {
                #region "Botón Uno"
                // Button 0 drives btn1 and reads entry 0 of whichever list its case uses.
                case 0:
                    switch (currentPageSettings.PageStyle)
                    {
                        #region Cancelado

                        // This case and every other case whose body is only break add nothing.
                        // Since the panel has already been cleared, a tap on one of these styles
                        // leaves it empty.
                        case "Apertura":
                            break;

                        case "Introduction":
                            break;

                        case "Apertura (SUPERIOR)":
                            break;

                        case "PreIntroduction":
                            break;

                        case "PreApertura":
                            break;

                        #endregion
                        
                        // PRODUCTO 1
                        case "Leo un texto":
                            // Each button checks its own note view, so a tap on one button does
                            // not change the state seen by a tap on any other button.
                            if (txtSuperiorInterpretoElTexto.Visibility != ViewStates.Visible)
                            {
                                // On show, the button turns red and the note is filled with entry
                                // 0's paragraph from lstCurrentPageRegContentBox, rendered as HTML
                                // at 15 sp. The text is rebuilt on every show, so a change to the
                                // list appears on the next toggle.
                                btn1.SetBackgroundColor(Color.Rgb(194, 33, 38));
                                txtSuperiorInterpretoElTexto.Visibility = ViewStates.Visible;
                                // Html.FromHtml gets this activity as its image getter, so any img
                                // tag in the parsed paragraph is resolved through the activity's
                                // own IImageGetter implementation. No tag handler is passed.
                                txtSuperiorInterpretoElTexto.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt(0).ParagraphText, "Espanol"), this, null);
                                txtSuperiorInterpretoElTexto.TextSize = 15;
                            }
                            else
                            {
                                // On hide, the button goes back to gray #a7a9ac and the note
                                // becomes Gone rather than Invisible, so it no longer takes any
                                // layout space.
                                btn1.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
                                txtSuperiorInterpretoElTexto.Visibility = ViewStates.Gone;



                            }
                            break;

                        // This runs the same toggle as "Leo un texto". The difference is that this
                        // style is not excluded from the clearing step, so paginaDer is emptied
                        // before the note is shown or hidden. Only button 0 toggles for this
                        // style; the other buttons' cases for it are empty.
                        case "Leo un texto (SUPERIOR)":
                            if (txtSuperiorInterpretoElTexto.Visibility != ViewStates.Visible)
                            {
                                btn1.SetBackgroundColor(Color.Rgb(194, 33, 38));
                                txtSuperiorInterpretoElTexto.Visibility = ViewStates.Visible;
                                txtSuperiorInterpretoElTexto.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt(0).ParagraphText, "Espanol"), this, null);
                                txtSuperiorInterpretoElTexto.TextSize = 15;
                            }
                            else
                            {
                                btn1.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
                                txtSuperiorInterpretoElTexto.Visibility = ViewStates.Gone;


                            }

                            break;


                        // PRODUCTO 2

                        case "Interpreto el texto":
                            // GrayOutBtn runs before the tapped button is coloured. Whatever it
                            // does to the buttons, btn1 therefore ends up with this product's
                            // green (65, 173, 73).
                            GrayOutBtn(); btn1.SetBackgroundColor(Color.Rgb(65, 173, 73));
                            txtSubtitulo.Text = lstcurrentPageSpContentBox.ElementAt(0).Title;
                            txtSubtitulo.TextSize = 30;
                            txtSubtitulo.SetTypeface(myFont, TypefaceStyle.Bold);
                            txtSubtitulo.SetTextColor(Color.Rgb(65, 173, 73));
                            // Views appear in paginaDer in the order they are added: the 30 sp
                            // green subtitle, then the 20 sp paragraph, then the image.
                            paginaDer.AddView(txtSubtitulo);

                            // The paragraph is parsed again for txtTexto on the next line, so
                            // ParseForSearch runs twice on the same text here.
                            strLiteratura = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ParagraphText, "Espanol");


                            txtTexto.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ParagraphText, "Espanol"), this, null);
                            txtTexto.TextSize = 20;

                            paginaDer.AddView(txtTexto);

                            // Everything from reading ImgUri1 to adding the view sits inside the
                            // try. A missing entry or a failed decode therefore leaves the
                            // subtitle and text in place, skips the image, and sets bmp1 to null.
                            try
                            {
                                // The image path goes through ParseForSearch with string.Empty
                                // before decoding, while paragraphs pass "Espanol".
                                string op1 = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ImgUri1, string.Empty);
                                // The old bitmap is recycled before the new decode so that its
                                // pixel memory is freed early. The image views this method
                                // attached earlier were removed by the clear at the top. bmp1 is
                                // set to null straight after, so a throw during decoding never
                                // leaves the field pointing at a recycled bitmap.
                                if (bmp1 != null)
                                {
                                    bmp1.Recycle();
                                }
                                bmp1 = null;
                                // When the file can't be decoded, DecodeFile returns null.
                                // SetImageBitmap then receives null, and an empty image view is
                                // still added to the panel.
                                bmp1 = BitmapFactory.DecodeFile(op1, opcionesDeImagen);
                                op1Imav.SetImageBitmap(bmp1);
                                paginaDer.AddView(op1Imav);
                            }
                            catch { bmp1 = null; }

                            break;

                        // The "(SUPERIOR)" variant repeats the base case line for line, so a
                        // change to one needs the same change here.
                        case "Interpreto el texto (SUPERIOR)":
                            GrayOutBtn(); btn1.SetBackgroundColor(Color.Rgb(65, 173, 73));
                            txtSubtitulo.Text = lstcurrentPageSpContentBox.ElementAt(0).Title;
                            txtSubtitulo.TextSize = 30;
                            txtSubtitulo.SetTypeface(myFont, TypefaceStyle.Bold);
                            txtSubtitulo.SetTextColor(Color.Rgb(65, 173, 73));
                            paginaDer.AddView(txtSubtitulo);

                            strLiteratura = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ParagraphText, "Espanol");


                            // Unlike the base case, the parsed text in strLiteratura is not reused
                            // here either; ParseForSearch is called again inline.
                            txtTexto.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ParagraphText, "Espanol"), this, null);
                            txtTexto.TextSize = 20;

                            paginaDer.AddView(txtTexto);

                            try
                            {
                                string op1 = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ImgUri1, string.Empty);
                                if (bmp1 != null)
                                {
                                    bmp1.Recycle();
                                }
                                bmp1 = null;
                                bmp1 = BitmapFactory.DecodeFile(op1, opcionesDeImagen);
                                op1Imav.SetImageBitmap(bmp1);
                                paginaDer.AddView(op1Imav);
                            }
                            catch { bmp1 = null; }
                            break;



                        // PRODUCTO 3
                        case "Estudio la literatura":
                            // This builds a title, then a row with text and an image, then a
                            // second image below. The title uses RegularFont in plum (164, 0, 70)
                            // and the shared relativeParamsTitulo2, so it spans the panel at 60 px
                            // high.
                            GrayOutBtn(); btn1.SetBackgroundColor(Color.Rgb(164, 0, 70));
                            titulo2.TextSize = 26;
                            titulo2.SetTypeface(RegularFont, TypefaceStyle.Bold);
                            titulo2.SetTextColor(Color.Rgb(164, 0, 70));
                            titulo2.Text = lstcurrentPageSpContentBox.ElementAt(0).Title;
                            paginaDer.AddView(titulo2, relativeParamsTitulo2);

                            // The text keeps a right margin of 300 × Density px so that the image
                            // pinned on the right has room; at Density 1.5 that is 450 px. The two
                            // stay apart only while op1Width is 300 or less, because the image's
                            // width is op1Width × Density.
                            lp2.SetMargins(0, 0, (int)(300 * metrics.Density), 0);
                            txtColumnaIzq.SetTypeface(myFont, TypefaceStyle.Normal);
                            txtColumnaIzq.TextSize = 20;
                            txtColumnaIzq.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ParagraphText, "Espanol"), this, null);

                            // ImgUri1 is decoded at half size with opcionesDeImagenOP2. This
                            // decode is not inside a try, so a failure here, or a missing entry 0,
                            // ends the method after the title has been added. The bitmap is
                            // assigned to bmp1 without recycling the previous one.
                            bmp1 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ImgUri1, null), opcionesDeImagenOP2);

                            // The BitmapDrawable is built only to read the image's intrinsic size
                            // as reported for this activity's Resources; it is never shown itself.
                            Drawable op21 = new BitmapDrawable(Resources, bmp1);
                            // Doubling the intrinsic size offsets the half-size decode. For
                            // example, a drawable that reports 200×150 gives op1Width 400 and
                            // op1Height 300, and at Density 2.0 the params become 800×600 px.
                            op1Width = op21.IntrinsicWidth * 2;
                            op1Height = op21.IntrinsicHeight * 2;
                            RelativeLayout.LayoutParams collumnaIzqImagenParams = new RelativeLayout.LayoutParams((int)(op1Width * metrics.Density), (int)(op1Height * metrics.Density));
                            // AlignParentRight pins the image to columna2's right edge. The text
                            // has no rule and sits at the top left, so both begin at the same top
                            // line.
                            collumnaIzqImagenParams.AddRule(LayoutRules.AlignParentRight);

                            columnaIzqImav.SetImageBitmap(bmp1);

                            columna2.AddView(txtColumnaIzq, lp2);
                            columna2.AddView(columnaIzqImav, collumnaIzqImagenParams);

                            // columna2 goes into paginaDer only after both children are in it,
                            // placing the row directly under the title.
                            paginaDer.AddView(columna2);

                            // ImgUri2 is decoded at full resolution into bmp2. It is also outside
                            // any try, so a failure here leaves the title and row on screen and
                            // stops before the second image.
                            bmp2 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ImgUri2, null), opcionesDeImagenCI);

                            Drawable columnaDerDraw = new BitmapDrawable(Resources, bmp2);
                            int columnaDerIW = columnaDerDraw.IntrinsicWidth;
                            int columnaDerIH = columnaDerDraw.IntrinsicHeight;
                            // The second image is laid out at intrinsic size × Density and
                            // stretched to exactly those bounds by FitXy. Its bottom margin of 100
                            // raw pixels is not scaled by Density.
                            RelativeLayout.LayoutParams collumnaDerImagenParams = new RelativeLayout.LayoutParams((int)(columnaDerIW * metrics.Density), (int)(columnaDerIH * metrics.Density));
                            collumnaDerImagenParams.SetMargins(0, 0, 0, 100);
                            columnaDerImav.SetImageBitmap(bmp2);
                            columnaDerImav.SetScaleType(ImageView.ScaleType.FitXy);
                            paginaDer.AddView(columnaDerImav, collumnaDerImagenParams);

                            break;

                        // This matches the base "Estudio la literatura" case apart from local
                        // variable names, and shares its margins, sizes and failure behaviour.
                        case "Estudio la literatura (SUPERIOR)":
                            GrayOutBtn(); btn1.SetBackgroundColor(Color.Rgb(164, 0, 70));
                            titulo2.TextSize = 26;
                            titulo2.SetTypeface(RegularFont, TypefaceStyle.Bold);
                            titulo2.SetTextColor(Color.Rgb(164, 0, 70));
                            titulo2.Text = lstcurrentPageSpContentBox.ElementAt(0).Title;
                            paginaDer.AddView(titulo2, relativeParamsTitulo2);

                            lp2.SetMargins(0, 0, (int)(300 * metrics.Density), 0);
                            txtColumnaIzq.SetTypeface(myFont, TypefaceStyle.Normal);
                            txtColumnaIzq.TextSize = 20;
                            txtColumnaIzq.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ParagraphText, "Espanol"), this, null);

                            bmp1 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ImgUri1, null), opcionesDeImagenOP2);

                            Drawable op22 = new BitmapDrawable(Resources, bmp1);
                            op1Width = op22.IntrinsicWidth * 2;
                            op1Height = op22.IntrinsicHeight * 2;
                            RelativeLayout.LayoutParams collumnaIzqImagenParamsSUP = new RelativeLayout.LayoutParams((int)(op1Width * metrics.Density), (int)(op1Height * metrics.Density));
                            collumnaIzqImagenParamsSUP.AddRule(LayoutRules.AlignParentRight);

                            columnaIzqImav.SetImageBitmap(bmp1);

                            columna2.AddView(txtColumnaIzq, lp2);
                            columna2.AddView(columnaIzqImav, collumnaIzqImagenParamsSUP);

                            paginaDer.AddView(columna2);

                            bmp2 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ImgUri2, null), opcionesDeImagenCI);

                            Drawable columnaDerSuperiorDrawable = new BitmapDrawable(Resources, bmp2);
                            int columnaDerSuperiorIntrinsicW = columnaDerSuperiorDrawable.IntrinsicWidth;
                            int columnaDerSuperiorIntrinsicH = columnaDerSuperiorDrawable.IntrinsicHeight;
                            RelativeLayout.LayoutParams collumnaDerImagenSuperiorParams = new RelativeLayout.LayoutParams((int)(columnaDerSuperiorIntrinsicW * metrics.Density), (int)(columnaDerSuperiorIntrinsicH * metrics.Density));
                            collumnaDerImagenSuperiorParams.SetMargins(0, 0, 0, 100);
                            columnaDerImav.SetImageBitmap(bmp2);
                            columnaDerImav.SetScaleType(ImageView.ScaleType.FitXy);
                            paginaDer.AddView(columnaDerImav, collumnaDerImagenSuperiorParams);

                            break;


                        // PRODUCTO 4
                        case "Razonamiento lexico en el uso":
                            // A plain title-and-text layout: titulo1 in myFont at 26 sp in teal
                            // (0, 158, 177), then the paragraph in txtImagenVertical at 20 sp. No
                            // image is loaded, so bmp1 and bmp2 stay as they are.
                            GrayOutBtn(); btn1.SetBackgroundColor(Color.Rgb(0, 158, 177));
                            titulo1.SetTypeface(myFont, TypefaceStyle.Bold);
                            titulo1.TextSize = 26;
                            titulo1.SetTextColor(Color.Rgb(0, 158, 177));
                            titulo1.Text = lstcurrentPageSpContentBox.ElementAt(0).Title;
                            paginaDer.AddView(titulo1);

                            txtImagenVertical.SetTypeface(myFont, TypefaceStyle.Normal);
                            txtImagenVertical.TextSize = 20;

                            txtImagenVertical.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ParagraphText, "Espanol"), this, null);
                            paginaDer.AddView(txtImagenVertical);
                            break;

                        // The same layout and colours as the base style, reading the same entry 0.
                        case "Razonamiento lexico en el uso (SUPERIOR)":
                            GrayOutBtn(); btn1.SetBackgroundColor(Color.Rgb(0, 158, 177));
                            titulo1.SetTypeface(myFont, TypefaceStyle.Bold);
                            titulo1.TextSize = 26;
                            titulo1.SetTextColor(Color.Rgb(0, 158, 177));
                            titulo1.Text = lstcurrentPageSpContentBox.ElementAt(0).Title;
                            paginaDer.AddView(titulo1);

                            txtImagenVertical.SetTypeface(myFont, TypefaceStyle.Normal);
                            txtImagenVertical.TextSize = 20;

                            txtImagenVertical.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ParagraphText, "Espanol"), this, null);
                            paginaDer.AddView(txtImagenVertical);
                            break;


                        // PRODUCTO 5
                        case "Ortografia en el uso":
                            // The same title-and-text layout with purple (142, 55, 146) on both
                            // the button and the title. No button has an "Ortografia en el uso
                            // (SUPERIOR)" case, so that style string leaves a cleared, empty
                            // panel.
                            GrayOutBtn();
                            btn1.SetBackgroundColor(Color.Rgb(142, 55, 146));
                            titulo1.SetTypeface(myFont, TypefaceStyle.Bold);
                            titulo1.TextSize = 26;
                            titulo1.SetTextColor(Color.Rgb(142, 55, 146));
                            titulo1.Text = lstcurrentPageSpContentBox.ElementAt(0).Title;
                            paginaDer.AddView(titulo1);

                            txtImagenVertical.SetTypeface(myFont, TypefaceStyle.Normal);
                            txtImagenVertical.TextSize = 20;

                            txtImagenVertical.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ParagraphText, "Espanol"), this, null);
                            paginaDer.AddView(txtImagenVertical);
                            break;


                        // PRODUCTO 6
                        case "Gramatica en el uso":
                            // The orange (247, 143, 30) version of the same title-and-text layout,
                            // also used by the "(SUPERIOR)" case below.
                            GrayOutBtn();
                            btn1.SetBackgroundColor(Color.Rgb(247, 143, 30));
                            titulo1.SetTypeface(myFont, TypefaceStyle.Bold);
                            titulo1.TextSize = 26;
                            titulo1.SetTextColor(Color.Rgb(247, 143, 30));
                            titulo1.Text = lstcurrentPageSpContentBox.ElementAt(0).Title;
                            paginaDer.AddView(titulo1);

                            txtImagenVertical.SetTypeface(myFont, TypefaceStyle.Normal);
                            txtImagenVertical.TextSize = 20;

                            txtImagenVertical.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ParagraphText, "Espanol"), this, null);
                            paginaDer.AddView(txtImagenVertical);
                            break;

                        case "Gramatica en el uso (SUPERIOR)":
                            GrayOutBtn();
                            btn1.SetBackgroundColor(Color.Rgb(247, 143, 30));
                            titulo1.SetTypeface(myFont, TypefaceStyle.Bold);
                            titulo1.TextSize = 26;
                            titulo1.SetTextColor(Color.Rgb(247, 143, 30));
                            titulo1.Text = lstcurrentPageSpContentBox.ElementAt(0).Title;
                            paginaDer.AddView(titulo1);

                            txtImagenVertical.SetTypeface(myFont, TypefaceStyle.Normal);
                            txtImagenVertical.TextSize = 20;

                            txtImagenVertical.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ParagraphText, "Espanol"), this, null);
                            paginaDer.AddView(txtImagenVertical);
                            break;

                            
                        // PRODUCTO 7
                        case "Produzco un texto":
                            // This rebuilds the "Estudio la literatura" row with its own params
                            // and options. The title is 60 px high, the text has a 300 × Density
                            // right margin, and the image is decoded at half size, then shown on
                            // the right at twice its intrinsic size × Density. No second image
                            // follows the row.
                            GrayOutBtn(); btn1.SetBackgroundColor(Color.Rgb(0, 158, 177));
                            titulo2.TextSize = 26;
                            titulo2.SetTypeface(RegularFont, TypefaceStyle.Bold);
                            titulo2.SetTextColor(Color.Rgb(0, 158, 177));
                            titulo2.Text = lstcurrentPageSpContentBox.ElementAt(0).Title;
                            RelativeLayout.LayoutParams relativeParamsTitulo22 = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 60);
                            paginaDer.AddView(titulo2, relativeParamsTitulo22);

                            RelativeLayout.LayoutParams lp22 = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

                            lp22.SetMargins(0, 0, (int)(300 * metrics.Density), 0);

                            // opcionesDeImagen23 has the same settings as opcionesDeImagenOP2:
                            // InSampleSize 2 halves each dimension of the decoded image.
                            var opcionesDeImagen23 = new Android.Graphics.BitmapFactory.Options();
                            opcionesDeImagen23.InSampleSize = 2;
                            opcionesDeImagen23.InScaled = true;

                            txtImagenVertical.SetTypeface(myFont, TypefaceStyle.Normal);
                            txtImagenVertical.TextSize = 20;
                            txtImagenVertical.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ParagraphText, "Espanol"), this, null);
                            // This decode is not inside a try. A failed read of ImgUri1 or a
                            // missing entry 0 ends the method after the title is added and before
                            // columna2 is.
                            bmp1 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ImgUri1, null), opcionesDeImagen23);

                            Drawable op2Draw3 = new BitmapDrawable(Resources, bmp1);
                            op1Width = op2Draw3.IntrinsicWidth * 2;
                            op1Height = op2Draw3.IntrinsicHeight * 2;
                            // Worked example: a drawable reporting 150×100 gives op1Width 300 and
                            // op1Height 200, and at Density 2.0 the image is laid out at 600×400
                            // px. That exactly fills the 600 px margin left beside the text.
                            RelativeLayout.LayoutParams relativeParams3 = new RelativeLayout.LayoutParams((int)(op1Width * metrics.Density), (int)(op1Height * metrics.Density));
                            relativeParams3.AddRule(LayoutRules.AlignParentRight);

                            op1Imav.SetImageBitmap(bmp1);

                            // The text and image go into columna2 rather than straight into
                            // paginaDer, so they share a row; only the row itself is added to the
                            // panel.
                            columna2.AddView(txtImagenVertical, lp22);
                            columna2.AddView(op1Imav, relativeParams3);

                            paginaDer.AddView(columna2);

                            break;



                        #region Exclusivos de SUPERIOR

                        // After GrayOutBtn, both btn3 and btn1 are set to red (194, 33, 38), so
                        // two buttons share the highlight after this tap. The header title and
                        // paragraph come from entry 0 of lstCurrentPageContentText, not from the
                        // content-box lists.
                        case "Nos comunicamos":
                            GrayOutBtn(); btn3.SetBackgroundColor(Color.Rgb(194, 33, 38));
                            // tit and tex are created here instead of reusing titulo1 and
                            // txtTexto. The result is the same, since each of them is new on every
                            // call.
                            TextView tit = new TextView(this);
                            TextView tex = new TextView(this);
                            btn1.SetBackgroundColor(Color.Rgb(194, 33, 38));
                            tit.SetTypeface(myFont, TypefaceStyle.Bold);
                            tit.TextSize = 26;
                            tit.SetTextColor(Color.Rgb(194, 33, 38));
                            tit.Text = lstCurrentPageContentText.ElementAt(0).Title;

                            paginaDer.AddView(tit);

                            tex.SetTypeface(myFont, TypefaceStyle.Normal);
                            tex.TextSize = 20;
                            tex.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, "Espanol"), this, null);
                            // 15 px of top and bottom padding separates the header paragraph from
                            // the first heading of the loop below.
                            tex.SetPadding(0, 15, 0, 15);
                            paginaDer.AddView(tex);

                            // One heading and one paragraph are added per entry of
                            // lstCurrentPageRegContentBox, in list order. An empty list leaves
                            // only the header and its text. Each entry gets new TextViews because
                            // a view can have only one parent.
                            foreach (var item in lstCurrentPageRegContentBox)
                            {
                                TextView txt10 = new TextView(this);
                                TextView texContenido = new TextView(this);
                                texContenido.SetPadding(0, 15, 0, 15);

                                txt10.TextSize = 26;
                                txt10.SetTypeface(myFont, TypefaceStyle.Normal);
                                texContenido.TextSize = 20;
                                texContenido.SetTypeface(myFont, TypefaceStyle.Normal);

                                txt10.SetTextColor(Color.Rgb(194, 33, 38));
                                // Titles are passed to ParseForSearch with null rather than
                                // "Espanol", and are still rendered as HTML, so markup in a title
                                // is formatted.
                                txt10.TextFormatted = Html.FromHtml(parser.ParseForSearch(item.Title, null), this, null);
                                texContenido.TextFormatted = Html.FromHtml(parser.ParseForSearch(item.ParagraphText, "Espanol"), this, null);
                                paginaDer.AddView(txt10);
                                paginaDer.AddView(texContenido);
                            }

                            break;

                        case "Nos comunicamos (SUPERIOR)":
                            break;

                        case "¡A reflexionar!":
                            break;

                        case "¡A reflexionar! (SUPERIOR)":
                            break;

                        // Instead of calling GrayOutBtn, this case sets all four button colours
                        // directly: btn1 green, the others gray. Each button's "Taller de Estudio
                        // Literario" case follows this pattern, with its own button in green.
                        case "Taller de Estudio Literario":
                            btn1.SetBackgroundColor(Color.Rgb(65, 173, 73));
                            btn2.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
                            btn3.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
                            btn4.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
                            // The subtitle is an existing layout view, so its text survives the
                            // clearing of paginaDer until another workshop tap replaces it. Button
                            // 0 fills it from currentPageSettings.Epigraph, while buttons 1 to 3
                            // use their entry's Title.
                            TextView subtituloTaller = FindViewById<TextView>(Resource.Id.txtSuperiorSubtituloTaller);
                            subtituloTaller.SetTypeface(myFont3, TypefaceStyle.Normal);
                            subtituloTaller.Text = currentPageSettings.Epigraph;
                            TextView txtSuperiorTextoTaller = new TextView(this);
                            txtSuperiorTextoTaller.TextSize = 24;
                            // The workshop paragraph is rendered at 24 sp, larger than the 20 sp
                            // body text of the product layouts.
                            string strBIla = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ParagraphText, "Espanol");

                            txtSuperiorTextoTaller.TextFormatted = Html.FromHtml(strBIla, this, null);

                            paginaDer.AddView(txtSuperiorTextoTaller);

                            ImageView iv88Taller = new ImageView(this);

                            // The image gets wrap-content LinearLayout params, with its gravity
                            // taken from MIN_FONTSIZE cast to GravityFlags.
                            LinearLayout.LayoutParams par88 = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                            par88.Gravity = (Android.Views.GravityFlags)MIN_FONTSIZE;
                            iv88Taller.SetScaleType(ImageView.ScaleType.FitXy);

                            opcionesDeImagen.InSampleSize = 1;
                            // As in the other image blocks, any failure inside this try leaves the
                            // text in the panel, skips the image, and sets bmp1 to null.
                            try
                            {
                                string strPRDPresentacion1 = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ImgUri1, string.Empty);
                                bmp1 = null;
                                bmp1 = BitmapFactory.DecodeFile(strPRDPresentacion1, opcionesDeImagen);
                                iv88Taller.SetImageBitmap(bmp1);
                                paginaDer.AddView(iv88Taller, par88);
                            }
                            catch { bmp1 = null; }

                            break;

                        case "Taller de Estudio Literario (Superior)":
                            break;

                        case "Técnicas de estudio":
                            break;

                        case "Tecnica de estudio":
                            break;

                        case "Conjugacion de verbos":
                            break;

                        case "Al dia con la RAE":
                            break;

                        case "RAE":
                            break;

                        case "Mas lecturas":
                            break;

                        case "¡A trabajar en equipo!":
                            break;

                        // A teal title-and-text layout, read from entry 0 of
                        // lstCurrentPageContentText rather than the content boxes. For this style
                        // buttons 0 to 2 show content, while buttons 3 and 4 show nothing.
                        case "Actividades finales":
                            GrayOutBtn(); btn1.SetBackgroundColor(Color.Rgb(0, 158, 177));
                            titulo1.SetTypeface(myFont, TypefaceStyle.Bold);
                            titulo1.TextSize = 26;
                            titulo1.SetTextColor(Color.Rgb(0, 158, 177));
                            titulo1.Text = lstCurrentPageContentText.ElementAt(0).Title;
                            paginaDer.AddView(titulo1);

                            txtImagenVertical.SetTypeface(myFont, TypefaceStyle.Normal);
                            txtImagenVertical.TextSize = 20;

                            txtImagenVertical.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, "Espanol"), this, null);
                            paginaDer.AddView(txtImagenVertical);
                            break;

                        #endregion
                    }
                    break;
                #endregion

                #region "Botón Dos"
                // Button 1 mirrors button 0, using entry 1 of each list and btn2 as the coloured
                // button. Several styles that fill the panel for button 0 are empty here, among
                // them "Nos comunicamos" and "Leo un texto (SUPERIOR)".
                case 1:
                    switch (currentPageSettings.PageStyle)
                    {
                        #region Loose
                        case "Apertura":
                            break;

                        case "Introduction":
                            break;

                        case "Apertura (SUPERIOR)":
                            break;

                        case "PreIntroduction":
                            break;

                        case "PreApertura":
                            break;
                        #endregion

                        // PRODUCTO 1
                        case "Leo un texto":
                            // Toggles txtSuperiorLeoUnTexto with entry 1 of
                            // lstCurrentPageRegContentBox. The red and gray states behave as for
                            // button 0, and only this button's note changes.
                            if (txtSuperiorLeoUnTexto.Visibility != ViewStates.Visible)
                            {
                                btn2.SetBackgroundColor(Color.Rgb(194, 33, 38));
                                txtSuperiorLeoUnTexto.Visibility = ViewStates.Visible;
                                txtSuperiorLeoUnTexto.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt(1).ParagraphText, "Espanol"), this, null);
                                txtSuperiorLeoUnTexto.TextSize = 15;
                            }
                            else
                            {
                                btn2.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
                                txtSuperiorLeoUnTexto.Visibility = ViewStates.Gone;



                            }
                            break;

                        case "Leo un texto (SUPERIOR)":
                            break;


                        // PRODUCTO 2

                        case "Interpreto el texto":
                            // The same subtitle, text and image sequence as button 0, filled from
                            // entry 1.
                            GrayOutBtn(); btn2.SetBackgroundColor(Color.Rgb(65, 173, 73));
                            txtSubtitulo.Text = lstcurrentPageSpContentBox.ElementAt(1).Title;
                            txtSubtitulo.TextSize = 30;
                            txtSubtitulo.SetTypeface(myFont, TypefaceStyle.Bold);
                            txtSubtitulo.SetTextColor(Color.Rgb(65, 173, 73));
                            paginaDer.AddView(txtSubtitulo);

                            // Here the parsed paragraph is stored in strLiteratura and handed
                            // straight to Html.FromHtml, so ParseForSearch runs only once for the
                            // text.
                            strLiteratura = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(1).ParagraphText, "Espanol");
                            txtTexto.TextFormatted = Html.FromHtml(strLiteratura, this, null);
                            txtTexto.TextSize = 20;
                            paginaDer.AddView(txtTexto);

                            try
                            {
                                // The image block matches button 0's: it recycles the old bmp1,
                                // decodes ImgUri1 of entry 1 at full resolution, and on any
                                // failure skips the image and sets bmp1 to null.
                                string op1 = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(1).ImgUri1, string.Empty);
                                if (bmp1 != null)
                                {
                                    bmp1.Recycle();
                                }
                                bmp1 = null;
                                bmp1 = BitmapFactory.DecodeFile(op1, opcionesDeImagen);
                                op1Imav.SetImageBitmap(bmp1);

                                paginaDer.AddView(op1Imav);

                            }
                            catch { bmp1 = null; }
                            break;

                        case "Interpreto el texto (SUPERIOR)":
                            GrayOutBtn(); btn2.SetBackgroundColor(Color.Rgb(65, 173, 73));
                            txtSubtitulo.Text = lstcurrentPageSpContentBox.ElementAt(1).Title;
                            txtSubtitulo.TextSize = 30;
                            txtSubtitulo.SetTypeface(myFont, TypefaceStyle.Bold);
                            txtSubtitulo.SetTextColor(Color.Rgb(65, 173, 73));
                            paginaDer.AddView(txtSubtitulo);

                            strLiteratura = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(1).ParagraphText, "Espanol");
                            txtTexto.TextFormatted = Html.FromHtml(strLiteratura, this, null);
                            txtTexto.TextSize = 20;
                            paginaDer.AddView(txtTexto);

                            try
                            {
                                string op1 = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(1).ImgUri1, string.Empty);
                                if (bmp1 != null)
                                {
                                    bmp1.Recycle();
                                }
                                bmp1 = null;
                                bmp1 = BitmapFactory.DecodeFile(op1, opcionesDeImagen);
                                op1Imav.SetImageBitmap(bmp1);
                                paginaDer.AddView(op1Imav);

                            }
                            catch { bmp1 = null; }

                            break;


                        // PRODUCTO 3
                        case "Estudio la literatura":
                            // Unlike button 0, this case builds no row and loads no images. The
                            // paragraph goes straight into paginaDer under the title, and bmp1 and
                            // bmp2 are left untouched.
                            GrayOutBtn();
                            btn2.SetBackgroundColor(Color.Rgb(164, 0, 70));
                            titulo2.TextSize = 26;
                            titulo2.SetTypeface(RegularFont, TypefaceStyle.Bold);
                            titulo2.SetTextColor(Color.Rgb(164, 0, 70));
                            titulo2.Text = lstcurrentPageSpContentBox.ElementAt(1).Title;
                            paginaDer.AddView(titulo2, relativeParamsTitulo2);

                            txtColumnaIzq.SetTypeface(myFont, TypefaceStyle.Normal);
                            txtColumnaIzq.TextSize = 20;
                            txtColumnaIzq.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(1).ParagraphText, "Espanol"), this, null);
                            // txtColumnaIzq is added without lp2, so it takes default LinearLayout
                            // sizing and has no right margin.
                            paginaDer.AddView(txtColumnaIzq);
                            break;

                        case "Estudio la literatura (SUPERIOR)":
                            GrayOutBtn();
                            btn2.SetBackgroundColor(Color.Rgb(164, 0, 70));
                            titulo2.TextSize = 26;
                            titulo2.SetTypeface(RegularFont, TypefaceStyle.Bold);
                            titulo2.SetTextColor(Color.Rgb(164, 0, 70));
                            titulo2.Text = lstcurrentPageSpContentBox.ElementAt(1).Title;
                            paginaDer.AddView(titulo2, relativeParamsTitulo2);

                            txtColumnaIzq.SetTypeface(myFont, TypefaceStyle.Normal);
                            txtColumnaIzq.TextSize = 20;
                            txtColumnaIzq.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(1).ParagraphText, "Espanol"), this, null);
                            paginaDer.AddView(txtColumnaIzq);
                            break;


                        // PRODUCTO 4
                        case "Razonamiento lexico en el uso":
                            // The same title-and-text layout as button 0 for this style, filled
                            // from entry 1.
                            GrayOutBtn();
                            btn2.SetBackgroundColor(Color.Rgb(0, 157, 177));
                            titulo1.SetTypeface(myFont, TypefaceStyle.Bold);
                            titulo1.TextSize = 26;
                            titulo1.SetTextColor(Color.Rgb(0, 158, 177));
                            titulo1.Text = lstcurrentPageSpContentBox.ElementAt(1).Title;
                            paginaDer.AddView(titulo1);

                            txtImagenVertical.SetTypeface(myFont, TypefaceStyle.Normal);
                            txtImagenVertical.TextSize = 20;

                            txtImagenVertical.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(1).ParagraphText, "Espanol"), this, null);
                            paginaDer.AddView(txtImagenVertical);

                            break;

                        case "Razonamiento lexico en el uso (SUPERIOR)":
                            GrayOutBtn();
                            btn2.SetBackgroundColor(Color.Rgb(0, 157, 177));
                            titulo1.SetTypeface(myFont, TypefaceStyle.Bold);
                            titulo1.TextSize = 26;
                            titulo1.SetTextColor(Color.Rgb(0, 158, 177));
                            titulo1.Text = lstcurrentPageSpContentBox.ElementAt(1).Title;
                            paginaDer.AddView(titulo1);

                            txtImagenVertical.SetTypeface(myFont, TypefaceStyle.Normal);
                            txtImagenVertical.TextSize = 20;

                            txtImagenVertical.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(1).ParagraphText, "Espanol"), this, null);
                            paginaDer.AddView(txtImagenVertical);

                            break;


                        // PRODUCTO 5
                        case "Ortografia en el uso":
                            // The purple title-and-text layout, filled from entry 1.
                            GrayOutBtn(); btn2.SetBackgroundColor(Color.Rgb(142, 55, 146));
                            titulo1.SetTypeface(myFont, TypefaceStyle.Bold);
                            titulo1.TextSize = 26;
                            titulo1.SetTextColor(Color.Rgb(142, 55, 146));
                            titulo1.Text = lstcurrentPageSpContentBox.ElementAt(1).Title;
                            paginaDer.AddView(titulo1);

                            txtImagenVertical.SetTypeface(myFont, TypefaceStyle.Normal);
                            txtImagenVertical.TextSize = 20;

                            txtImagenVertical.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(1).ParagraphText, "Espanol"), this, null);
                            paginaDer.AddView(txtImagenVertical);
                            break;


                        // PRODUCTO 6
                        case "Gramatica en el uso":
                            GrayOutBtn();
                            btn2.SetBackgroundColor(Color.Rgb(247, 143, 30));
                            titulo1.SetTypeface(myFont, TypefaceStyle.Bold);
                            titulo1.TextSize = 26;
                            titulo1.Text = lstcurrentPageSpContentBox.ElementAt(1).Title;
                            titulo1.SetTextColor(Color.Rgb(247, 143, 30));
                            paginaDer.AddView(titulo1);

                            // No typeface is set on txtImagenVertical in this case, so the
                            // paragraph uses the TextView's default typeface while the title uses
                            // myFont.
                            txtImagenVertical.TextSize = 20;

                            txtImagenVertical.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(1).ParagraphText, "Espanol"), this, null);
                            paginaDer.AddView(txtImagenVertical);
                            break;

                        // Matches the base "Gramatica en el uso" case for button 1, including the
                        // paragraph left in the default typeface.
                        case "Gramatica en el uso (SUPERIOR)":
                            GrayOutBtn();
                            btn2.SetBackgroundColor(Color.Rgb(247, 143, 30));
                            titulo1.SetTypeface(myFont, TypefaceStyle.Bold);
                            titulo1.TextSize = 26;
                            titulo1.Text = lstcurrentPageSpContentBox.ElementAt(1).Title;
                            titulo1.SetTextColor(Color.Rgb(247, 143, 30));
                            paginaDer.AddView(titulo1);

                            txtImagenVertical.TextSize = 20;

                            txtImagenVertical.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(1).ParagraphText, "Espanol"), this, null);
                            paginaDer.AddView(txtImagenVertical);
                            break;
                            

                        // PRODUCTO 7
                        case "Produzco un texto":
                            // Button 0 builds a row with an image for this style, but this case
                            // shows only entry 1's title and paragraph. As in the "Gramatica"
                            // cases above, no typeface is set on the paragraph.
                            GrayOutBtn();
                            btn2.SetBackgroundColor(Color.Rgb(0, 158, 177));
                            titulo1.SetTypeface(myFont, TypefaceStyle.Bold);
                            titulo1.TextSize = 26;
                            titulo1.Text = lstcurrentPageSpContentBox.ElementAt(1).Title;
                            titulo1.SetTextColor(Color.Rgb(0, 158, 177));
                            paginaDer.AddView(titulo1);

                            txtImagenVertical.TextSize = 20;

                            txtImagenVertical.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(1).ParagraphText, "Espanol"), this, null);
                            paginaDer.AddView(txtImagenVertical);
                            break;


                        // SUPERIOR LOOSE 
                        case "Nos comunicamos":
                            break;

                        case "Nos comunicamos (SUPERIOR)":
                            break;

                        case "¡A reflexionar!":
                            break;

                        case "¡A reflexionar! (SUPERIOR)":
                            break;

                        // Button 1's workshop panel: btn2 green, the rest gray, and the subtitle
                        // view takes entry 1's Title. The paragraph and image come from entry 1 as
                        // well.
                        case "Taller de Estudio Literario":
                            btn1.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
                            btn2.SetBackgroundColor(Color.Rgb(65, 173, 73));
                            btn3.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
                            btn4.SetBackgroundColor(Color.ParseColor("#a7a9ac"));

                            TextView subtituloTaller = FindViewById<TextView>(Resource.Id.txtSuperiorSubtituloTaller);
                            subtituloTaller.SetTypeface(myFont3, TypefaceStyle.Normal);
                            subtituloTaller.Text = lstcurrentPageSpContentBox.ElementAt(1).Title;

                            TextView txtSuperiorTextoTaller = new TextView(this);
                            txtSuperiorTextoTaller.TextSize = 24;
                            string strBIla = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(1).ParagraphText, "Espanol");

                            txtSuperiorTextoTaller.TextFormatted = Html.FromHtml(strBIla, this, null);

                            paginaDer.AddView(txtSuperiorTextoTaller);

                            ImageView iv88Taller = new ImageView(this);

                            LinearLayout.LayoutParams par88 = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                            par88.Gravity = (Android.Views.GravityFlags)MIN_FONTSIZE;
                            iv88Taller.SetScaleType(ImageView.ScaleType.FitXy);

                            opcionesDeImagen.InSampleSize = 1;
                            try
                            {
                                string strPRDPresentacion1 = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(1).ImgUri1, string.Empty);
                                bmp1 = null;
                                bmp1 = BitmapFactory.DecodeFile(strPRDPresentacion1, opcionesDeImagen);
                                iv88Taller.SetImageBitmap(bmp1);
                                paginaDer.AddView(iv88Taller, par88);
                            }
                            catch { bmp1 = null; }
                            break;

                        case "Taller de Estudio Literario (Superior)":
                            break;

                        case "Técnicas de estudio":
                            break;

                        case "Tecnica de estudio":
                            break;

                        case "Conjugacion de verbos":
                            break;

                        case "Al dia con la RAE":
                            break;

                        case "RAE":
                            break;

                        case "Mas lecturas":
                            break;

                        case "¡A trabajar en equipo!":
                            break;

                        case "Actividades finales":
                            GrayOutBtn();
                            btn2.SetBackgroundColor(Color.Rgb(0, 157, 177));
                            titulo1.SetTypeface(myFont, TypefaceStyle.Bold);
                            titulo1.TextSize = 26;
                            titulo1.Text = lstCurrentPageContentText.ElementAt(1).Title;
                            titulo1.SetTextColor(Color.Rgb(0, 158, 177));
                            paginaDer.AddView(titulo1);

                            txtImagenVertical.SetTypeface(myFont, TypefaceStyle.Normal);
                            txtImagenVertical.TextSize = 20;

                            txtImagenVertical.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageContentText.ElementAt(1).ParagraphText, "Espanol"), this, null);
                            paginaDer.AddView(txtImagenVertical);
                            break;
                    }
                    break;
                #endregion

                #region "Botón Tres"
                // Button 2 uses entry 2 of each list and btn3. Its "Estudio la literatura" cases
                // are empty, and "Produzco un texto" lists the regular content boxes instead of
                // using a content-box entry.
                case 2:
                    switch (currentPageSettings.PageStyle)
                    {
                        #region Loose
                        case "Apertura":
                            break;

                        case "Introduction":
                            break;

                        case "Apertura (SUPERIOR)":
                            break;

                        case "PreIntroduction":
                            break;

                        case "PreApertura":
                            break;

                        #endregion
                        // PRODUCTO 1
                        case "Leo un texto":
                            // Toggles txtInferiorLeoUnTexto with entry 2 of
                            // lstCurrentPageRegContentBox, independently of the other three notes.
                            if (txtInferiorLeoUnTexto.Visibility != ViewStates.Visible)
                            {
                                btn3.SetBackgroundColor(Color.Rgb(194, 33, 38));
                                txtInferiorLeoUnTexto.Visibility = ViewStates.Visible;
                                txtInferiorLeoUnTexto.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt(2).ParagraphText, "Espanol"), this, null);
                                txtInferiorLeoUnTexto.TextSize = 15;
                            }
                            else
                            {
                                btn3.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
                                txtInferiorLeoUnTexto.Visibility = ViewStates.Gone;



                            }
                            break;

                        case "Leo un texto (SUPERIOR)":
                            break;


                        // PRODUCTO 2

                        case "Interpreto el texto":
                            // The subtitle, text and image sequence filled from entry 2. Here
                            // ParseForSearch runs once, inline, for the paragraph.
                            GrayOutBtn(); btn3.SetBackgroundColor(Color.Rgb(65, 173, 73));
                            txtSubtitulo.Text = lstcurrentPageSpContentBox.ElementAt(2).Title;
                            txtSubtitulo.TextSize = 30;
                            txtSubtitulo.SetTypeface(myFont, TypefaceStyle.Bold);
                            txtSubtitulo.SetTextColor(Color.Rgb(65, 173, 73));
                            paginaDer.AddView(txtSubtitulo);

                            txtTexto.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(2).ParagraphText, "Espanol"), this, null);
                            txtTexto.TextSize = 20;
                            paginaDer.AddView(txtTexto);

                            try
                            {
                                // As for the other buttons, the old bmp1 is recycled and the field
                                // is set to null before the decode, and any failure inside the try
                                // skips only the image.
                                string op1 = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(2).ImgUri1, string.Empty);
                                if (bmp1 != null)
                                {
                                    bmp1.Recycle();
                                }
                                bmp1 = null;
                                bmp1 = BitmapFactory.DecodeFile(op1, opcionesDeImagen);
                                op1Imav.SetImageBitmap(bmp1);
                                paginaDer.AddView(op1Imav);

                            }
                            catch { bmp1 = null; }

                            break;

                        case "Interpreto el texto (SUPERIOR)":
                            GrayOutBtn(); btn3.SetBackgroundColor(Color.Rgb(65, 173, 73));
                            txtSubtitulo.Text = lstcurrentPageSpContentBox.ElementAt(2).Title;
                            txtSubtitulo.TextSize = 30;
                            txtSubtitulo.SetTypeface(myFont, TypefaceStyle.Bold);
                            txtSubtitulo.SetTextColor(Color.Rgb(65, 173, 73));
                            paginaDer.AddView(txtSubtitulo);

                            txtTexto.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(2).ParagraphText, "Espanol"), this, null);
                            txtTexto.TextSize = 20;
                            paginaDer.AddView(txtTexto);

                            try
                            {
                                string op1 = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(2).ImgUri1, string.Empty);
                                if (bmp1 != null)
                                {
                                    bmp1.Recycle();
                                }
                                bmp1 = null;
                                bmp1 = BitmapFactory.DecodeFile(op1, opcionesDeImagen);
                                op1Imav.SetImageBitmap(bmp1);
                                paginaDer.AddView(op1Imav);

                            }
                            catch { bmp1 = null; }
                            break;


                        // PRODUCTO 3
                        case "Estudio la literatura":
                            break;

                        case "Estudio la literatura (SUPERIOR)":
                            break;


                        // PRODUCTO 4
                        case "Razonamiento lexico en el uso":
                            // The teal title-and-text layout, filled from entry 2.
                            GrayOutBtn();
                            btn3.SetBackgroundColor(Color.Rgb(0, 158, 177));
                            titulo1.SetTypeface(myFont, TypefaceStyle.Bold);
                            titulo1.TextSize = 26;
                            titulo1.SetTextColor(Color.Rgb(0, 158, 177));
                            titulo1.Text = lstcurrentPageSpContentBox.ElementAt(2).Title;

                            paginaDer.AddView(titulo1);

                            txtImagenVertical.SetTypeface(myFont, TypefaceStyle.Normal);
                            txtImagenVertical.TextSize = 20;

                            txtImagenVertical.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(2).ParagraphText, "Espanol"), this, null);
                            paginaDer.AddView(txtImagenVertical);
                            break;

                        case "Razonamiento lexico en el uso (SUPERIOR)":
                            GrayOutBtn();
                            btn3.SetBackgroundColor(Color.Rgb(0, 158, 177));
                            titulo1.SetTypeface(myFont, TypefaceStyle.Bold);
                            titulo1.TextSize = 26;
                            titulo1.SetTextColor(Color.Rgb(0, 158, 177));
                            titulo1.Text = lstcurrentPageSpContentBox.ElementAt(2).Title;

                            paginaDer.AddView(titulo1);

                            txtImagenVertical.SetTypeface(myFont, TypefaceStyle.Normal);
                            txtImagenVertical.TextSize = 20;

                            txtImagenVertical.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(2).ParagraphText, "Espanol"), this, null);
                            paginaDer.AddView(txtImagenVertical);
                            break;


                        // PRODUCTO 5
                        case "Ortografia en el uso":
                            // The purple title-and-text layout, filled from entry 2.
                            GrayOutBtn();
                            btn3.SetBackgroundColor(Color.Rgb(142, 55, 146));
                            titulo1.SetTypeface(myFont, TypefaceStyle.Bold);
                            titulo1.TextSize = 26;
                            titulo1.SetTextColor(Color.Rgb(142, 55, 146));
                            titulo1.Text = lstcurrentPageSpContentBox.ElementAt(2).Title;

                            paginaDer.AddView(titulo1);

                            txtImagenVertical.SetTypeface(myFont, TypefaceStyle.Normal);
                            txtImagenVertical.TextSize = 20;

                            txtImagenVertical.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(2).ParagraphText, "Espanol"), this, null);
                            paginaDer.AddView(txtImagenVertical);
                            break;


                        // PRODUCTO 6
                        case "Gramatica en el uso":
                            // The orange title-and-text layout, filled from entry 2. Unlike button
                            // 1, a typeface is set on the paragraph.
                            GrayOutBtn();
                            btn3.SetBackgroundColor(Color.Rgb(247, 143, 30));

                            titulo1.SetTypeface(myFont, TypefaceStyle.Bold);
                            titulo1.TextSize = 26;
                            titulo1.SetTextColor(Color.Rgb(247, 143, 30));
                            titulo1.Text = lstcurrentPageSpContentBox.ElementAt(2).Title;
                            paginaDer.AddView(titulo1);

                            txtImagenVertical.SetTypeface(myFont, TypefaceStyle.Normal);
                            txtImagenVertical.TextSize = 20;

                            txtImagenVertical.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(2).ParagraphText, "Espanol"), this, null);
                            paginaDer.AddView(txtImagenVertical);
                            break;

                        case "Gramatica en el uso (SUPERIOR)":
                            GrayOutBtn();
                            btn3.SetBackgroundColor(Color.Rgb(247, 143, 30));

                            titulo1.SetTypeface(myFont, TypefaceStyle.Bold);
                            titulo1.TextSize = 26;
                            titulo1.SetTextColor(Color.Rgb(247, 143, 30));
                            titulo1.Text = lstcurrentPageSpContentBox.ElementAt(2).Title;
                            paginaDer.AddView(titulo1);

                            txtImagenVertical.SetTypeface(myFont, TypefaceStyle.Normal);
                            txtImagenVertical.TextSize = 20;

                            txtImagenVertical.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(2).ParagraphText, "Espanol"), this, null);
                            paginaDer.AddView(txtImagenVertical);
                            break;

                            
                        // PRODUCTO 7
                        case "Produzco un texto":
                            // For this style, button 2 ignores the content boxes and lists every
                            // entry of lstCurrentPageRegContentBox as a teal 26 sp heading over a
                            // 20 sp paragraph, with no header block. An empty list leaves the
                            // panel empty after the clear.
                            GrayOutBtn(); btn3.SetBackgroundColor(Color.Rgb(0, 158, 177));
                            foreach (var item in lstCurrentPageRegContentBox)
                            {
                                TextView txt10 = new TextView(this);
                                TextView texContenido = new TextView(this);
                                texContenido.SetPadding(0, 15, 0, 15);
                                txt10.TextSize = 26;
                                txt10.SetTypeface(myFont, TypefaceStyle.Normal);
                                texContenido.TextSize = 20;
                                texContenido.SetTypeface(myFont, TypefaceStyle.Normal);

                                txt10.SetTextColor(Color.Rgb(0, 158, 177));
                                // As in "Nos comunicamos", titles go through ParseForSearch with
                                // null and paragraphs with "Espanol", and both are rendered as
                                // HTML.
                                txt10.TextFormatted = Html.FromHtml(parser.ParseForSearch(item.Title, null), this, null);
                                texContenido.TextFormatted = Html.FromHtml(parser.ParseForSearch(item.ParagraphText, "Espanol"), this, null);
                                paginaDer.AddView(txt10);
                                paginaDer.AddView(texContenido);
                            }
                            break;


                        // SUPERIOR LOOSE 
                        case "Nos comunicamos":
                            break;

                        case "Nos comunicamos (SUPERIOR)":
                            break;

                        case "¡A reflexionar!":
                            break;

                        case "¡A reflexionar! (SUPERIOR)":
                            break;

                        // Button 2's workshop panel: btn3 green, the rest gray, with subtitle,
                        // paragraph and image all taken from entry 2.
                        case "Taller de Estudio Literario":
                            btn1.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
                            btn2.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
                            btn3.SetBackgroundColor(Color.Rgb(65, 173, 73));
                            btn4.SetBackgroundColor(Color.ParseColor("#a7a9ac"));

                            TextView subtituloTaller = FindViewById<TextView>(Resource.Id.txtSuperiorSubtituloTaller);
                            subtituloTaller.SetTypeface(myFont3, TypefaceStyle.Normal);
                            subtituloTaller.Text = lstcurrentPageSpContentBox.ElementAt(2).Title;

                            TextView txtSuperiorTextoTaller = new TextView(this);
                            txtSuperiorTextoTaller.TextSize = 24;
                            string strBIla = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(2).ParagraphText, "Espanol");

                            txtSuperiorTextoTaller.TextFormatted = Html.FromHtml(strBIla, this, null);

                            paginaDer.AddView(txtSuperiorTextoTaller);

                            ImageView iv88Taller = new ImageView(this);

                            LinearLayout.LayoutParams par88 = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                            par88.Gravity = (Android.Views.GravityFlags)MIN_FONTSIZE;
                            iv88Taller.SetScaleType(ImageView.ScaleType.FitXy);

                            opcionesDeImagen.InSampleSize = 1;
                            try
                            {
                                string strPRDPresentacion1 = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(2).ImgUri1, string.Empty);
                                bmp1 = null;
                                bmp1 = BitmapFactory.DecodeFile(strPRDPresentacion1, opcionesDeImagen);
                                iv88Taller.SetImageBitmap(bmp1);
                                paginaDer.AddView(iv88Taller, par88);
                            }
                            catch { bmp1 = null; }
                            break;

                        case "Taller de Estudio Literario (Superior)":
                            break;

                        case "Técnicas de estudio":
                            break;

                        case "Tecnica de estudio":
                            break;

                        case "Conjugacion de verbos":
                            break;

                        case "Al dia con la RAE":
                            break;

                        case "RAE":
                            break;

                        case "Mas lecturas":
                            break;

                        case "¡A trabajar en equipo!":
                            break;

                        // Reads entry 2 of lstCurrentPageContentText, so that list needs at least
                        // three entries for this tap.
                        case "Actividades finales":
                            GrayOutBtn();
                            btn3.SetBackgroundColor(Color.Rgb(0, 158, 177));
                            titulo1.SetTypeface(myFont, TypefaceStyle.Bold);
                            titulo1.TextSize = 26;
                            titulo1.SetTextColor(Color.Rgb(0, 158, 177));
                            titulo1.Text = lstCurrentPageContentText.ElementAt(2).Title;


                            paginaDer.AddView(titulo1);

                            txtImagenVertical.SetTypeface(myFont, TypefaceStyle.Normal);
                            txtImagenVertical.TextSize = 20;

                            txtImagenVertical.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageContentText.ElementAt(2).ParagraphText, "Espanol"), this, null);
                            paginaDer.AddView(txtImagenVertical);
                            break;
                    }
                    break;
                #endregion

                #region "Botón Cuatro"
                // Button 3 uses entry 3 and btn4. Its "Razonamiento" and "Ortografia" cases also
                // add an image from lstcurrentPageImages, and most other styles are empty.
                case 3:
                    switch (currentPageSettings.PageStyle)
                    {
                        #region Loose
                        case "Apertura":
                            break;

                        case "Introduction":
                            break;

                        case "Apertura (SUPERIOR)":
                            break;

                        case "PreIntroduction":
                            break;

                        case "PreApertura":
                            break;

                        #endregion

                        // PRODUCTO 1
                        case "Leo un texto":
                            // Toggles txtInferiorInterpretoElTexto with entry 3 of
                            // lstCurrentPageRegContentBox.
                            if (txtInferiorInterpretoElTexto.Visibility != ViewStates.Visible)
                            {
                                btn4.SetBackgroundColor(Color.Rgb(194, 33, 38));
                                txtInferiorInterpretoElTexto.Visibility = ViewStates.Visible;
                                txtInferiorInterpretoElTexto.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt(3).ParagraphText, "Espanol"), this, null);
                                txtInferiorInterpretoElTexto.TextSize = 15;
                            }
                            else
                            {
                                btn4.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
                                txtInferiorInterpretoElTexto.Visibility = ViewStates.Gone;



                            }
                            break;

                        case "Leo un texto (SUPERIOR)":
                            break;


                        // PRODUCTO 2

                        case "Interpreto el texto":
                            // Unlike the other buttons, the text view is prepared first but added
                            // after the image block, so the panel order is subtitle, image, text.
                            GrayOutBtn(); btn4.SetBackgroundColor(Color.Rgb(65, 173, 73));
                            txtSubtitulo.Text = lstcurrentPageSpContentBox.ElementAt(3).Title;
                            txtSubtitulo.TextSize = 30;
                            txtSubtitulo.SetTypeface(myFont, TypefaceStyle.Bold);
                            txtSubtitulo.SetTextColor(Color.Rgb(65, 173, 73));
                            paginaDer.AddView(txtSubtitulo);

                            txtTexto.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(3).ParagraphText, "Espanol"), this, null);
                            txtTexto.TextSize = 20;

                            try
                            {
                                string op1 = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(3).ImgUri1, string.Empty);
                                if (bmp1 != null)
                                {
                                    bmp1.Recycle();
                                }
                                bmp1 = null;
                                bmp1 = BitmapFactory.DecodeFile(op1, opcionesDeImagen);
                                op1Imav.SetImageBitmap(bmp1);
                                paginaDer.AddView(op1Imav);

                            }
                            catch { bmp1 = null; }
                            // This add sits outside the try, so the paragraph still appears when
                            // the image fails. Moving it above the try would change the on-screen
                            // order to match the other buttons.
                            paginaDer.AddView(txtTexto);


                            break;

                        case "Interpreto el texto (SUPERIOR)":
                            // The "(SUPERIOR)" variant keeps the same subtitle, image, text order
                            // and the same failure behaviour.
                            GrayOutBtn(); btn4.SetBackgroundColor(Color.Rgb(65, 173, 73));
                            txtSubtitulo.Text = lstcurrentPageSpContentBox.ElementAt(3).Title;
                            txtSubtitulo.TextSize = 30;
                            txtSubtitulo.SetTypeface(myFont, TypefaceStyle.Bold);
                            txtSubtitulo.SetTextColor(Color.Rgb(65, 173, 73));
                            paginaDer.AddView(txtSubtitulo);

                            txtTexto.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(3).ParagraphText, "Espanol"), this, null);
                            txtTexto.TextSize = 20;

                            try
                            {
                                string op1 = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(3).ImgUri1, string.Empty);
                                if (bmp1 != null)
                                {
                                    bmp1.Recycle();
                                }
                                bmp1 = null;
                                bmp1 = BitmapFactory.DecodeFile(op1, opcionesDeImagen);
                                op1Imav.SetImageBitmap(bmp1);
                                paginaDer.AddView(op1Imav);

                            }
                            catch { bmp1 = null; }
                            paginaDer.AddView(txtTexto);
                            break;


                        // PRODUCTO 3
                        case "Estudio la literatura":
                            break;

                        case "Estudio la literatura (SUPERIOR)":
                            break;


                        // PRODUCTO 4
                        case "Razonamiento lexico en el uso":
                            // The button is coloured whether or not any text follows. The image
                            // block below runs regardless of the text check.
                            GrayOutBtn();
                            btn4.SetBackgroundColor(Color.Rgb(0, 158, 177));


                            // Both sides test the same entry, so the block is skipped only when
                            // entry 3's paragraph is empty. When shown, the title and text come
                            // from entry 3.
                            if (lstcurrentPageSpContentBox.ElementAt(3).ParagraphText == string.Empty || lstcurrentPageSpContentBox.ElementAt(3).ParagraphText == string.Empty)
                            {
                            }
                            else
                            {
                                titulo1.SetTypeface(myFont, TypefaceStyle.Bold);
                                titulo1.TextSize = 26;
                                titulo1.SetTextColor(Color.Rgb(0, 158, 177));
                                titulo1.Text = lstcurrentPageSpContentBox.ElementAt(3).Title;
                                paginaDer.AddView(titulo1);

                                txtImagenVertical.SetTypeface(myFont, TypefaceStyle.Normal);
                                txtImagenVertical.TextSize = 20;
                                txtImagenVertical.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(3).ParagraphText, "Espanol"), this, null);
                                paginaDer.AddView(txtImagenVertical);
                            }


                            // Imagen  
                            try
                            {
                                // The image is the first entry of lstcurrentPageImages, not a
                                // content-box image, and is read inside the try. An empty image
                                // list therefore only skips the image.
                                string op1 = parser.ParseForSearch(lstcurrentPageImages.ElementAt(0).ImgUri, string.Empty);
                                if (bmp1 != null)
                                {
                                    bmp1.Recycle();
                                }
                                bmp1 = null;
                                bmp1 = BitmapFactory.DecodeFile(op1, opcionesDeImagen);
                                Drawable op2Draw3 = new BitmapDrawable(Resources, bmp1);
                                int op1Width4 = op2Draw3.IntrinsicWidth;
                                int op1Height4 = op2Draw3.IntrinsicHeight;
                                // The image is shown at intrinsic size × Density and stretched to
                                // those bounds by FitXy; at Density 2.0 a drawable reporting
                                // 320×240 is laid out at 640×480 px. These params carry no rules,
                                // so the view simply follows the text.
                                RelativeLayout.LayoutParams relativeParams4 = new RelativeLayout.LayoutParams((int)(op1Width4 * metrics.Density), (int)(op1Height4 * metrics.Density));
                                op1Imav.SetImageBitmap(bmp1);
                                op1Imav.SetScaleType(ImageView.ScaleType.FitXy);
                                paginaDer.AddView(op1Imav, relativeParams4);

                            }
                            catch { bmp1 = null; }

                            break;

                        case "Razonamiento lexico en el uso (SUPERIOR)":
                            GrayOutBtn();
                            btn4.SetBackgroundColor(Color.Rgb(0, 158, 177));


                            // The same check as the base case: the title and text are added only
                            // when entry 3's paragraph differs from string.Empty. A null paragraph
                            // is not equal to string.Empty, so it still reaches the else branch
                            // and is passed to ParseForSearch.
                            if (lstcurrentPageSpContentBox.ElementAt(3).ParagraphText == string.Empty || lstcurrentPageSpContentBox.ElementAt(3).ParagraphText == string.Empty)
                            {
                            }
                            else
                            {
                                titulo1.SetTypeface(myFont, TypefaceStyle.Bold);
                                titulo1.TextSize = 26;
                                titulo1.SetTextColor(Color.Rgb(0, 158, 177));
                                titulo1.Text = lstcurrentPageSpContentBox.ElementAt(3).Title;
                                paginaDer.AddView(titulo1);

                                txtImagenVertical.SetTypeface(myFont, TypefaceStyle.Normal);
                                txtImagenVertical.TextSize = 20;
                                txtImagenVertical.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(3).ParagraphText, "Espanol"), this, null);
                                paginaDer.AddView(txtImagenVertical);
                            }

                            
                            //Imagen
                            try
                            {
                                // The same full-resolution image from the first entry of
                                // lstcurrentPageImages, with the same recycle, size and FitXy
                                // handling as the base case.
                                string op1 = parser.ParseForSearch(lstcurrentPageImages.ElementAt(0).ImgUri, string.Empty);
                                if (bmp1 != null)
                                {
                                    bmp1.Recycle();
                                }
                                bmp1 = null;
                                bmp1 = BitmapFactory.DecodeFile(op1, opcionesDeImagen);
                                Drawable op2Draw3 = new BitmapDrawable(Resources, bmp1);
                                int op1Width4 = op2Draw3.IntrinsicWidth;
                                int op1Height4 = op2Draw3.IntrinsicHeight;
                                RelativeLayout.LayoutParams relativeParams4 = new RelativeLayout.LayoutParams((int)(op1Width4 * metrics.Density), (int)(op1Height4 * metrics.Density));
                                op1Imav.SetImageBitmap(bmp1);
                                op1Imav.SetScaleType(ImageView.ScaleType.FitXy);
                                paginaDer.AddView(op1Imav, relativeParams4);

                            }
                            catch { bmp1 = null; }


                            break;

                        case "Ortografia en el uso":
                            GrayOutBtn();
                            btn4.SetBackgroundColor(Color.Rgb(142, 55, 146));

                            // This uses the purple form of the same layout: a title and text only
                            // when entry 3's paragraph is not the empty string, followed by the
                            // first page image. The image gets its own full-resolution options
                            // object, created inside the try.
                            if (lstcurrentPageSpContentBox.ElementAt(3).ParagraphText == string.Empty || lstcurrentPageSpContentBox.ElementAt(3).ParagraphText == string.Empty)
                            {
                            }
                            else
                            {
                                titulo1.SetTypeface(myFont, TypefaceStyle.Bold);
                                titulo1.TextSize = 26;
                                titulo1.SetTextColor(Color.Rgb(142, 55, 146));
                                titulo1.Text = lstcurrentPageSpContentBox.ElementAt(3).Title;
                                paginaDer.AddView(titulo1);

                                txtImagenVertical.SetTypeface(myFont, TypefaceStyle.Normal);
                                txtImagenVertical.TextSize = 20;
                                txtImagenVertical.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(3).ParagraphText, "Espanol"), this, null);
                                paginaDer.AddView(txtImagenVertical);
                            }
                            
                            //Imagen
                            try
                            {
                                string op1 = parser.ParseForSearch(lstcurrentPageImages.ElementAt(0).ImgUri, string.Empty);
                                var opcionesDeImagen23 = new Android.Graphics.BitmapFactory.Options();
                                opcionesDeImagen23.InSampleSize = 1;
                                if (bmp1 != null)
                                {
                                    bmp1.Recycle();
                                }
                                bmp1 = null;
                                bmp1 = BitmapFactory.DecodeFile(op1, opcionesDeImagen23);
                                Drawable op2Draw3 = new BitmapDrawable(Resources, bmp1);
                                int op1Width4 = op2Draw3.IntrinsicWidth;
                                int op1Height4 = op2Draw3.IntrinsicHeight;
                                RelativeLayout.LayoutParams relativeParams4 = new RelativeLayout.LayoutParams((int)(op1Width4 * metrics.Density), (int)(op1Height4 * metrics.Density));

                                op1Imav.SetImageBitmap(bmp1);
                                op1Imav.SetScaleType(ImageView.ScaleType.FitXy);
                                paginaDer.AddView(op1Imav, relativeParams4);

                            }
                            catch { bmp1 = null; }


                            break;


                        // PRODUCTO 6
                        case "Gramatica en el uso":
                            // From here down, button 3's cases are empty apart from the workshop
                            // panel, so these styles leave a cleared panel.
                            break;

                        case "Gramatica en el uso (SUPERIOR)":
                            break;


                        // PRODUCTO 7
                        case "Produzco un texto":
                            break;


                        // SUPERIOR LOOSE 
                        case "Nos comunicamos":
                            break;

                        case "Nos comunicamos (SUPERIOR)":
                            break;

                        case "¡A reflexionar!":
                            break;

                        case "¡A reflexionar! (SUPERIOR)":
                            break;

                        // Button 3's workshop panel: btn4 green, the rest gray, with subtitle,
                        // paragraph and image from entry 3.
                        case "Taller de Estudio Literario":
                            btn1.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
                            btn2.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
                            btn3.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
                            btn4.SetBackgroundColor(Color.Rgb(65, 173, 73));

                            TextView subtituloTaller = FindViewById<TextView>(Resource.Id.txtSuperiorSubtituloTaller);
                            subtituloTaller.SetTypeface(myFont3, TypefaceStyle.Normal);
                            subtituloTaller.Text = lstcurrentPageSpContentBox.ElementAt(3).Title;

                            TextView txtSuperiorTextoTaller = new TextView(this);
                            txtSuperiorTextoTaller.TextSize = 24;
                            string strBIla = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(3).ParagraphText, "Espanol");

                            txtSuperiorTextoTaller.TextFormatted = Html.FromHtml(strBIla, this, null);

                            paginaDer.AddView(txtSuperiorTextoTaller);

                            ImageView iv88Taller = new ImageView(this);

                            LinearLayout.LayoutParams par88 = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                            par88.Gravity = (Android.Views.GravityFlags)MIN_FONTSIZE;
                            iv88Taller.SetScaleType(ImageView.ScaleType.FitXy);

                            opcionesDeImagen.InSampleSize = 1;
                            try
                            {
                                string strPRDPresentacion1 = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(3).ImgUri1, string.Empty);
                                bmp1 = null;
                                bmp1 = BitmapFactory.DecodeFile(strPRDPresentacion1, opcionesDeImagen);
                                iv88Taller.SetImageBitmap(bmp1);
                                paginaDer.AddView(iv88Taller, par88);
                            }
                            catch { bmp1 = null; }
                            break;

                        case "Taller de Estudio Literario (Superior)":
                            break;

                        case "Técnicas de estudio":
                            break;

                        case "Tecnica de estudio":
                            break;

                        case "Conjugacion de verbos":
                            break;

                        case "Al dia con la RAE":
                            break;

                        case "RAE":
                            break;

                        case "Mas lecturas":
                            break;

                        case "¡A trabajar en equipo!":
                            break;

                        // Unlike buttons 0 to 2, this style shows nothing for button 3 beyond the
                        // cleared panel.
                        case "Actividades finales":
                            break;
                    }
                    break;
                #endregion

                #region "Botón Cincov"
                // Button 4 has a single working case, "Interpreto el texto", which reads entry 4
                // of lstcurrentPageSpContentBox. That list therefore needs at least five entries
                // for this tap.
                case 4:
                    switch (currentPageSettings.PageStyle)
                    {
                        case "Apertura":
                            break;

                        case "Introduction":
                            break;

                        case "Apertura (SUPERIOR)":
                            break;

                        case "PreIntroduction":
                            break;

                        case "PreApertura":
                            break;

                        // PRODUCTO 1
                        case "Leo un texto":
                            break;

                        case "Leo un texto (SUPERIOR)":
                            break;


                        // PRODUCTO 2

                        case "Interpreto el texto":
                            // This case calls neither GrayOutBtn nor sets any button colour, so
                            // the highlight left by the previous tap stays. The paragraph is 24 sp
                            // instead of the 20 sp used by buttons 0 to 3.
                            txtSubtitulo.Text = lstcurrentPageSpContentBox.ElementAt(4).Title;
                            txtSubtitulo.TextSize = 30;
                            txtSubtitulo.SetTypeface(myFont, TypefaceStyle.Bold);
                            txtSubtitulo.SetTextColor(Color.Rgb(65, 173, 73));
                            paginaDer.AddView(txtSubtitulo);

                            txtTexto.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(4).ParagraphText, "Espanol"), this, null);
                            txtTexto.TextSize = 24;
                            paginaDer.AddView(txtTexto);

                            // The two images sit in separate try blocks, so a failure on ImgUri1
                            // leaves bmp1 null but still lets ImgUri2 load into bmp2 and op2Imav,
                            // and the other way round. Both decode at full resolution and appear
                            // below the text in that order.
                            try
                            {
                                string op1 = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(4).ImgUri1, string.Empty);
                                if (bmp1 != null)
                                {
                                    bmp1.Recycle();
                                }
                                bmp1 = null;
                                bmp1 = BitmapFactory.DecodeFile(op1, opcionesDeImagen);
                                op1Imav.SetImageBitmap(bmp1);
                                paginaDer.AddView(op1Imav);

                            }
                            catch { bmp1 = null; }

                            try
                            {
                                string op2 = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(4).ImgUri2, string.Empty);
                                // bmp2 is recycled before reuse, like bmp1. Its previous bitmap
                                // may come from an "Estudio la literatura" tap, whose view was
                                // removed by the clear at the top.
                                if (bmp2 != null)
                                {
                                    bmp2.Recycle();
                                }
                                bmp2 = null;
                                bmp2 = BitmapFactory.DecodeFile(op2, opcionesDeImagen);
                                op2Imav.SetImageBitmap(bmp2);
                                paginaDer.AddView(op2Imav);

                            }
                            catch { bmp2 = null; }
                            
                            break;

                        // Every other style for button 4, including this "(SUPERIOR)" variant, is
                        // empty, so the tap only clears the panel.
                        case "Interpreto el texto (SUPERIOR)":
                            break;


                        // PRODUCTO 3
                        case "Estudio la literatura":
                            break;

                        case "Estudio la literatura (SUPERIOR)":
                            break;


                        // PRODUCTO 4
                        case "Razonamiento lexico en el uso":
                            break;

                        case "Razonamiento lexico en el uso (SUPERIOR)":
                            break;


                        // PRODUCTO 5
                        case "Ortografia en el uso":
                            break;


                        // PRODUCTO 6
                        case "Gramatica en el uso":
                            break;

                        case "Gramatica en el uso (SUPERIOR)":
                            break;


                        // PRODUCTO 7
                        case "Produzco un texto":
                            break;


                        // SUPERIOR LOOSE 
                        case "Nos comunicamos":
                            break;

                        case "Nos comunicamos (SUPERIOR)":
                            break;

                        case "¡A reflexionar!":
                            break;

                        case "¡A reflexionar! (SUPERIOR)":
                            break;

                        case "Taller de Estudio Literario":
                            break;

                        case "Taller de Estudio Literario (Superior)":
                            break;

                        case "Técnicas de estudio":
                            break;

                        case "Tecnica de estudio":
                            break;

                        case "Conjugacion de verbos":
                            break;

                        case "Al dia con la RAE":
                            break;

                        case "RAE":
                            break;

                        case "Mas lecturas":
                            break;

                        case "¡A trabajar en equipo!":
                            break;

                        case "Actividades finales":
                            break;
                    }
                    break;
                    #endregion
            }
        }
    }

}
