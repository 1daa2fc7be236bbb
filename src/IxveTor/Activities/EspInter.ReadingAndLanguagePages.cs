/*
 * Builds the Spanish section's reading and language pages inside the EspInter activity. Each
 * loader shows the header and epigraph bars, sets the section's header image, empties the shared
 * workingPlaceholder layout and refills it with TextViews and ImageViews built in code. Body text
 * comes from the first entry of content lists held on the activity, passed through
 * parser.ParseForSearch and then Html.FromHtml; title and epigraph come from currentPageSettings.
 * Where a page has images, they are decoded from file paths into the bmp1 and bmp2 fields and
 * sized from their intrinsic dimensions times the screen density. Most loaders also tint btn1 to
 * match the section, and the content lists and currentPageSettings must already be filled before a
 * loader runs.
 */
using Android.App;
using Android.Widget;
using Android.OS;
using Android.Views;
using Android.Content.PM;
using Android.Content;
using Android.Views.InputMethods;
using LorraRio.Books.BookModels;
using System.Linq;
using Android.Graphics;
using IxveTor.Activities;
using IxveTor.Classes;
using ICSharpCode.SharpZipLib.Zip;

using Android.Util;
using Android.Text;
using Java.IO;
using Android.Graphics.Drawables;

namespace IxveTor.Activities
{
    public partial class EspInter : Activity, Html.IImageGetter
    {
        /// <summary>
        /// CLASE ESPANOL ESPECIAL INTERPRETO UN TEXTO
        /// </summary>
        private void LoadInterpretoUnTexto()
        {
      
            // The header and epigraph bars are made visible and the placeholder is emptied before
            // anything is added, so views left by the previously shown page don't stack above this
            // one.
            this.FindViewById<RelativeLayout>(Resource.Id.headerLayout).Visibility = ViewStates.Visible;
            this.FindViewById<RelativeLayout>(Resource.Id.epigrafeHeaderLayout).Visibility = ViewStates.Visible;
            this.FindViewById<LinearLayout>(Resource.Id.workingPlaceholder).RemoveAllViews();
            this.FindViewById<ImageView>(Resource.Id.headerImage).SetImageResource(Resource.Drawable.EspInter);

            // The light face is used for body text and subtitles, and the bold asset for the
            // header title and epigraph; both are loaded from assets again on every call.
            Android.Graphics.Typeface ligthFont = Android.Graphics.Typeface.CreateFromAsset(this.Assets, "frutiger-lt-45-light-1361546693.ttf");
            Android.Graphics.Typeface boldFont = Android.Graphics.Typeface.CreateFromAsset(this.Assets, "Impact.ttf");

            TextView pageTitle = this.FindViewById<TextView>(Resource.Id.title);
            pageTitle.SetTypeface(boldFont, TypefaceStyle.Bold);
            // TitleLetter and PageTitle are joined with no separator, so "B" and "Lectura" display
            // as "BLectura".
            pageTitle.Text = currentPageSettings.TitleLetter + currentPageSettings.PageTitle;

            TextView epigrafe = this.FindViewById<TextView>(Resource.Id.epigrafe);
            epigrafe.SetTypeface(boldFont, TypefaceStyle.Normal);
            epigrafe.Text = currentPageSettings.Epigraph;

            TextView titleLabel = new TextView(this);
            TextView paragraphText1 = new TextView(this);

            ImageView imageView = new ImageView(this);
            BitmapFactory.Options BitmapOptions = new BitmapFactory.Options();
            // InSampleSize 1 decodes the image at full resolution, whereas the other image pages
            // in this file halve it with 2.
            BitmapOptions.InSampleSize = 1;

            // ElementAt(0) throws ArgumentOutOfRangeException on an empty list; this read is
            // outside the try block, so an empty list aborts the page after the placeholder has
            // already been cleared.
            titleLabel.Text = lstcurrentPageSpContentBox.ElementAt(0).Title;
            titleLabel.TextSize = 30;
            titleLabel.SetTypeface(ligthFont, TypefaceStyle.Bold);
            titleLabel.SetTextColor(Android.Graphics.Color.Rgb(65, 173, 73));

            this.FindViewById<LinearLayout>(Resource.Id.workingPlaceholder).AddView(titleLabel);

            // btn1 gets the same green as the subtitle, tying the button color to this section.
            btn1.SetBackgroundColor(Android.Graphics.Color.Rgb(65, 173, 73));
            // The markup is passed through ParseForSearch with a language argument, then through
            // Html.FromHtml with this activity as image getter, so img tags resolve through the
            // class's Html.IImageGetter implementation; with a null tag handler, unknown tags are
            // ignored.
            paragraphText1.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ParagraphText, "Espanol"), this, null);


