/*
 * Supplies a list view with one row per character in a set, each row inflated from the Alphabet
 * layout and showing that character as text. Positions follow the set's enumeration order through
 * ElementAt, which both the indexer and GetView use, so row text and item lookup agree as long as
 * the set is not changed.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using LorraRio.Books.BookModels;
using Android.Graphics;
using Java.Util;
using System.Linq;

namespace IxveTor.Activities
{
    public class AlphabetAdapter : BaseAdapter<char>
    {
        HashSet<char> firstLetters;
        Activity context;
        public AlphabetAdapter(Activity context, HashSet<char> firstLetters)
            : base()
        {
            this.context = context;
            this.firstLetters = firstLetters;
        }
        /// <summary>
        /// Ids are just positions, so they shift whenever the set's contents change.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }
        public override char this[int position]
        {
            get { return firstLetters.ElementAt(position); }
        }
        public override int Count
        {
            get { return firstLetters.Count; }
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            if (view == null)
            { // no view to re-use, create new
                view = context.LayoutInflater.Inflate(Resource.Layout.Alphabet, null);
            }
            view.FindViewById<TextView>(Resource.Id.ChapterLetter).Text = firstLetters.ElementAt(position) + "";
            return view;
        }
    }
}
