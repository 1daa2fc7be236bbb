/*
 * Binds a sequence of BookSettings to list rows, each showing a course-coloured marker and a title
 * in a bold custom font. GetView looks the item up by position, asks myParser for a colour string
 * from the item's Materia, and writes colour, title and font into a recycled or newly inflated
 * row. Count and every ElementAt call enumerate the sequence again, so it must yield the same
 * items in the same order each time.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using LorraRio.Books.BookModels;


using Newtonsoft.Json;
using System.Xml.Serialization;
using System.Runtime.Serialization.Json;

using System.Linq;
using Android.Graphics;
using IxveTor.Classes;

namespace IxveTor.Activities
{
    [Activity(Label = "My Activity", Theme = "@style/myTheme")]
    public class BookSettingsAdapter : BaseAdapter<BookSettings>
    {
        IEnumerable<BookSettings> BookSettings;
        Activity context;
        public BookSettingsAdapter(Activity context, IEnumerable<BookSettings> BookSettings)
            : base()
        {
            this.context = context;
            this.BookSettings = BookSettings;
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        public override BookSettings this[int position]
        {
            get { return BookSettings.ElementAt(position); }
        }
        public override int Count
        {
            get { return BookSettings.Count(); }
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var parser = new myParser();
            BookSettings BookSetting = BookSettings.ElementAt(position);
            // The font file is read from the app's assets once per row rather than kept between
            // calls.
            Typeface custom_font = Typeface.CreateFromAsset(context.Assets, "frutiger-lt-45-light-1361546693.ttf");

            View view = convertView;
            if (view == null)
            { // no view to re-use, create new
                view = context.LayoutInflater.Inflate(Resource.Layout.BookSettingsItem, null);
            }

            // Color.ParseColor accepts forms such as #RRGGBB and throws on text it cannot parse,
            // so the parser must return a colour string in such a form.
            string colorCourse = parser.DetermineColorByCourse(BookSetting.Materia);
            view.FindViewById<View>(Resource.Id.LetterColor).SetBackgroundColor(Color.ParseColor(colorCourse));
            // Title letter and page title are joined with no separator between them.
            view.FindViewById<TextView>(Resource.Id.ChapterLetter).Text = BookSetting.TitleLetter + BookSetting.PageTitle;
            view.FindViewById<TextView>(Resource.Id.ChapterLetter).SetTypeface(custom_font, TypefaceStyle.Bold);
            return view;
        }

    }
}
