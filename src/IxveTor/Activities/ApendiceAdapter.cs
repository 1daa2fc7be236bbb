/*
 * Supplies a list view with one row per string from a caller-supplied list, inflating the
 * ApendiceAdapter layout and writing the string into its ApendiceTitle text view. The adapter
 * keeps the same list reference, so Count and the indexer see later changes to it, and item ids
 * are simply positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Net.Http;
using Newtonsoft.Json;
using Android.Graphics.Drawables;
using Android.Webkit;
using Android.Util;
using System.Timers;
using Java.Lang;

namespace IxveTor.Activities
{
	[Activity (Label = "My Activity")]			
	   public class ApendiceAdapter : BaseAdapter<string>
		{
			List<string> ApendiceTopics;
			Activity context;

			public ApendiceAdapter(Activity context, List<string> ApendiceTopics)
			{
				this.context = context;
				this.ApendiceTopics = ApendiceTopics;
			}

			public override long GetItemId(int position)
			{
				return position;
			}

			public override string this[int position]
			{
				get { return ApendiceTopics[position]; }
			}

			public override int Count
			{
				get { return ApendiceTopics.Count(); }
			}

			public override View GetView(int position, View convertView, ViewGroup parent)
			{

				var view = convertView;
				// A new row is inflated only when no recycled view is offered; a recycled row
				// keeps everything except its title text.
				if (view == null)
				{
					view = context.LayoutInflater.Inflate(Resource.Layout.ApendiceAdapter, null);
				}
			
				view.FindViewById<TextView>(Resource.Id.ApendiceTitle).Text =	ApendiceTopics[position];

				return view;
			}
		}
}
