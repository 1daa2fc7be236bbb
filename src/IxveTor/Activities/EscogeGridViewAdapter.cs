/*
 * Supplies a grid with one image tile per option: the options sequence gives the count and items,
 * and GetView reuses or builds an ImageView, turns the option's imageURI into a file path through
 * myParser, decodes that file at reduced size and shows it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using LorraRio.Books.BookModels;
using Android.Preferences;
using IxveTor.Classes;
using Newtonsoft.Json;
using System.Net.Http;
using System.Net.Http.Headers;



namespace IxveTor.Activities
{
	[Activity(Label = "My Activity",Theme="@style/myTheme")]
	public class EscogeGridViewAdapter : BaseAdapter<Option>
	{
		IEnumerable<Option> options;
		Activity context;
		public EscogeGridViewAdapter (Activity context, IEnumerable<Option> options)
		{
			this.context = context;
			this.options = options;
		}
		public override long GetItemId (int position) {
			
			return position;
		}
		public override Option this [int position] {
			get { return options.ElementAt(position); }
		}
		public override int Count {
			get { return options.Count(); }
		}

		public override View GetView (int position, View convertView, ViewGroup parent)
		{	

			BitmapFactory.Options smallBitmaps = new BitmapFactory.Options();
			// A sample size of 8 decodes one pixel in eight along each side, so a 1600x1200 file
			// yields a 200x150 bitmap.
			smallBitmaps.InSampleSize =8;
			ImageView imageTile;
			myParser parser = new myParser ();
			if (convertView == null) {


				imageTile = new ImageView (context);
			 imageTile.LayoutParameters=new AbsListView.LayoutParams(350,150);
				imageTile.SetScaleType (ImageView.ScaleType.CenterCrop);
				imageTile.SetPadding (8, 8, 8, 8);
			} else {
				// A recycled tile keeps its size and padding; only its bitmap is replaced below.
				imageTile = (ImageView)convertView;
			}





		
			string imageURL =parser.ParseForSearch(options.ElementAt (position).imageURI,String.Empty);
			Bitmap image = BitmapFactory.DecodeFile(imageURL, smallBitmaps);
		

			
			imageTile.SetImageBitmap(image);
			return imageTile;
		}
	
	}
}
