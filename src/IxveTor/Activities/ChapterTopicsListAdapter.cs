/*
 * Shows a list of topic strings, one per row, each inflated from the ChaptersTopics layout and set
 * in a bold custom font loaded from the app's assets.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using Android.Util;
using Android.Graphics;

namespace IxveTor.Activities
{
    [Activity(Label = "My Activity", Theme = "@style/myTheme")]
    public class ChapterTopicsListAdapter : BaseAdapter<String>
    {
        List<String> ChapterTopics;
        Activity context;

        public ChapterTopicsListAdapter(Activity context, List<String> ChapterTopics, string course)
            : base()
        {
            this.context = context;
            this.ChapterTopics = ChapterTopics;
        }
        /// <summary>
        /// Ids equal positions, so they stay valid only while the list contents are unchanged.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }
        public override String this[int position]
        {
            get { return ChapterTopics[position]; }
        }
        public override int Count
        {
            get { return ChapterTopics.Count; }
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            String item = ChapterTopics[position];
            // The typeface is created from the asset file again for every row.
            Typeface custom_font = Typeface.CreateFromAsset(context.Assets, "frutiger-lt-45-light-1361546693.ttf");

            // A recycled row has its text and font overwritten below, so it never shows an earlier
            // topic.
            View view = convertView;
            if (view == null)
            { // no view to re-use, create new
                view = context.LayoutInflater.Inflate(Resource.Layout.ChaptersTopics, null);
            }

            view.FindViewById<TextView>(Resource.Id.ChapterLetter).Text = item;
            view.FindViewById<TextView>(Resource.Id.ChapterLetter).SetTypeface(custom_font, TypefaceStyle.Bold);
            
            return view;
        }
    }
}
