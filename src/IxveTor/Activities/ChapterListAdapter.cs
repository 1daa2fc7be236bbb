/*
 * Binds a list of chapters to rows that show a cover image, the chapter name and number, and a
 * course colour strip. For each position, GetView turns the item's ChapterImg into a file path
 * with myParser, decodes that file into a bitmap, then fills a recycled or newly inflated row. The
 * strip colour is first taken from myParser and is then replaced by a fixed colour for the course
 * names listed in the switch. The bmp field holds only the bitmap from the most recent GetView
 * call.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;
using System.Collections.Generic;
using LorraRio.Books.BookModels;
using Android.Media;
using IxveTor.Classes;
using Java.IO;
using Android.Graphics;
using static IxveTor.Activities.ChapterListActivity;
using static IxveTor.Activities.BookSettingsActivity;


namespace IxveTor.Activities
{
    [Activity(Label = "My Activity", Theme = "@style/myTheme")]
	public class ChapterListAdapter : BaseAdapter<BookChapterForIntro>
	{
        List<BookChapterForIntro> metadatas;
		Activity context;
        Bitmap bmp;
		public ChapterListAdapter(Activity context, List<BookChapterForIntro> metadatas)
			: base()
		{
			this.context = context;
			this.metadatas = metadatas;

		    
		}
		public override long GetItemId(int position)
		{
			return position;
		}
		public override BookChapterForIntro this[int position]
		{
            get { return metadatas[position]; }
		}
		public override int Count
		{
			get { return metadatas.Count; }
		}
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var parser = new myParser();
            Typeface custom_font = Typeface.CreateFromAsset(context.Assets, "frutiger-lt-45-light-1361546693.ttf");
            BitmapFactory.Options options = new BitmapFactory.Options();
            // A sample size of 1 decodes every pixel, with no downscaling of the cover.
            options.InSampleSize = 1;
            var item = metadatas[position];
            string path = parser.ParseForSearch(item.ChapterImg, string.Empty);
            bmp = null;
            // DecodeFile returns null when the file cannot be decoded, and SetImageBitmap(null)
            // then leaves the cover empty instead of showing a recycled row's old image.
            bmp = BitmapFactory.DecodeFile(path, options);
            View view = convertView;
            if (view == null)
            { // no view to re-use, create new
                view = context.LayoutInflater.Inflate(Resource.Layout.ChapterListLayout, null);
            }
            
            // Setting the colour on every call means a course that falls to the default branch
            // below still gets a colour, rather than keeping the one left on a recycled row.
            view.FindViewById<View>(Resource.Id.LetterColor).SetBackgroundColor(Color.ParseColor(parser.DetermineColorByCourse(item.Course)));


            // For these exact, case-sensitive names, the fixed colours replace the parser's
            // colour; English and Ingles share the same orange, #F78F1E.
            switch (item.Course)
            {
                case "Ciencias":
                    view.FindViewById<View>(Resource.Id.LetterColor).SetBackgroundColor(Color.ParseColor("#A6CC4A"));
                    break;
                case "Mathematica":
                    view.FindViewById<View>(Resource.Id.LetterColor).SetBackgroundColor(Color.ParseColor("#8E3792"));
                    break;
                case "Espanol":
                    view.FindViewById<View>(Resource.Id.LetterColor).SetBackgroundColor(Color.ParseColor("#C22126"));
                    break;
                case "English":
                    view.FindViewById<View>(Resource.Id.LetterColor).SetBackgroundColor(Color.ParseColor("#F78F1E"));
                    break;
                case "Ingles":
                    view.FindViewById<View>(Resource.Id.LetterColor).SetBackgroundColor(Color.ParseColor("#F78F1E"));
                    break;
                case "EstudiosSociales":
                    view.FindViewById<View>(Resource.Id.LetterColor).SetBackgroundColor(Color.ParseColor("#004A8F"));
                    break;
                default:
                    break;
            }
            
            

            view.FindViewById<TextView>(Resource.Id.ChapterName).Text = item.ChapterName;
            view.FindViewById<TextView>(Resource.Id.ChapterNumber).Text = item.ChapterNumber;
            view.FindViewById<TextView>(Resource.Id.ChapterName).SetTypeface(custom_font, TypefaceStyle.Bold);
            view.FindViewById<TextView>(Resource.Id.ChapterNumber).SetTypeface(custom_font, TypefaceStyle.Bold);
            view.FindViewById<ImageView>(Resource.Id.ChapterCover).SetImageBitmap(bmp);

            return view;
        }

    }
}
