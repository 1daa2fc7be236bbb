/*
 * Fills the activity's content area for one page of a book, with one loader per page kind: a
 * reading page, an interpret page, a study page, a grammar page and a lexicon page. Each loader
 * shows the main and left panels, sets the section icon, title and epigraph from
 * currentPageSettings, clears ContentLayout, and adds new TextViews and ImageViews. Text goes
 * through parser.ParseForSearch and then Html.FromHtml, with the activity passed as the image
 * getter. Images are decoded from file paths into the shared bmp1 and bmp2 fields. Callers must
 * fill lstFileContentText, lstcurrentPageSpContentBox and lstcurrentPageImages first, because
 * ElementAt(0) throws on an empty list.
 */
using System;
using System.Linq;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using LorraRio.Books.BookModels;
using IxveTor.Classes;
using IxveTor;


namespace IxveTor.Activities
{
    public partial class Ingles : Activity, Android.Text.Html.IImageGetter
    {
        /// <summary>
        /// Builds the reading page: a title row, the first paragraph with a wide right margin, and
        /// a right-aligned image column beside it. It also wires btn6 to switch between this view
        /// and a box from lstcurrentPageSpContentBox.
        /// </summary>
        void LoadLeoText()
        {
            //recursos
            myParser parser = new myParser();
            // The typeface is loaded from assets on each call and is used only for the epigraph.
            Typeface myfont = Typeface.CreateFromAsset(Assets, "Impact.ttf");
            RelativeLayout principal = (RelativeLayout)FindViewById(Resource.Id.rlprin);
            principal.Visibility = ViewStates.Visible;

            //layout
            RelativeLayout TextWithImage = new RelativeLayout(this);
            TextView titulo = (TextView)FindViewById(Resource.Id.textTitles);
            LinearLayout LL1 = (LinearLayout)FindViewById(Resource.Id.ContentLayout);
            LL1.RemoveAllViews();
            TextWithImage.RemoveAllViews();

            //Cargar
            lstCurrentPageContentText = lstFileContentText.ElementAt(currentPageNumber);

            //Imagenes.
            BitmapFactory.Options options = new BitmapFactory.Options();
            options.InSampleSize = 1;

            //Epigrafe
            TextView contEpi = (TextView)FindViewById(Resource.Id.textEpigrafe);
            contEpi.SetTypeface(myfont, TypefaceStyle.Normal);
            contEpi.Text = currentPageSettings.Epigraph;

            //Densidad
            DisplayMetrics metrics = Resources.DisplayMetrics;

            //glosario
            btn5.Text = "Glosary";
            btn5.Visibility = ViewStates.Visible;
            // Resetting indexsp makes the first btn6 tap show the first box of
            // lstcurrentPageSpContentBox.
            indexsp = 0;
            RelativeLayout iz = (RelativeLayout)FindViewById(Resource.Id.rlleft);
            iz.Visibility = ViewStates.Visible;
            ImageView izquierda = (ImageView)FindViewById(Resource.Id.imgapp);
            izquierda.SetImageResource(Resource.Drawable.IconEnglish);
            LinearLayout image = new LinearLayout(this);
            image.Orientation = Orientation.Vertical;

            TextView title = new TextView(this);
            title.TextSize = 26;
            title.SetTypeface(RegularFont, TypefaceStyle.Bold);

            TextView LeoCont = new TextView(this);
            LeoCont.TextSize = 24;
            // The title row is 60 raw pixels high, because this value is not multiplied by
            // metrics.Density.
            RelativeLayout.LayoutParams LL = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 60);
            RelativeLayout.LayoutParams lp = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            // The 430 dp right margin is converted to pixels, for example 860 px at density 2.0.
            // It keeps the paragraph clear of the space where the right-aligned images are placed.
            lp.SetMargins(0, 0, (int)(430 * metrics.Density), 0);
            // TitleLetter is parsed with the "Ingles" argument and PageTitle with "Espanol", and
            // the two results are joined. Passing this as the image getter lets img tags resolve
            // through the activity's IImageGetter implementation.
            titulo.TextFormatted = Android.Text.Html.FromHtml(parser.ParseForSearch(currentPageSettings.TitleLetter, "Ingles") + parser.ParseForSearch(currentPageSettings.PageTitle, "Espanol"), this, null);
            string mytext = parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, "Ingles");
            LeoCont.TextFormatted = Android.Text.Html.FromHtml(mytext, this, null);
            mytext = parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).Title, "Ingles");
            title.TextFormatted = Android.Text.Html.FromHtml(mytext, this, null);
            LL1.AddView(title, LL);
            TextWithImage.AddView(LeoCont, lp);
            LL1.AddView(TextWithImage);

            // When the page has no images, only the title and paragraph are shown.
            if (lstcurrentPageImages.Count() != 0)
            {
                image.RemoveAllViews();
                // Each image gets its own ImageView, which is stacked in the vertical LinearLayout
                // image. That container is then placed in TextWithImage.
                foreach (ImageContent cont in lstcurrentPageImages)
                {
                    ImageView View1 = new ImageView(this);
                    //image container
                    BitmapFactory.Options ops = new BitmapFactory.Options();
                    // Sample size 2 decodes every second pixel in each direction, so an 800x600
                    // file becomes a 400x300 bitmap.
                    ops.InSampleSize = 2;
                    try
                    {
                        string uri = parser.ParseForSearch(cont.ImgUri, "Ingles");
                        bmp1 = null;
                        bmp1 = BitmapFactory.DecodeFile(uri, ops);
                        Drawable d = new BitmapDrawable(Resources, bmp1);
                        int width = d.IntrinsicWidth;
                        int height = d.IntrinsicHeight;
                        // The layout size is the drawable's intrinsic size times Density. For
                        // example, 400x300 at density 1.5 gives 600x450 pixels.
                        LinearLayout.LayoutParams Img = new LinearLayout.LayoutParams((int)(width * metrics.Density), (int)(height * metrics.Density));
                        RelativeLayout.LayoutParams ajus = new RelativeLayout.LayoutParams((int)(width * metrics.Density), ViewGroup.LayoutParams.WrapContent);
                        // ajus pins the column to the right edge of TextWithImage, where the
                        // paragraph's right margin leaves room. Its width equals the scaled image
                        // width and its height wraps.
                        ajus.AddRule(LayoutRules.AlignParentRight);
                        Img.Gravity = GravityFlags.Right;
                        View1.SetImageBitmap(bmp1);
                        image.AddView(View1, Img);
                        TextWithImage.AddView(image, ajus);
                    }
                    catch
                    {
                        // A failed decode or layout step clears bmp1 and the loop moves on to the
                        // next image, so one bad file does not stop the page.
                        bmp1 = null;
                    }
                }
            }

            btn6.Visibility = ViewStates.Visible;
            // Foo is a field, so only the first load adds the Click handler to btn6; a second
            // handler would undo each tap of the first.
            if (Foo == false)
            {
                Foo = true;
                // The delegate captures the locals of this first call: LL1, TextWithImage,
                // LeoCont, title, image, lp, LL, parser and mytext. Because the handler is added
                // only once, later taps work on these captured objects.
                btn6.Click += delegate
                {
                    btn6.SetBackgroundColor(Color.Rgb(247, 143, 30));
                    // When tf is false the reading view is showing. A tap replaces it with the box
                    // at indexsp and turns btn6 orange.
                    if (tf == false)
                    {
                        LL1.RemoveAllViews();
                        TextWithImage.RemoveAllViews();
                        tf = true;

                        // indexsp must be a valid index into lstcurrentPageSpContentBox, or
                        // ElementAt throws outside the try block.
                        mytext = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(indexsp).ParagraphText, "Ingles");
                        LeoCont.TextFormatted = Android.Text.Html.FromHtml(mytext, this, null);
                        LL1.AddView(LeoCont);
                        ImageView View = new ImageView(this);
                        BitmapFactory.Options options2 = new BitmapFactory.Options();
                        // Sample size 1 decodes the box image at full resolution.
                        options2.InSampleSize = 1;

                        try
                        {
                            string uri = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(indexsp).ImgUri1, "");
                            bmp1 = BitmapFactory.DecodeFile(uri, options2);
                            View.SetImageBitmap(bmp1);
                            LL1.AddView(View);
                        }
                        catch
                        {
                            // If the image fails to load, the box shows only its paragraph.
                            bmp1 = null;
                        }
                    }
                    else
                    {
                        // The second tap turns btn6 back to gray and resets tf and indexsp. It
                        // then rebuilds the reading layout as on load, so tf alternates with each
                        // tap.
                        btn6.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
                        LL1.RemoveAllViews();
                        TextWithImage.RemoveAllViews();
                        tf = false;
                        indexsp = 0;

                        mytext = parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, "Ingles");
                        LeoCont.TextFormatted = Android.Text.Html.FromHtml(mytext, this, null);
                        mytext = parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).Title, "Ingles");
                        title.TextFormatted = Android.Text.Html.FromHtml(mytext, this, null);
                        LL1.AddView(title, LL);
                        TextWithImage.AddView(LeoCont, lp);
                        LL1.AddView(TextWithImage);

                        // The page images are decoded again from their files on each switch back;
                        // earlier bitmaps are not reused.
                        if (lstcurrentPageImages.Count() != 0)
                        {
                            image.RemoveAllViews();
                            foreach (ImageContent cont in lstcurrentPageImages)
                            {
                                ImageView View1 = new ImageView(this);
                                //image container
                                BitmapFactory.Options ops = new BitmapFactory.Options();
                                ops.InSampleSize = 2;
                                try
                                {
                                    string uri = parser.ParseForSearch(cont.ImgUri, "");
                                    bmp1 = null;
                                    bmp1 = BitmapFactory.DecodeFile(uri, ops);
                                    Drawable d = new BitmapDrawable(Resources, bmp1);
                                    int width = d.IntrinsicWidth;
                                    int height = d.IntrinsicHeight;
                                    // The sizing is the same as on the first load: intrinsic size
                                    // times Density, pinned to the right.
                                    LinearLayout.LayoutParams Img = new LinearLayout.LayoutParams((int)(width * metrics.Density), (int)(height * metrics.Density));
                                    RelativeLayout.LayoutParams ajus = new RelativeLayout.LayoutParams((int)(width * metrics.Density), ViewGroup.LayoutParams.WrapContent);
                                    ajus.AddRule(LayoutRules.AlignParentRight);
                                    Img.Gravity = GravityFlags.Right;
                                    View1.SetImageBitmap(bmp1);
                                    image.AddView(View1, Img);
                                    TextWithImage.AddView(image, ajus);
                                }
                                catch
                                {
                                    bmp1 = null;
                                }
                            }
                        }
                    }
                };
            }

        }

        /// <summary>
        /// Builds the interpret page: the first box's title in green, its paragraph, and its image
        /// at full resolution, stacked vertically in ContentLayout.
        /// </summary>
        void LoadInterpretoUnTexto()
        {
            RelativeLayout principal = (RelativeLayout)FindViewById(Resource.Id.rlprin);
            principal.Visibility = ViewStates.Visible;
            RelativeLayout iz = (RelativeLayout)base.FindViewById(Resource.Id.rlleft);
            iz.Visibility = ViewStates.Visible;
            LinearLayout contenedor = (LinearLayout)FindViewById(Resource.Id.ContentLayout);
            contenedor.RemoveAllViews();
            ImageView izquierda = (ImageView)FindViewById(Resource.Id.imgapp);
            izquierda.SetImageResource(Resource.Drawable.IconInterpretar);
            // fuente is used for the title text and fuente1 for the page title and epigraph.
            Typeface fuente = Typeface.CreateFromAsset(Assets, "frutiger-lt-45-light-1361546693.ttf");
            Typeface fuente1 = Typeface.CreateFromAsset(Assets, "Impact.ttf");

            TextView titulo = (TextView)base.FindViewById(Resource.Id.textTitles);
            titulo.SetTypeface(fuente1, TypefaceStyle.Bold);
            titulo.Text = currentPageSettings.TitleLetter + currentPageSettings.PageTitle;
            TextView epigrafe = (TextView)FindViewById(Resource.Id.textEpigrafe);
            epigrafe.SetTypeface(fuente1, TypefaceStyle.Normal);
            epigrafe.Text = currentPageSettings.Epigraph;

            TextView text1 = new TextView(this);
            TextView text2 = new TextView(this);
            ImageView imagen = new ImageView(this);
            BitmapFactory.Options options = new BitmapFactory.Options();
            options.InSampleSize = 1;
            text1.Text = lstcurrentPageSpContentBox.ElementAt(0).Title;
            text1.TextSize = 26;
            text1.SetTypeface(fuente, TypefaceStyle.Bold);
            text1.SetTextColor(Color.Rgb(69, 173, 78));
            contenedor.AddView(text1);
            // btn1 gets the same green as the title; each loader sets btn1 to its own section
            // color.
            btn1.SetBackgroundColor(Color.Rgb(69, 173, 78));
            // This call uses the parser member, because this method declares no local parser.
            text2.TextFormatted = Android.Text.Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ParagraphText, "ingles"), this, null);
            text2.TextSize = 20;
            contenedor.AddView(text2);
            try
            {
                string uri = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ImgUri1, "");
                // The previous bitmap is recycled before the new decode to release its pixel
                // memory. The views that showed it were removed from ContentLayout by the
                // RemoveAllViews call above.
                if (bmp1 != null)
                {
                    bmp1.Recycle();
                }
                bmp1 = null;
                bmp1 = BitmapFactory.DecodeFile(uri, options);
                imagen.SetImageBitmap(bmp1);
                contenedor.AddView(imagen);
            }
            catch
            {
                // If the image fails, the page keeps the title and paragraph without an image.
                bmp1 = null;

            }
        }

        /// <summary>
        /// Builds the study page: a teal title, then a row with the paragraph on the left and the
        /// first image pinned right, then the second image stretched below. Neither image decode
        /// here is wrapped in a try block.
        /// </summary>
        void LoadEstudioUnTexto()
        {
            Typeface fuente = Typeface.CreateFromAsset(Assets, "frutiger-lt-45-light-1361546693.ttf");
            Typeface fuente1 = Typeface.CreateFromAsset(Assets, "Impact.ttf");
            RelativeLayout iz = (RelativeLayout)base.FindViewById(Resource.Id.rlleft);
            iz.Visibility = ViewStates.Visible;
            LinearLayout contenedor = (LinearLayout)FindViewById(Resource.Id.ContentLayout);
            contenedor.RemoveAllViews();

            ImageView izquierda = (ImageView)FindViewById(Resource.Id.imgapp);
            izquierda.SetImageResource(Resource.Drawable.IconEstudiar);

            TextView titulo = (TextView)base.FindViewById(Resource.Id.textTitles);
            titulo.SetTypeface(fuente1, TypefaceStyle.Bold);
            titulo.Text = currentPageSettings.TitleLetter + currentPageSettings.PageTitle;
            btn1.SetBackgroundColor(Color.Rgb(24, 159, 175));
            RelativeLayout principal = (RelativeLayout)FindViewById(Resource.Id.rlprin);
            principal.Visibility = ViewStates.Visible;
            DisplayMetrics metrics = Resources.DisplayMetrics;
            RelativeLayout textImg = new RelativeLayout(this);
            TextView text2 = new TextView(this);
            ImageView imagen = new ImageView(this);
            ImageView imagen2 = new ImageView(this);
            TextView epigrafe = (TextView)FindViewById(Resource.Id.textEpigrafe);
            epigrafe.SetTypeface(fuente1, TypefaceStyle.Normal);
            epigrafe.Text = currentPageSettings.Epigraph;

            TextView text1 = new TextView(this);
            text1.TextSize = 26;
            text1.SetTypeface(RegularFont, TypefaceStyle.Bold);
            text1.SetTextColor(Color.Rgb(24, 159, 175));
            text1.Text = lstcurrentPageSpContentBox.ElementAt(0).Title;
            // The title row is 60 raw pixels high.
            RelativeLayout.LayoutParams LL = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 60);
           
           
            contenedor.AddView(text1, LL);

            RelativeLayout.LayoutParams lp = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            // The 300 dp right margin, for example 600 px at density 2.0, leaves room for the
            // image pinned on the right.
            lp.SetMargins(0, 0, (int)(300 * metrics.Density), 0);


            BitmapFactory.Options options = new BitmapFactory.Options();
            // The first image is decoded at half size in each direction; options2 decodes the
            // second at full size.
            options.InSampleSize = 2;
            options.InScaled = true;

            BitmapFactory.Options options2 = new BitmapFactory.Options();
            options2.InSampleSize = 1;
            options2.InScaled = true;

            text2.SetTypeface(fuente, TypefaceStyle.Normal);
            text2.TextSize = 20;
            // On this page the paragraph is parsed with the "Espanol" argument.
            text2.TextFormatted=Android.Text.Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ParagraphText,"Espanol"), this, null);
            bmp1 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ImgUri1, null), options);

            Drawable d = new BitmapDrawable(Resources, bmp1);
            // Doubling the intrinsic size offsets the sample size of 2. For example, a 600x400
            // file decodes to 300x200, is doubled to 600x400, and becomes 900x600 px at density
            // 1.5.
            int width = d.IntrinsicWidth * 2;
            int height = d.IntrinsicHeight * 2;
            RelativeLayout.LayoutParams Img = new RelativeLayout.LayoutParams((int)(width * metrics.Density), (int)(height * metrics.Density));
            // This rule places the image at the right edge of textImg, beside the margined
            // paragraph.
            Img.AddRule(LayoutRules.AlignParentRight);

            imagen.SetImageBitmap(bmp1);
            textImg.AddView(text2, lp);
            textImg.AddView(imagen, Img);

            contenedor.AddView(textImg);

            // The second image goes into bmp2, so bmp1 still holds the first.
            bmp2 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ImgUri2, null), options2);
            Drawable c = new BitmapDrawable(Resources, bmp2);
            int width2 = c.IntrinsicWidth;
            int height2 = c.IntrinsicHeight;

            // The layout size is the full-size intrinsic size times Density. A 100 px bottom
            // margin leaves space under the image.
            RelativeLayout.LayoutParams screen = new RelativeLayout.LayoutParams((int)(width2 * metrics.Density), (int)(height2 * metrics.Density));
            screen.SetMargins(0, 0, 0, 100);
            imagen2.SetImageBitmap(bmp2);
            // FitXy stretches the bitmap to fill exactly the layout bounds set above.
            imagen2.SetScaleType(ImageView.ScaleType.FitXy);
            contenedor.AddView(imagen2, screen);

        }

        /// <summary>
        /// Builds the grammar page: a red title, the paragraph, and one image from the first box,
        /// stacked vertically.
        /// </summary>
        void GramaticaEnUso()
        {
            DisplayMetrics metrics = Resources.DisplayMetrics;
            Typeface fuente = Typeface.CreateFromAsset(Assets, "frutiger-lt-45-light-1361546693.ttf");
            Typeface fuente1 = Typeface.CreateFromAsset(Assets, "Impact.ttf");

            RelativeLayout principal = (RelativeLayout)FindViewById(Resource.Id.rlprin);
            principal.Visibility = ViewStates.Visible;
            RelativeLayout iz = (RelativeLayout)base.FindViewById(Resource.Id.rlleft);
            iz.Visibility = ViewStates.Visible;
            LinearLayout contenedor = (LinearLayout)FindViewById(Resource.Id.ContentLayout);
            contenedor.RemoveAllViews();
            ImageView izquierda = (ImageView)FindViewById(Resource.Id.imgapp);
            izquierda.SetImageResource(Resource.Drawable.IconGram);

            TextView titulo = (TextView)FindViewById(Resource.Id.textTitles);
            titulo.SetTypeface(fuente1, TypefaceStyle.Bold);
            titulo.Text = currentPageSettings.TitleLetter + currentPageSettings.PageTitle;
            TextView epigrafe = (TextView)FindViewById(Resource.Id.textEpigrafe);
            epigrafe.SetTypeface(fuente1, TypefaceStyle.Normal);
            epigrafe.Text = currentPageSettings.Epigraph;

            BitmapFactory.Options options = new BitmapFactory.Options();
            // Half-size decoding is offset by doubling the intrinsic size below, as on the study
            // page.
            options.InSampleSize = 2;
            options.InScaled = true;
            TextView text1 = new TextView(this);
            TextView text2 = new TextView(this);
            ImageView imagen = new ImageView(this);

            // btn1 gets the same red as the title.
            btn1.SetBackgroundColor(Color.Rgb(194, 35, 45));

            text1.SetTypeface(fuente, TypefaceStyle.Bold);
            text1.TextSize = 26;
            text1.SetTextColor(Color.Rgb(194, 35, 45));
            text1.Text = lstcurrentPageSpContentBox.ElementAt(0).Title;
            contenedor.AddView(text1);
            text2.SetTypeface(fuente, TypefaceStyle.Normal);
            text2.TextSize = 20;
            text2.TextFormatted = Android.Text.Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ParagraphText,"ingles"),this,null);
            contenedor.AddView(text2);

            // This decode has no try block, unlike the interpret and lexicon loaders.
            bmp1 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ImgUri1, null), options);
            Drawable d = new BitmapDrawable(Resources, bmp1);
            int width = d.IntrinsicWidth * 2;
            int height = d.IntrinsicHeight * 2;
            // The layout size is the intrinsic size times 2 times Density. For example, a 200x100
            // drawable becomes 400x200, then 800x400 px at density 2.0.
            RelativeLayout.LayoutParams Img = new RelativeLayout.LayoutParams((int)(width * metrics.Density), (int)(height * metrics.Density));
            Img.AddRule(LayoutRules.AlignParentRight);
            imagen.SetImageBitmap(bmp1);
            contenedor.AddView(imagen, Img);
        }

        /// <summary>
        /// Builds the lexicon page: a maroon title, the first box's paragraph, and then every image
        /// in lstcurrentPageImages at full resolution, stacked vertically.
        /// </summary>
        void LoadLexico()
        {
            Typeface fuente = Typeface.CreateFromAsset(Assets, "frutiger-lt-45-light-1361546693.ttf");
            Typeface fuente1 = Typeface.CreateFromAsset(Assets, "Impact.ttf");
            RelativeLayout principal = (RelativeLayout)FindViewById(Resource.Id.rlprin);  
            principal.Visibility = ViewStates.Visible;
            RelativeLayout iz = (RelativeLayout)FindViewById(Resource.Id.rlleft);
            iz.Visibility = ViewStates.Visible;
            LinearLayout contenedor = (LinearLayout)FindViewById(Resource.Id.ContentLayout);
            contenedor.RemoveAllViews();
            ImageView izquierda = (ImageView)FindViewById(Resource.Id.imgapp);
            izquierda.SetImageResource(Resource.Drawable.IconLex);

            TextView titulo = (TextView)FindViewById(Resource.Id.textTitles);
            titulo.SetTypeface(fuente1, TypefaceStyle.Bold);
            titulo.Text = currentPageSettings.TitleLetter + currentPageSettings.PageTitle;
            TextView epigrafe = (TextView)FindViewById(Resource.Id.textEpigrafe);
            epigrafe.SetTypeface(fuente1, TypefaceStyle.Normal);
            epigrafe.Text = currentPageSettings.Epigraph;
            //Imagenes
            BitmapFactory.Options options = new BitmapFactory.Options();
            // Sample size 1 keeps the images at full resolution.
            options.InSampleSize = 1;
            TextView text1 = new TextView(this);
            TextView text2 = new TextView(this);
            // btn1 gets the same maroon as the title.
            btn1.SetBackgroundColor(Color.Rgb(161, 9, 71));
            text1.SetTypeface(fuente, TypefaceStyle.Bold);
            text1.TextSize = 26;
            text1.SetTextColor(Color.Rgb(161, 9, 71));
            text1.Text = lstcurrentPageSpContentBox.ElementAt(0).Title;
            contenedor.AddView(text1);
            text2.SetTypeface(fuente, TypefaceStyle.Normal);
            text2.TextSize = 20;
            text2.TextFormatted = Android.Text.Html.FromHtml(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt(0).ParagraphText, "ingles"), this, null);
            contenedor.AddView(text2);
            try
            {
                //image container
                foreach (ImageContent cont in lstcurrentPageImages)
                {
                    // Each image gets its own ImageView added directly to ContentLayout, with no
                    // explicit size, so it takes its default wrap size.
                    ImageView View1 = new ImageView(this);
                    string uri = parser.ParseForSearch(cont.ImgUri, string.Empty);
                    bmp1 = null;
                    bmp1 = BitmapFactory.DecodeFile(uri, options);
                    View1.SetImageBitmap(bmp1);
                    contenedor.AddView(View1);
                }
            }
            catch
            {
                // Because the try block wraps the whole loop, the first failing image clears bmp1
                // and skips every image after it.
                bmp1 = null;
            }
        }
    }
}