            paragraphText1.TextSize = 20;

            this.FindViewById<LinearLayout>(Resource.Id.workingPlaceholder).AddView(paragraphText1);

            // Only the image step is guarded: any exception while resolving the path, recycling or
            // decoding leaves bmp1 null and skips adding imageView, while the title and paragraph
            // already added stay on screen.
            try
            {
                string imagePath1 = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ImgUri1, string.Empty);

                // The bitmap from the previous page, held in the shared bmp1 field, is recycled to
                // free its pixels before it is replaced; setting the field to null right after
                // means a failed decode never leaves a recycled bitmap stored there.
                if (bmp1 != null)
                {
                    bmp1.Recycle();
                }
                bmp1 = null;

                // DecodeFile returns null instead of throwing when the file is missing or can't be
                // decoded, so in that case no exception occurs and the ImageView is still added,
                // just empty.
                bmp1 = BitmapFactory.DecodeFile(imagePath1, BitmapOptions);
                imageView.SetImageBitmap(bmp1);
                this.FindViewById<LinearLayout>(Resource.Id.workingPlaceholder).AddView(imageView);
            }
            catch
            {
                bmp1 = null;
            }
        }

        /// <summary>
        /// CLASE ESPANOL ESPECIAL ESTUDIO UN TEXTO
        /// </summary>
        private void LoadEstudioUnTexto()
        {
            Android.Graphics.Typeface ligthFont = Android.Graphics.Typeface.CreateFromAsset(this.Assets, "frutiger-lt-45-light-1361546693.ttf");
            Android.Graphics.Typeface boldFont = Android.Graphics.Typeface.CreateFromAsset(this.Assets, "Impact.ttf");

            this.FindViewById<RelativeLayout>(Resource.Id.epigrafeHeaderLayout).Visibility = ViewStates.Visible;
            this.FindViewById<LinearLayout>(Resource.Id.workingPlaceholder).RemoveAllViews();
            this.FindViewById<ImageView>(Resource.Id.headerImage).SetImageResource(Resource.Drawable.EspEstudio);

            TextView pageTitle = this.FindViewById<TextView>(Resource.Id.title);
            pageTitle.SetTypeface(boldFont, TypefaceStyle.Bold);
            pageTitle.Text = currentPageSettings.TitleLetter + currentPageSettings.PageTitle;

            // Density turns the dp-like numbers below into pixels: at density 2.0 the 300 right
            // margin becomes 600 px.
            DisplayMetrics metrics = this.Resources.DisplayMetrics;

            this.FindViewById<RelativeLayout>(Resource.Id.headerLayout).Visibility = ViewStates.Visible;
            TextView epigrafe = this.FindViewById<TextView>(Resource.Id.epigrafe);
            epigrafe.SetTypeface(boldFont, TypefaceStyle.Normal);
            epigrafe.Text = currentPageSettings.Epigraph;

            // An exact, case-sensitive comparison picks the layout. This style reads from three
            // separate lists (content text, images and the regular box); any other style takes
            // everything from the first entry of lstcurrentPageSpContentBox and adds a second
            // image.
            if (currentPageSettings.PageStyle == "Estudio la literatura (SUPERIOR)")
            {
                // esconderBotones is called only on this branch, and btn1 is not recolored here.
                esconderBotones();
                TextView studyTitle = new TextView(this);

                studyTitle.TextSize = 26;
                // The subtitle uses the class-wide RegularFont field rather than the light face
                // loaded above.
                studyTitle.SetTypeface(RegularFont, TypefaceStyle.Bold);
                studyTitle.SetTextColor(Android.Graphics.Color.Rgb(164, 0, 70));
                studyTitle.Text = lstCurrentPageContentText.ElementAt(0).Title;
                // Height 60 is in raw pixels, not scaled by density, so the row gets smaller on
                // denser screens: 60 px is 30 dp at density 2.0.
                RelativeLayout.LayoutParams ImageParam = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 60);

                this.FindViewById<LinearLayout>(Resource.Id.workingPlaceholder).AddView(studyTitle, ImageParam);

                RelativeLayout imageHolder = new RelativeLayout(this);
                TextView paragraphtext = new TextView(this);
                ImageView image = new ImageView(this);

                RelativeLayout.LayoutParams ImageParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                // A right margin of 300 × density keeps a strip free on the right of the holder
                // for the right-aligned image, so the paragraph wraps to the image's left instead
                // of running under it.
                ImageParams.SetMargins(0, 0, (int)(300 * metrics.Density), 0);

                BitmapFactory.Options BitmapOptions = new BitmapFactory.Options();

                // InSampleSize 2 makes the decoder halve both dimensions: a 1200×800 file becomes
                // a 600×400 bitmap, using a quarter of the memory.
                BitmapOptions.InSampleSize = 2;
                BitmapOptions.InScaled = true;

                BitmapFactory.Options BitmapOptions2 = new BitmapFactory.Options();

                BitmapOptions2.InSampleSize = 1;
                BitmapOptions2.InScaled = true;

                paragraphtext.SetTypeface(ligthFont, TypefaceStyle.Normal);
                paragraphtext.TextSize = 20;
                paragraphtext.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, "Espanol"), this, null);


                bmp1 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstcurrentPageImages.ElementAt(0).ImgUri, null), BitmapOptions);



                // A BitmapDrawable built with the activity's Resources reports intrinsic sizes
                // converted from the bitmap's density to the screen's. Those sizes are then
                // multiplied by metrics.Density again, so an intrinsic 300×200 at density 1.5 gets
                // 450×300 px of layout.
                Drawable drawable = new BitmapDrawable(Resources, bmp1);

                int imageWidth = drawable.IntrinsicWidth;
                int imageHeight = drawable.IntrinsicHeight;
                RelativeLayout.LayoutParams ImageLayoutParams = new RelativeLayout.LayoutParams((int)(imageWidth * metrics.Density), (int)(imageHeight * metrics.Density));
                // AlignParentRight puts the image inside the strip that the paragraph's right
                // margin keeps free. Both share one RelativeLayout, so they sit side by side from
                // its top edge.
                ImageLayoutParams.AddRule(LayoutRules.AlignParentRight);


                image.SetImageBitmap(bmp1);


                // RelativeLayout overlaps children unless rules separate them; here only the
                // 300-dp margin and the right alignment keep text and image apart.
                imageHolder.AddView(paragraphtext, ImageParams);
                imageHolder.AddView(image, ImageLayoutParams);

                this.FindViewById<LinearLayout>(Resource.Id.workingPlaceholder).AddView(imageHolder);


                // The second block takes its title and text from the first entry of
                // lstCurrentPageRegContentBox and places them below the text-and-image row.
                TextView studyTitle1 = new TextView(this);
                TextView studyText = new TextView(this);
                studyTitle1.TextSize = 26;
                studyText.TextSize = 20;

                studyTitle1.SetTypeface(ligthFont, TypefaceStyle.Bold);
                studyText.SetTypeface(ligthFont, TypefaceStyle.Normal);
                studyTitle1.SetTextColor(Android.Graphics.Color.Rgb(164, 0, 70));
                studyTitle1.Text = lstCurrentPageRegContentBox.ElementAt(0).Title;



                studyText.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt(0).ParagraphText, "espanol"), this, null);
                RelativeLayout.LayoutParams stupLayoutParam = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                // The title gets 10 dp margins above and below plus 20 dp of its own padding on
                // each side; at density 2.0 that is 20 px of margin and 40 px of padding.
                stupLayoutParam.SetMargins(0, (int)(10 * metrics.Density), 0, (int)(10 * metrics.Density));

                studyTitle1.SetPadding(0, (int)(20 * metrics.Density), 0, (int)(20 * metrics.Density));

                this.FindViewById<LinearLayout>(Resource.Id.workingPlaceholder).AddView(studyTitle1, stupLayoutParam);
                this.FindViewById<LinearLayout>(Resource.Id.workingPlaceholder).AddView(studyText);
            }
            else
            {
                // btn1 is tinted the same color as this branch's subtitle, and all text and both
                // images here come from the first entry of lstcurrentPageSpContentBox.
                btn1.SetBackgroundColor(Android.Graphics.Color.Rgb(164, 0, 70));
                RelativeLayout imageHolder = new RelativeLayout(this);
                TextView paragraphtext = new TextView(this);
                ImageView image = new ImageView(this);
                ImageView image2 = new ImageView(this);
                TextView studyTitle = new TextView(this);

                studyTitle.TextSize = 26;
                studyTitle.SetTypeface(RegularFont, TypefaceStyle.Bold);
                studyTitle.SetTextColor(Android.Graphics.Color.Rgb(164, 0, 70));
                studyTitle.Text = lstcurrentPageSpContentBox.ElementAt(0).Title;
                RelativeLayout.LayoutParams ImageParam = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 60);

                this.FindViewById<LinearLayout>(Resource.Id.workingPlaceholder).AddView(studyTitle, ImageParam);



                RelativeLayout.LayoutParams ImageParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                ImageParams.SetMargins(0, 0, (int)(300 * metrics.Density), 0);

                BitmapFactory.Options BitmapOptions = new BitmapFactory.Options();

                BitmapOptions.InSampleSize = 2;
                BitmapOptions.InScaled = true;

                BitmapFactory.Options BitmapOptions2 = new BitmapFactory.Options();

                BitmapOptions2.InSampleSize = 1;
                BitmapOptions2.InScaled = true;

                paragraphtext.SetTypeface(ligthFont, TypefaceStyle.Normal);
                paragraphtext.TextSize = 20;
                paragraphtext.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ParagraphText, "Espanol"), this, null);


                // ImgUri1 is decoded at half size for the side image next to the paragraph.
                bmp1 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ImgUri1, null), BitmapOptions);



                Drawable drawable = new BitmapDrawable(Resources, bmp1);

                int imageWidth = drawable.IntrinsicWidth;
                int imageHeight = drawable.IntrinsicHeight;
                RelativeLayout.LayoutParams ImageLayoutParams = new RelativeLayout.LayoutParams((int)(imageWidth * metrics.Density), (int)(imageHeight * metrics.Density));
                ImageLayoutParams.AddRule(LayoutRules.AlignParentRight);


                image.SetImageBitmap(bmp1);



                // ImgUri2 is decoded at full size with BitmapOptions2 (sample 1) into the shared
                // bmp2 field, for a second image placed below the row.
                bmp2 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ImgUri2, null), BitmapOptions2);


                imageHolder.AddView(paragraphtext, ImageParams);
                imageHolder.AddView(image, ImageLayoutParams);

                this.FindViewById<LinearLayout>(Resource.Id.workingPlaceholder).AddView(imageHolder);


                    // The second image's size is its density-converted intrinsic size times
                    // metrics.Density, with a 100 px bottom margin that is not scaled by density.
                    Drawable drawable1 = new BitmapDrawable(Resources, bmp2);


                    int imageWidth1 = drawable1.IntrinsicWidth;
                    int imageHeight1 = drawable1.IntrinsicHeight;
                    RelativeLayout.LayoutParams ImageLayoutParams1 = new RelativeLayout.LayoutParams((int)(imageWidth1 * metrics.Density), (int)(imageHeight1 * metrics.Density));
                    ImageLayoutParams1.SetMargins(0, 0, 0, 100);

                    image2.SetImageBitmap(bmp2);

                    // FitXy stretches the bitmap to exactly the computed bounds, without keeping
                    // its aspect ratio.
                    image2.SetScaleType(ImageView.ScaleType.FitXy);

                    // It is added straight to the placeholder, so it stacks under the
                    // text-and-image row rather than beside it.
                    this.FindViewById<LinearLayout>(Resource.Id.workingPlaceholder).AddView(image2, ImageLayoutParams1);
            }
        }

        /// <summary>
        /// CLASE ESPANOL ESPECIAL GRAMATICA EN USO
        /// </summary>
        private void GramaticaEnUso()
        {
            // Density is read first here because it is needed later to size the image.
            DisplayMetrics metrics = this.Resources.DisplayMetrics;

            Android.Graphics.Typeface ligthFont = Android.Graphics.Typeface.CreateFromAsset(this.Assets, "frutiger-lt-45-light-1361546693.ttf");
            Android.Graphics.Typeface boldFont = Android.Graphics.Typeface.CreateFromAsset(this.Assets, "Impact.ttf");

            this.FindViewById<RelativeLayout>(Resource.Id.headerLayout).Visibility = ViewStates.Visible;
            this.FindViewById<RelativeLayout>(Resource.Id.epigrafeHeaderLayout).Visibility = ViewStates.Visible;
            this.FindViewById<LinearLayout>(Resource.Id.workingPlaceholder).RemoveAllViews();
            this.FindViewById<ImageView>(Resource.Id.headerImage).SetImageResource(Resource.Drawable.EsPGramatica);

            TextView pageTitle = this.FindViewById<TextView>(Resource.Id.title);
            pageTitle.SetTypeface(boldFont, TypefaceStyle.Bold);
            pageTitle.Text = currentPageSettings.TitleLetter + currentPageSettings.PageTitle;

            TextView epigrafe = this.FindViewById<TextView>(Resource.Id.epigrafe);
            epigrafe.SetTypeface(boldFont, TypefaceStyle.Normal);
            epigrafe.Text = currentPageSettings.Epigraph;

            BitmapFactory.Options BitmapOptions = new BitmapFactory.Options();

            BitmapOptions.InSampleSize = 2;
            BitmapOptions.InScaled = true;

            TextView gramaticaautor = new TextView(this);
            TextView paragraphtext = new TextView(this);
            ImageView image = new ImageView(this);

            // btn1 takes this section's orange; unlike the other pages, no colored subtitle is
            // shown.
            btn1.SetBackgroundColor(Android.Graphics.Color.Rgb(247, 143, 30));

            gramaticaautor.SetTypeface(ligthFont, TypefaceStyle.Bold);
            gramaticaautor.TextSize = 26;
            paragraphtext.SetTypeface(ligthFont, TypefaceStyle.Normal);
            paragraphtext.TextSize = 20;
            // The paragraph is added directly to the placeholder, and the image is added beneath
            // it rather than beside it in a shared holder.
            paragraphtext.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ParagraphText, "Espanol"), this, null);
            this.FindViewById<LinearLayout>(Resource.Id.workingPlaceholder).AddView(paragraphtext);


            bmp1 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ImgUri1, null), BitmapOptions);

            // Two separate BitmapDrawables wrap the same bmp1 only to read its intrinsic width and
            // height.
            int imWidth = new BitmapDrawable(Resources, bmp1).IntrinsicWidth;
            int imHeight = new BitmapDrawable(Resources, bmp1).IntrinsicHeight;
            // Size is intrinsic × 2 × density, where the ×2 undoes the halving from InSampleSize
            // 2. For example, a 1000-pixel-wide file decodes to 500; with an intrinsic width of
            // 500 at density 1.5, the width becomes 500 × 2 × 1.5 = 1500 px.
            RelativeLayout.LayoutParams params2 = new RelativeLayout.LayoutParams(((int)(imWidth * 2 * metrics.Density)), ((int)(imHeight * 2 * metrics.Density)));
            params2.AddRule(LayoutRules.AlignParentRight);

            image.SetImageBitmap(bmp1);
               

            this.FindViewById<LinearLayout>(Resource.Id.workingPlaceholder).AddView(image, params2);

        }

        /// <summary>
        /// CLASE ESPANOL ESPECIAL LEXICO
        /// </summary>

        private void LoadLexico()
        {
            Android.Graphics.Typeface ligthFont = Android.Graphics.Typeface.CreateFromAsset(this.Assets, "frutiger-lt-45-light-1361546693.ttf");
            Android.Graphics.Typeface boldFont = Android.Graphics.Typeface.CreateFromAsset(this.Assets, "Impact.ttf");

            this.FindViewById<RelativeLayout>(Resource.Id.headerLayout).Visibility = ViewStates.Visible;
            this.FindViewById<RelativeLayout>(Resource.Id.epigrafeHeaderLayout).Visibility = ViewStates.Visible;
            this.FindViewById<LinearLayout>(Resource.Id.workingPlaceholder).RemoveAllViews();
            this.FindViewById<ImageView>(Resource.Id.headerImage).SetImageResource(Resource.Drawable.EspLexico);

            TextView pageTitle = this.FindViewById<TextView>(Resource.Id.title);
            pageTitle.SetTypeface(boldFont, TypefaceStyle.Bold);
            pageTitle.Text = currentPageSettings.TitleLetter + currentPageSettings.PageTitle;

            TextView epigrafe = this.FindViewById<TextView>(Resource.Id.epigrafe);
            epigrafe.SetTypeface(boldFont, TypefaceStyle.Normal);
            epigrafe.Text = currentPageSettings.Epigraph;

            TextView titleLabel = new TextView(this);
            TextView paragraphText1 = new TextView(this);


            // btn1 and the subtitle share this section's teal.
            btn1.SetBackgroundColor(Android.Graphics.Color.Rgb(0, 158, 177));
            titleLabel.SetTypeface(ligthFont, TypefaceStyle.Bold);
            titleLabel.TextSize = 26;
            titleLabel.SetTextColor(Android.Graphics.Color.Rgb(0, 158, 177));
            // This page has no images: the placeholder gets only the first entry's title followed
            // by its HTML paragraph.
            titleLabel.Text = lstcurrentPageSpContentBox.ElementAt(0).Title;
            this.FindViewById<LinearLayout>(Resource.Id.workingPlaceholder).AddView(titleLabel);

            paragraphText1.SetTypeface(ligthFont, TypefaceStyle.Normal);
            paragraphText1.TextSize = 20;

            // The same ParseForSearch then Html.FromHtml path as the other pages, so inline img
            // tags still go through the activity's image getter.
            paragraphText1.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ParagraphText, "Espanol"), this, null);
            this.FindViewById<LinearLayout>(Resource.Id.workingPlaceholder).AddView(paragraphText1);

        }
        /// <summary>
        /// CLASE ESPANOL ESPECIAL ORTOGRAFIA
        /// </summary>

        private void LoadOrtografia()
        {
            Android.Graphics.Typeface ligthFont = Android.Graphics.Typeface.CreateFromAsset(this.Assets, "frutiger-lt-45-light-1361546693.ttf");
            Android.Graphics.Typeface boldFont = Android.Graphics.Typeface.CreateFromAsset(this.Assets, "Impact.ttf");

            this.FindViewById<RelativeLayout>(Resource.Id.headerLayout).Visibility = ViewStates.Visible;
            this.FindViewById<RelativeLayout>(Resource.Id.epigrafeHeaderLayout).Visibility = ViewStates.Visible;
            this.FindViewById<LinearLayout>(Resource.Id.workingPlaceholder).RemoveAllViews();
            this.FindViewById<ImageView>(Resource.Id.headerImage).SetImageResource(Resource.Drawable.EspOrto);

            TextView pageTitle = this.FindViewById<TextView>(Resource.Id.title);
            pageTitle.SetTypeface(boldFont, TypefaceStyle.Bold);
            pageTitle.Text = currentPageSettings.TitleLetter + currentPageSettings.PageTitle;

            TextView epigrafe = this.FindViewById<TextView>(Resource.Id.epigrafe);
            epigrafe.SetTypeface(boldFont, TypefaceStyle.Normal);
            epigrafe.Text = currentPageSettings.Epigraph;

            TextView titleLabel = new TextView(this);
            TextView paragraphText1 = new TextView(this);


            // btn1 and the subtitle share this section's purple.
            btn1.SetBackgroundColor(Android.Graphics.Color.Rgb(142, 55, 146));
            titleLabel.SetTypeface(ligthFont, TypefaceStyle.Bold);
            titleLabel.TextSize = 26;
            titleLabel.SetTextColor(Android.Graphics.Color.Rgb(142, 55, 146));
            // As in the previous loader, only the title and paragraph of the first entry are
            // shown, with no images.
            titleLabel.Text = lstcurrentPageSpContentBox.ElementAt(0).Title;
            this.FindViewById<LinearLayout>(Resource.Id.workingPlaceholder).AddView(titleLabel);

            paragraphText1.SetTypeface(ligthFont, TypefaceStyle.Normal);
            paragraphText1.TextSize = 20;

            // The paragraph is appended after the title, so the vertical placeholder keeps the
            // title above it.
            paragraphText1.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ParagraphText, "Espanol"), this, null);
            this.FindViewById<LinearLayout>(Resource.Id.workingPlaceholder).AddView(paragraphText1);


        }
        /// <summary>
        /// CLASE ESPANOL ESPECIAL PRODUZCO UN TEXTO
        /// </summary>
        private void LoadProduzcoUnTexto()
        {
            // Density is needed below for the paragraph margin and the image size.
            DisplayMetrics metrics = this.Resources.DisplayMetrics;
            Android.Graphics.Typeface ligthFont = Android.Graphics.Typeface.CreateFromAsset(this.Assets, "frutiger-lt-45-light-1361546693.ttf");
            Android.Graphics.Typeface boldFont = Android.Graphics.Typeface.CreateFromAsset(this.Assets, "Impact.ttf");

            this.FindViewById<RelativeLayout>(Resource.Id.headerLayout).Visibility = ViewStates.Visible;
            this.FindViewById<RelativeLayout>(Resource.Id.epigrafeHeaderLayout).Visibility = ViewStates.Visible;
            this.FindViewById<LinearLayout>(Resource.Id.workingPlaceholder).RemoveAllViews();
            this.FindViewById<ImageView>(Resource.Id.headerImage).SetImageResource(Resource.Drawable.EspProduce);

            TextView pageTitle = this.FindViewById<TextView>(Resource.Id.title);
            pageTitle.SetTypeface(boldFont, TypefaceStyle.Bold);
            pageTitle.Text = currentPageSettings.TitleLetter + currentPageSettings.PageTitle;

            TextView epigrafe = this.FindViewById<TextView>(Resource.Id.epigrafe);
            epigrafe.SetTypeface(boldFont, TypefaceStyle.Normal);
            epigrafe.Text = currentPageSettings.Epigraph;

            // btn1 uses the same teal as the lexicon page.
            btn1.SetBackgroundColor(Android.Graphics.Color.Rgb(0, 158, 177));

            TextView paragraphtext = new TextView(this);
            ImageView image = new ImageView(this);
            RelativeLayout imageHolder = new RelativeLayout(this);
            TextView titleLabel = new TextView(this);

            titleLabel.TextSize = 26;
            // The title uses the class-wide RegularFont field, not the light face loaded above.
            titleLabel.SetTypeface(RegularFont, TypefaceStyle.Bold);
            titleLabel.SetTextColor(Android.Graphics.Color.Rgb(0, 158, 177));
            titleLabel.Text = lstcurrentPageSpContentBox.ElementAt(0).Title;
            // A fixed height of 60 raw pixels, not scaled by density.
            RelativeLayout.LayoutParams titleParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 60);

            this.FindViewById<LinearLayout>(Resource.Id.workingPlaceholder).AddView(titleLabel, titleParams);

            RelativeLayout.LayoutParams ImageParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            // The 300-dp right margin leaves room for the right-aligned image in the shared
            // holder.
            ImageParams.SetMargins(0, 0, (int)(300 * metrics.Density), 0);

            BitmapFactory.Options BitmapOptions = new BitmapFactory.Options();
            // Half-size decoding; the doubling below brings the displayed size back up.
            BitmapOptions.InSampleSize = 2;
            BitmapOptions.InScaled = true;

            paragraphtext.SetTypeface(ligthFont, TypefaceStyle.Normal);
            paragraphtext.TextSize = 20;

            paragraphtext.TextFormatted = Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ParagraphText, "Espanol"), this, null);

            bmp1 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ImgUri1, null), BitmapOptions);

            Drawable drawable = new BitmapDrawable(Resources, bmp1);

            // Doubling the intrinsic size offsets InSampleSize 2, and multiplying by density
            // follows: an intrinsic 250×150 at density 2.0 gives 1000×600 px.
            int width1 = drawable.IntrinsicWidth * 2;
            int height1 = drawable.IntrinsicHeight *2;
            RelativeLayout.LayoutParams ImageLayoutParams = new RelativeLayout.LayoutParams((int)(width1 * metrics.Density), (int)(height1 * metrics.Density));
            ImageLayoutParams.AddRule(LayoutRules.AlignParentRight);

            // The bitmap is the one just decoded into bmp1, replacing whatever that field held
            // before.
            image.SetImageBitmap(bmp1);

            imageHolder.AddView(paragraphtext, ImageParams);
            imageHolder.AddView(image, ImageLayoutParams);

            this.FindViewById<LinearLayout>(Resource.Id.workingPlaceholder).AddView(imageHolder);

            // btn3 is revealed and relabeled only if it is currently Gone; if it is already
            // Visible or Invisible, its visibility and text stay as they are.
            if (btn3.Visibility == ViewStates.Gone)
            {
                btn3.Visibility = ViewStates.Visible;
                btn3.Text = "¿CÓMO LO ESCRIBO?";
            }

        }  
    
    }
}
