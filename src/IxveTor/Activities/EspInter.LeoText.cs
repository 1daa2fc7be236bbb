/*
 * Builds the reading screen for the current page's text. It picks the page's content entries by
 * currentPageNumber, fills the epigraph and title letter, and lays an entry out as a title above
 * paragraph text, with a page image pinned to the right. A page with more than one entry gets the
 * two-part panel, whose arrow buttons swap between entries 0 and 1 and record the choice in
 * indexsp; a page with one entry gets the single panel. In both, btn6 toggles between that layout
 * and the SpContentBox at indexsp, and btn5 toggles a glossary list. The fields btncr, ys1 and tf
 * hold toggle state shared with the click handlers, which read the page lists at click time.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using LorraRio.Books.BookModels;
using Android.Graphics;
using Android.Text.Style;
using Android.Text.Method;
using IxveTor.Classes;
using Android.Text;

namespace IxveTor.Activities
{
    public partial class EspInter : Activity, Html.IImageGetter
    {

        /// <summary>
        /// Callers must first set lstFileContentText, currentPageNumber, currentPageSettings and
        /// the per-page image, glossary and SpContentBox lists, because every branch reads them,
        /// and btn5, btn6 and RegularFont must already be assigned.
        /// </summary>
        private void LoadLeoText()
        {
            // The Impact face is loaded from assets on every call and is used only for the
            // epigraph.
            Typeface komikaTitle = Typeface.CreateFromAsset(Assets, "Impact.ttf");
            RelativeLayout rll = FindViewById<RelativeLayout>(Resource.Id.leotextla);
            rll.Visibility = ViewStates.Visible;
            // TextWithImage is a new RelativeLayout per call that holds the paragraph on the left
            // and the image on the right; it goes into LL1 as a single child.
            RelativeLayout TextWithImage = new RelativeLayout(this);
            TextView TLetter = FindViewById<TextView>(Resource.Id.textview2);

            LinearLayout LL1 = FindViewById<LinearLayout>(Resource.Id.linear21);            
            // Clearing LL1 first drops whatever an earlier call or click left there, so views are
            // not stacked when this method runs again.
            LL1.RemoveAllViews(); TextWithImage.RemoveAllViews();
            
            // ElementAt throws ArgumentOutOfRangeException when currentPageNumber is not below the
            // number of pages in lstFileContentText.
            lstCurrentPageContentText = lstFileContentText.ElementAt<IEnumerable<ContentText>>(currentPageNumber);
            BitmapFactory.Options options = new BitmapFactory.Options();
            options.InSampleSize = 1;

            TextView Epigraph = FindViewById<TextView>(Resource.Id.epinter3);
            Epigraph.SetTypeface(komikaTitle, TypefaceStyle.Normal);
            // The epigraph comes straight from currentPageSettings as plain text, without the
            // parser or HTML rendering used for the other text.
            Epigraph.Text = currentPageSettings.Epigraph;
            // metrics.Density converts dp to pixels for the margin and image sizes computed below.
            var metrics = Resources.DisplayMetrics;
            ImageButton nextbutton = FindViewById<ImageButton>(Resource.Id.nextleotext);
            ImageButton previousbutton = FindViewById<ImageButton>(Resource.Id.previousleotext);
            TextView LeoPage = FindViewById<TextView>(Resource.Id.textleopage);
            btn5.Text = "Glosario";
            // btn5 is relabeled and shown on every call, while its click behavior is wired only
            // once.
            btn5.Visibility = ViewStates.Visible;
            TextView text5 = FindViewById<TextView>(Resource.Id.textglosario);
            // Like btn6's, this handler is added only on the first call (btncr is still false
            // then): a second one would flip ys1 back on the same tap.
            if (btncr == false)
            btn5.Click += (c, d) =>
            {
                // ys1 is the glossary's open or closed state; it is a field, so it persists across
                // calls and pages.
                if (ys1 == false)
                {

                    // Rgb(194, 33, 38) is the same red as the #C22126 used for the glossary words,
                    // marking the button as active.
                    btn5.SetBackgroundColor(Color.Rgb(194, 33, 38));
                    text5.Visibility = ViewStates.Visible;
                    int i = 0;
                    ys1 = true;
                    string tl, tl1;
                    string tg1 = string.Empty;
                    // Each entry becomes one line: the word in bold red followed by a colon, then
                    // its definition and a <br>. For example, entries (A, x) and (B, y) give the
                    // two lines "A: x" and "B: y". The counter i walks the same sequence as the
                    // foreach, so gl and ElementAt(i) name the same entry. An empty list leaves
                    // tg1 empty and the text blank.
                    foreach (Glosary gl in lstCurrentPageGlosary)
                    {
                        // This uses the activity's parser field, while the branches below each
                        // create a local myParser.
                        tl = this.parser.ParseForSearch(lstCurrentPageGlosary.ElementAt<Glosary>(i).GlosaryWord, "Espanol");
                        tl1 = this.parser.ParseForSearch(lstCurrentPageGlosary.ElementAt<Glosary>(i).Definition, "Espanol");
                        tg1 = tg1 + "<b><font color=#C22126>" + tl + "</font>:</b> " + tl1 + "<br>";
                        i++;
                    }
                    // Passing this as the image getter lets any img tags in the parsed text be
                    // resolved by the activity's Html.IImageGetter implementation; null means no
                    // custom tag handler.
                    text5.TextFormatted = Html.FromHtml(tg1, this, null);
                    text5.TextSize = 15;
                }
                else
                {
                    // Closing restores the gray background and hides the list; the text is rebuilt
                    // from the current list on the next open.
                    btn5.SetBackgroundColor(Color.ParseColor("#a7a9ac"));
                    text5.Visibility = ViewStates.Gone;
                    ys1 = false;
                }
            };

            //numeros miniatura
            if (lstCurrentPageContentText.Count() > 1)
            {
                // More than one entry selects the two-part panel, and only entries 0 and 1 are
                // ever shown by it.
                RelativeLayout rl2 = FindViewById<RelativeLayout>(Resource.Id.presleotext);
                rl2.Visibility = ViewStates.Visible;
                myParser parser = new myParser();
                TextView title = new TextView(this);
                title.TextSize = 26f;
                title.SetTypeface(RegularFont, TypefaceStyle.Bold);
                TextView LeoCont = new TextView(this);
                LeoCont.TextSize = 20f;
                // The title row spans the full width and is 60 raw pixels high, not scaled by
                // density.
                RelativeLayout.LayoutParams LL = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 60);                
                RelativeLayout.LayoutParams lp = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                // The paragraph keeps a right margin of 300 dp in pixels, for example 600 px at
                // Density 2.0, which leaves the strip where the image is aligned to the parent's
                // right edge.
                lp.SetMargins(0, 0, (int)(300 * metrics.Density), 0);
                // The title letter and page title are parsed separately and concatenated before
                // HTML rendering, so they show as one run of text.
                TLetter.TextFormatted = Html.FromHtml(parser.ParseForSearch(currentPageSettings.TitleLetter, "Espanol") + parser.ParseForSearch(currentPageSettings.PageTitle, "Espanol"), this, null);
                string mytext = parser.ParseForSearch(lstCurrentPageContentText.ElementAt<ContentText>(0).ParagraphText, "Espanol");
                LeoCont.TextFormatted = Html.FromHtml(mytext, this, null);
                mytext= parser.ParseForSearch(lstCurrentPageContentText.ElementAt<ContentText>(0).Title, "Espanol");
                title.TextFormatted= Html.FromHtml(mytext, this, null);
                LL1.AddView(title, LL);
                TextWithImage.AddView(LeoCont, lp);
                LL1.AddView(TextWithImage);
                // The panel opens on entry 0; indexsp mirrors which entry is shown so that btn6
                // can open the matching SpContentBox.
                LeoPage.Text = "1 de 2"; indexsp = 0;
                // With no images, the text is shown alone. Otherwise entry 0 uses image 0 and
                // entry 1 uses image 1, so the image list is read in step with the content
                // entries.
                if (lstcurrentPageImages.Count() != 0)
                {
                    ImageView Page = new ImageView(this);
                    BitmapFactory.Options options1 = new BitmapFactory.Options();
                    // InSampleSize 2 decodes at half width and half height, a quarter of the
                    // pixels; for example, a 1600x1200 file becomes 800x600.
                    options1.InSampleSize = 2;
                    try
                    {
                        // ImgUri is parsed with an empty second argument, and the result is handed
                        // to DecodeFile as a file path.
                        string _file = parser.ParseForSearch(lstcurrentPageImages.ElementAt<ImageContent>(0).ImgUri, string.Empty);
                        // The previous bitmap is recycled before the new one is decoded, so its
                        // native pixel memory is released before more is allocated.
                        if (bmp1 != null)
                        {
                            bmp1.Recycle(); 
                        }
                        bmp1 = null;
                        bmp1 = BitmapFactory.DecodeFile(_file, options1);
                        Android.Graphics.Drawables.Drawable d = new Android.Graphics.Drawables.BitmapDrawable(Resources, bmp1);
                        int width = (d as Android.Graphics.Drawables.BitmapDrawable).IntrinsicWidth;
                        int height = (d as Android.Graphics.Drawables.BitmapDrawable).IntrinsicHeight;
                        // The view is sized from the drawable's intrinsic size times Density, so
                        // an 800x600 drawable at Density 2.0 gives a 1600x1200 px box.
                        // AlignParentRight places it to the right of the text inside
                        // TextWithImage.
                        RelativeLayout.LayoutParams mp = new RelativeLayout.LayoutParams((int)(width * metrics.Density), (int)(height * metrics.Density));
                        mp.AddRule(LayoutRules.AlignParentRight);
                        Page.SetImageBitmap(bmp1);
                        TextWithImage.AddView(Page, mp);
                    }
                    catch
                    {
                        // Any exception from decoding or layout is swallowed: bmp1 is cleared so
                        // the next recycle check skips it, and the image view is not added.
                        bmp1 = null;
                    }
                }

                // Unlike the btn5 and btn6 handlers, the arrow handlers are attached on every call
                // that reaches this branch, and each one captures the views, parser and layout
                // params created by that call.
                nextbutton.Click += (c, d) =>
                {
                    // Removing TextWithImage's children first lets LeoCont be added again, since a
                    // view can have only one parent at a time.
                    LL1.RemoveAllViews();
                    TextWithImage.RemoveAllViews();
                    // This handler always shows entry 0 and image 0, labels the view "1 de 2" and
                    // resets indexsp to 0.
                    LeoPage.Text = "1 de 2"; indexsp = 0;
                    mytext = parser.ParseForSearch(lstCurrentPageContentText.ElementAt<ContentText>(0).ParagraphText, "Espanol");
                    LeoCont.TextFormatted=Html.FromHtml(mytext, this, null);
                    mytext=parser.ParseForSearch(lstCurrentPageContentText.ElementAt<ContentText>(0).Title, "Espanol");
                    title.TextFormatted= Html.FromHtml(mytext, this, null);
                    LL1.AddView(title, LL);
                    TextWithImage.AddView(LeoCont, lp);
                    LL1.AddView(TextWithImage);
                    if (lstcurrentPageImages.Count() != 0)
                    {
                        ImageView Page = new ImageView(this);
                        BitmapFactory.Options options1 = new BitmapFactory.Options();
                        options1.InSampleSize = 2;
                        try
                        {
                            string _file = parser.ParseForSearch(lstcurrentPageImages.ElementAt<ImageContent>(0).ImgUri, string.Empty);
                            if (bmp1 != null)
                            {
                                bmp1.Recycle(); 
                            }
                            bmp1 = null;
                            bmp1 = BitmapFactory.DecodeFile(_file, options1);
                            Android.Graphics.Drawables.Drawable drawable = new Android.Graphics.Drawables.BitmapDrawable(Resources, bmp1);
                            int width = (drawable as Android.Graphics.Drawables.BitmapDrawable).IntrinsicWidth;
                            int height = (drawable as Android.Graphics.Drawables.BitmapDrawable).IntrinsicHeight;
                            RelativeLayout.LayoutParams mp = new RelativeLayout.LayoutParams((int)(width * metrics.Density), (int)(height * metrics.Density));
                            mp.AddRule(LayoutRules.AlignParentRight);
                            Page.SetImageBitmap(bmp1);
                            TextWithImage.AddView(Page, mp);
                        }
                        catch
                        {
                            bmp1 = null;
                        }

                    }
                };
                // This handler shows entry 1 with image 1, labels the view "2 de 2" and sets
                // indexsp to 1. With only one image, ElementAt(1) on the image list throws inside
                // the try below, so the text is shown without a picture.
                previousbutton.Click += (c, d) =>
                {
                    LL1.RemoveAllViews();
                    TextWithImage.RemoveAllViews();
                    LeoPage.Text = "2 de 2"; indexsp = 1;
                    mytext= parser.ParseForSearch(lstCurrentPageContentText.ElementAt<ContentText>(1).ParagraphText, "Espanol");
                    LeoCont.TextFormatted=Html.FromHtml(mytext, this, null);
                    mytext=parser.ParseForSearch(lstCurrentPageContentText.ElementAt<ContentText>(1).Title, "Espanol");
                    title.TextFormatted= Html.FromHtml(mytext, this, null);
                    LL1.AddView(title, LL);
                    TextWithImage.AddView(LeoCont, lp);
                    LL1.AddView(TextWithImage);
                    if (lstcurrentPageImages.Count() != 0)
                    {
                        ImageView Page = new ImageView(this);
                        BitmapFactory.Options options1 = new BitmapFactory.Options();
                        options1.InSampleSize = 2;
                        try
                        {
                            string _file = parser.ParseForSearch(lstcurrentPageImages.ElementAt<ImageContent>(1).ImgUri, string.Empty);
                            if (bmp1 != null)
                            {
                                bmp1.Recycle(); 
                            }
                            bmp1 = null;
                            bmp1 = BitmapFactory.DecodeFile(_file, options1);
                            Android.Graphics.Drawables.Drawable drawable = new Android.Graphics.Drawables.BitmapDrawable(Resources, bmp1);
                            int width = (drawable as Android.Graphics.Drawables.BitmapDrawable).IntrinsicWidth;
                            int height = (drawable as Android.Graphics.Drawables.BitmapDrawable).IntrinsicHeight;
                            RelativeLayout.LayoutParams mp = new RelativeLayout.LayoutParams((int)(width * metrics.Density), (int)(height * metrics.Density));
                            mp.AddRule(LayoutRules.AlignParentRight);
                            Page.SetImageBitmap(bmp1);
                            TextWithImage.AddView(Page, mp);
                        }
                        catch
                        {
                            bmp1 = null;
                        }

                    }
                };
                // btn6 is made visible on every call in this branch, while its handler is attached
                // only once below.
                btn6.Visibility = ViewStates.Visible;

                // Because btncr is set inside this guard, the btn6 handler is attached once for
                // the activity. It keeps using the title, LeoCont, TextWithImage and lp objects
                // from that first call, while the lists it reads are fields looked up at each
                // click.
                if (btncr == false)
                {
                    btncr = true;
                    btn6.Click += (c, d) =>
                    {
                        // When tf is false the normal layout is showing, so this opens the
                        // SpContentBox chosen by indexsp: its paragraph alone in LL1, then its
                        // image beneath.
                        if (tf == false)
                        {
                            LL1.RemoveAllViews(); TextWithImage.RemoveAllViews();
                            tf = true;
                            // ElementAt throws when lstcurrentPageSpContentBox has no entry at
                            // indexsp, and this line sits outside the try, so that exception is
                            // not caught here.
                            mytext= parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt<SpContentBox>(indexsp).ParagraphText, "Espanol");
                            LeoCont.TextFormatted=Html.FromHtml(mytext, this, null);
                            LL1.AddView(LeoCont);
                            ImageView img1 = new ImageView(this);
                            BitmapFactory.Options options1 = new BitmapFactory.Options();
                            // InSampleSize 1 decodes the box image at full size, unlike the halved
                            // side images.
                            options1.InSampleSize = 1;
                            try
                            {
                                string _file = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt<SpContentBox>(indexsp).ImgUri1, string.Empty);
                                bmp1 = BitmapFactory.DecodeFile(_file, options1);
                                img1.SetImageBitmap(bmp1);
                                LL1.AddView(img1);
                            }
                            catch
                            {
                                bmp1 = null;
                            }
                        }
                        else
                        {
                            // Closing the box always returns to entry 0 and resets indexsp,
                            // whichever entry was open before.
                            LL1.RemoveAllViews(); TextWithImage.RemoveAllViews();
                            tf = false;
                            LeoPage.Text = "1 de 2"; indexsp = 0;
                            mytext= parser.ParseForSearch(lstCurrentPageContentText.ElementAt<ContentText>(0).ParagraphText, "Espanol");
                            LeoCont.TextFormatted=Html.FromHtml(mytext, this, null);
                            mytext=parser.ParseForSearch(lstCurrentPageContentText.ElementAt<ContentText>(0).Title, "Espanol");
                            title.TextFormatted= Html.FromHtml(mytext, this, null);
                            LL1.AddView(title, LL);
                            TextWithImage.AddView(LeoCont, lp);
                            LL1.AddView(TextWithImage);
                            if (lstcurrentPageImages.Count() != 0)
                            {
                                ImageView Page = new ImageView(this);
                                BitmapFactory.Options options1 = new BitmapFactory.Options();
                                options1.InSampleSize = 2;
                                try
                                {
                                    string _file = parser.ParseForSearch(lstcurrentPageImages.ElementAt<ImageContent>(0).ImgUri, string.Empty);
                                    if (bmp1 != null)
                                    {
                                        bmp1.Recycle(); 
                                    }
                                    bmp1 = null;
                                    bmp1 = BitmapFactory.DecodeFile(_file, options1);
                                    Android.Graphics.Drawables.Drawable drawable = new Android.Graphics.Drawables.BitmapDrawable(Resources, bmp1);
                                    int width = (drawable as Android.Graphics.Drawables.BitmapDrawable).IntrinsicWidth;
                                    int height = (drawable as Android.Graphics.Drawables.BitmapDrawable).IntrinsicHeight;
                                    RelativeLayout.LayoutParams mp = new RelativeLayout.LayoutParams((int)(width * metrics.Density), (int)(height * metrics.Density));
                                    mp.AddRule(LayoutRules.AlignParentRight);
                                    Page.SetImageBitmap(bmp1);
                                    TextWithImage.AddView(Page, mp);
                                }
                                catch
                                {
                                    bmp1 = null;
                                }

                            }

                        }

                    };
                }
            }
            //principal
            else
            {
                // With a single entry, indexsp is fixed at 0, so btn6 always opens the first
                // SpContentBox.
                indexsp = 0; RelativeLayout rl3 = FindViewById<RelativeLayout>(Resource.Id.principalleotext);
                rl3.Visibility = ViewStates.Visible;
                ImageView LeoThumbnail = FindViewById<ImageView>(Resource.Id.leotextthumb);
                // The thumbnail always shows the bundled placeholder drawable; no page data is
                // read for it.
                LeoThumbnail.SetImageResource(Resource.Drawable.TextPlaceholder2);
                myParser parser = new myParser();
                TextView title = new TextView(this);
                title.TextSize = 26f;
                title.SetTypeface(RegularFont, TypefaceStyle.Bold);
                TextView LeoCont = new TextView(this);
                LeoCont.TextSize = 20f;
                RelativeLayout.LayoutParams LL = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 60);
                // xy plays the same role as mytext in the two-part panel, holding each parsed
                // string before rendering, and the btn6 handler captures it.
                string xy;

                RelativeLayout.LayoutParams lp = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                lp.SetMargins(0, 0, (int)(300 * metrics.Density), 0);
                TLetter.TextFormatted = Html.FromHtml(parser.ParseForSearch(currentPageSettings.TitleLetter, "Espanol") + parser.ParseForSearch(currentPageSettings.PageTitle, "Espanol"), this, null);
                xy = parser.ParseForSearch(lstCurrentPageContentText.ElementAt<ContentText>(0).ParagraphText, "Espanol");
                LeoCont.TextFormatted = Html.FromHtml(xy, this, null);
                xy = parser.ParseForSearch(lstCurrentPageContentText.ElementAt<ContentText>(0).Title, "Espanol");
                title.TextFormatted = Html.FromHtml(xy, this, null);
                LL1.AddView(title, LL);
                TextWithImage.AddView(LeoCont, lp);
                LL1.AddView(TextWithImage);
                // As in the two-part panel, image 0 is shown on the right at half the decoded
                // size, and a failure leaves only the text.
                if (lstcurrentPageImages.Count() != 0)
                {
                    ImageView Page = new ImageView(this);
                    BitmapFactory.Options options1 = new BitmapFactory.Options();
                    options1.InSampleSize = 2;
                    try
                    {
                        string _file = parser.ParseForSearch(lstcurrentPageImages.ElementAt<ImageContent>(0).ImgUri, string.Empty);
                        if (bmp1 != null)
                        {
                            bmp1.Recycle(); 
                        }
                        
                        bmp1 = null;
                        bmp1 = BitmapFactory.DecodeFile(_file, options1);
                        Android.Graphics.Drawables.Drawable d = new Android.Graphics.Drawables.BitmapDrawable(Resources, bmp1);
                        int width = (d as Android.Graphics.Drawables.BitmapDrawable).IntrinsicWidth;
                        int height = (d as Android.Graphics.Drawables.BitmapDrawable).IntrinsicHeight;
                        RelativeLayout.LayoutParams mp = new RelativeLayout.LayoutParams((int)(width * metrics.Density), (int)(height * metrics.Density));
                        mp.AddRule(LayoutRules.AlignParentRight);
                        Page.SetImageBitmap(bmp1);
                        TextWithImage.AddView(Page, mp);
                    }
                    catch
                    {
                        bmp1 = null;
                    }
                }

                // In this branch btn6 is shown only inside the guard, so it becomes visible on the
                // first call, and later calls leave its visibility unchanged.
                if (btncr == false)
                {
                    btncr = true;
                    btn6.Visibility = ViewStates.Visible;
                    btn6.Click += (c, d) =>
                    {
                        // This is the same toggle as in the two-part panel, but indexsp is always
                        // 0 here, so the first SpContentBox is the one opened.
                        if (tf == false)
                        {
                            LL1.RemoveAllViews();
                            TextWithImage.RemoveAllViews();
                            tf = true;
                            xy = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt<SpContentBox>(indexsp).ParagraphText, "Espanol");
                            LeoCont.TextFormatted = Html.FromHtml(xy, this, null);
                            LL1.AddView(LeoCont);
                            ImageView img1 = new ImageView(this);
                            BitmapFactory.Options options1 = new BitmapFactory.Options();
                            options1.InSampleSize = 1;
                            try
                            {
                                string _file = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt<SpContentBox>(indexsp).ImgUri1, string.Empty);
                                bmp1 = BitmapFactory.DecodeFile(_file, options1);
                                img1.SetImageBitmap(bmp1);
                                LL1.AddView(img1);
                            }
                            catch
                            {
                                bmp1 = null;
                            }
                        }
                        else
                        {
                            LL1.RemoveAllViews();
                            TextWithImage.RemoveAllViews();
                            
                            // indexsp is reset together with tf so the state matches the
                            // single-entry layout being rebuilt.
                            tf = false; indexsp = 0;
                            xy = parser.ParseForSearch(lstCurrentPageContentText.ElementAt<ContentText>(0).ParagraphText, "Espanol");
                            
                            LeoCont.TextFormatted = Html.FromHtml(xy, this, null);
                            xy = parser.ParseForSearch(lstCurrentPageContentText.ElementAt<ContentText>(0).Title, "Espanol");
                            
                            title.TextFormatted = Html.FromHtml(xy, this, null);
                            
                            LL1.AddView(title, LL);
                            TextWithImage.AddView(LeoCont, lp);
                            LL1.AddView(TextWithImage);
                            // The rebuild repeats the initial layout: the title and text of entry
                            // 0, then image 0 on the right when any image exists.
                            if (lstcurrentPageImages.Count() != 0)
                            {
                                
                                ImageView Page = new ImageView(this);
                                BitmapFactory.Options options1 = new BitmapFactory.Options();
                                options1.InSampleSize = 2;
                                try
                                {
                                    string _file = parser.ParseForSearch(lstcurrentPageImages.ElementAt<ImageContent>(0).ImgUri, string.Empty);
                                    if (bmp1 != null)
                                    {
                                        bmp1.Recycle(); 
                                    }
                                    bmp1 = null;
                                    bmp1 = BitmapFactory.DecodeFile(_file, options1);
                                    Android.Graphics.Drawables.Drawable drawable = new Android.Graphics.Drawables.BitmapDrawable(Resources, bmp1);
                                    int width = (drawable as Android.Graphics.Drawables.BitmapDrawable).IntrinsicWidth;
                                    int height = (drawable as Android.Graphics.Drawables.BitmapDrawable).IntrinsicHeight;
                                    RelativeLayout.LayoutParams mp = new RelativeLayout.LayoutParams((int)(width * metrics.Density), (int)(height * metrics.Density));
                                    mp.AddRule(LayoutRules.AlignParentRight);
                                    Page.SetImageBitmap(bmp1);
                                    TextWithImage.AddView(Page, mp);
                                }
                                catch
                                {
                                    bmp1 = null;
                                }

                            }
                        }
                    };
                }
            }
        }
    }
}
