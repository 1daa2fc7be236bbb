/*
 * Binds a list of strings to list rows, showing each string as a bold header beside a colour strip
 * picked from the course given to the constructor. A row layout is inflated only when no recycled
 * view is passed in. Every call sets the colour, text and font again, so a reused row never keeps
 * the look of an earlier item.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using IxveTor.Classes;
using System.Collections.Generic;
using Java.Lang;

namespace IxveTor.Activities
{
     [Activity (Label = "My Activity", Theme = "@style/myTheme")]
    public class FileDirectoryAdapter : BaseAdapter<string>
    {
        private List<string> files;

        private Android.App.Activity context;

        private string course;

        public FileDirectoryAdapter (Android.App.Activity context, System.Collections.Generic.List<string> files, string course)
        {
            this.context = context;
            this.files = files;
            this.course = course;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override string this[int position]
        {
            get { return files[position]; }
        }

        public override int Count
        {
            get { return files.Count; }
        }

        public override View GetView (int position, View convertView, ViewGroup parent)
        {
            myParser parser = new myParser();

            string book = files[position];

            // The font is loaded from assets on every call, so once for each row that is shown.
            Typeface myFont = Typeface.CreateFromAsset(context.Assets, "frutiger-lt-45-light-1361546693.ttf");

            var view = convertView; // re-use an existing view, if one is available

            if (view == null)
            {
                // otherwise create a new one
                view = context.LayoutInflater.Inflate(Resource.Layout.myLog, null);
            }

            // The colour depends only on course, never on position, so every row gets the same
            // strip. Color.ParseColor throws if the returned string is not a colour it can read.
            string headerColor = parser.DetermineColorByCourse(course);
            view.FindViewById<View>(Resource.Id.myLogColor).SetBackgroundColor(Color.ParseColor(headerColor));
            view.FindViewById<TextView>(Resource.Id.textGlossaryRowHeader).Text = book;
            view.FindViewById<TextView>(Resource.Id.textGlossaryRowHeader).SetTypeface(myFont, TypefaceStyle.Bold);

            return view;
        }
    }
}
