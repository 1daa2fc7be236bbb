/*
 * Fills glossary rows with a word, its definition rendered as HTML, and an optional picture sized
 * by the item's Density. The picture size comes from MathImgUri first. If the definition, after
 * ParseForSearch, holds an embedded img tag, that file is shown in its place and the tag is cut
 * from the text. The decoded bitmaps live in adapter fields, so they are shared across the GetView
 * calls for all rows.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using Java.Lang;
using LorraRio.Books.BookModels;
using IxveTor.Classes;
using Android.Text;


namespace IxveTor.Activities
{
    public class GlossaryListItemAdapter : BaseAdapter<Glosary>
    {

        private List<Glosary> Glossary;

        private Android.App.Activity context;

        /// <summary>
        /// Last bitmaps decoded by GetView for any row, held as fields rather than locals.
        /// </summary>
        Bitmap bmp1;
        Bitmap bmp2;

        myParser parser = new myParser();

        public GlossaryListItemAdapter(Android.App.Activity context, System.Collections.Generic.List<Glosary> Glossary)
        {
            this.context = context;
            this.Glossary = Glossary;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override Glosary this[int position]
        {
            get { return Glossary[position]; }
        }

        public override int Count
        {
            get { return Glossary.Count; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var density = Glossary[position].Density;
            int h;
            int w;
            
            var view = convertView; // re-use an existing view, if one is available
            if (view == null)
            {
                // otherwise create a new one
                view = context.LayoutInflater.Inflate(Resource.Layout.RowGlossaryDetail, null);
            }
            // Clears a bitmap left over from a recycled row before this row's picture is chosen.
            view.FindViewById<ImageView>(Resource.Id.glossaryRowImage).SetImageBitmap(null);
            try
            {
                 // This block only sizes and shows the view and does not set bmp1 as its image. A
                 // null result from DecodeFile makes the Height read throw, and the catch then
                 // hides the view.
                 bmp1 = BitmapFactory.DecodeFile(Glossary[position].MathImgUri);
                
                 h =  bmp1.Height;
                 w =  bmp1.Width;

                // A 40-wide, 20-high bitmap with Density 1.5 gives 30 high and 60 wide. The int
                // cast drops any fraction.
                view.FindViewById<ImageView>(Resource.Id.glossaryRowImage).LayoutParameters.Height = (int)((h * density));
                view.FindViewById<ImageView>(Resource.Id.glossaryRowImage).LayoutParameters.Width = (int)((w * density));     
                view.FindViewById<ImageView>(Resource.Id.glossaryRowImage).SetScaleType(ImageView.ScaleType.FitXy);
                view.FindViewById<ImageView>(Resource.Id.glossaryRowImage).Visibility = ViewStates.Visible;
            }
            catch
            {
                view.FindViewById<ImageView>(Resource.Id.glossaryRowImage).Visibility = ViewStates.Gone;
            }
            view.FindViewById<TextView>(Resource.Id.textGlossaryRowHeader).Text = Glossary[position].GlosaryWord;


            string definisiton = parser.ParseForSearch(Glossary[position].Definition, "");
            // Goes ahead only when a closing "'></img>" follows the opening "<img src='".
            if (definisiton.Contains("<img src='") && definisiton.IndexOf("'></img>", definisiton.IndexOf("<img src='")) >= 0)
            {
                // The path runs from just past the opening quote to the next "'></img>"; only the
                // first embedded image is handled, and a tag without its closing part is left
                // in the text.
                var start = definisiton.IndexOf("<img src='") + "<img src='".Length;
                var end = definisiton.IndexOf("'></img>", start);
                var imgUri = definisiton.Substring(start, end - start);
                try
                {
                    bmp2 = BitmapFactory.DecodeFile(imgUri);

                    h = bmp2.Height;
                    w = bmp2.Width;

                    view.FindViewById<ImageView>(Resource.Id.glossaryRowImage).LayoutParameters.Height = (int)((h * density));
                    view.FindViewById<ImageView>(Resource.Id.glossaryRowImage).LayoutParameters.Width = (int)((w * density));
                    view.FindViewById<ImageView>(Resource.Id.glossaryRowImage).SetScaleType(ImageView.ScaleType.FitXy);

                    view.FindViewById<ImageView>(Resource.Id.glossaryRowImage).SetImageBitmap(bmp2);
                    view.FindViewById<ImageView>(Resource.Id.glossaryRowImage).Visibility = ViewStates.Visible;

                    // For "a<img src='p.png'></img>b", start is 11 and end is 16, so 23 characters
                    // from index 1 are removed, leaving "ab". This runs only after the bitmap was
                    // decoded, so on failure the tag stays in the HTML.
                    definisiton = definisiton.Remove(start - "<img src='".Length,(end + "'></img>".Length) - (start - "<img src='".Length));

                }
                catch
                {
                    System.Console.WriteLine("no image available");
                }
                
                
            }

            // Html.FromHtml renders any markup still in the text, including a tag that was not
            // removed.
            view.FindViewById<TextView>(Resource.Id.textGlossaryRowContent).TextFormatted = Html.FromHtml(definisiton);

            // bmp1 is shown only when the raw Definition is exactly empty. Otherwise the view
            // shows bmp2 or nothing, even if it was sized for bmp1.
            if (Glossary[position].Definition == string.Empty)
            {
                view.FindViewById<ImageView>(Resource.Id.glossaryRowImage).SetImageBitmap(bmp1);
            }

            // Both text views are set selectable again on each call, including for reused rows.
            view.FindViewById<TextView>(Resource.Id.textGlossaryRowContent).SetTextIsSelectable(true);
            view.FindViewById<TextView>(Resource.Id.textGlossaryRowHeader).SetTextIsSelectable(true);

            return view;
        }
    }
}
