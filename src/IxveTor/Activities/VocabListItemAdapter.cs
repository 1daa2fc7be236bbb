/*
 * Feeds a ListView with glossary entries, one row per entry, each showing the entry's word as
 * colored HTML text. The adapter keeps the caller's sequence rather than a copy. The indexer,
 * Count and GetView all read it through LINQ, so a sequence that is not a list is walked from the
 * start on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using LorraRio.Books.BookModels;

namespace IxveTor.Activities
{
    public class VocabListItemAdapter : BaseAdapter<Glosary>
    {
        private readonly Activity context;
        public VocabListItemAdapter(Activity context, IEnumerable<Glosary> Glossary)
        {
            this.context = context;
            this.Glossary = Glossary;
        }

        public override long GetItemId(int position)
        {
            // Row IDs are just positions and are not tied to any entry.
            return position;
        }

        public override Glosary this[int position]
        {
            get { return Glossary.ElementAt(position); }
        }

        public override int Count
        {
            get { return Glossary.Count(); }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Recycled rows are reused and only their text is replaced, so every row built from
            // the layout must contain a ConceptText view.
            View view = convertView;
            if (view == null) // no view to re-use, create new
                view = context.LayoutInflater.Inflate(Resource.Layout.vocablayoutitem, null);
            // The color comes from the font tag, not from the layout.
            view.FindViewById<TextView>(Resource.Id.ConceptText).TextFormatted = Html.FromHtml("<font color='#004A8F'>" + Glossary.ElementAt(position).GlosaryWord + "</font>");
            return view;
        }
        
        private IEnumerable<Glosary> Glossary;
    }
}
