/*
 * Fills a list view with bookmark rows, each showing book, chapter, page title and page number
 * behind Spanish labels in a bold typeface from the app assets. The bookmarks are held as an
 * IEnumerable, so Count and indexing go through the LINQ Count() and ElementAt calls, which
 * enumerate the sequence on each call unless it is a list, and re-run a deferred query.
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

using LorraRio.Models;

namespace IxveTor.Activities
{
	[Activity (Label = "My Activity",Theme="@style/myTheme")]			
	public class BooksmarkListviewAdapter : BaseAdapter<Bookmarks>
	{
		IEnumerable<Bookmarks> Bookmarks;
		Activity context;

		public BooksmarkListviewAdapter(Activity context, IEnumerable<Bookmarks> Bookmarks)
		{
			this.context = context;
			this.Bookmarks = Bookmarks;
		}

		/// <summary>
		/// Ids are positions, so they follow the row's place in the sequence rather than the
		/// bookmark itself.
		/// </summary>
		public override long GetItemId(int position)
		{
			return position;
		}

		public override Bookmarks this[int position]
		{
			get { return Bookmarks.ElementAt(position); }
		}

		public override int Count
		{
			get { return Bookmarks.Count(); }
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var item = Bookmarks.ElementAt(position);
			// The typeface is created from the asset file on every GetView call.
			var font = Typeface.CreateFromAsset(context.Assets, "frutiger-lt-45-light-1361546693.ttf"); // font is in Assets folder

			var view = convertView;
			if (view == null)
			{
				view = context.LayoutInflater.Inflate(Resource.Layout.ContentLayoutBookmarks, null);
			}

			view.FindViewById<TextView>(Resource.Id.bookTitle).Text =	"Libro: "+ item.Book;
			view.FindViewById<TextView>(Resource.Id.bookTitle).SetTypeface(font, TypefaceStyle.Bold);
			view.FindViewById<TextView>(Resource.Id.bookChapter).Text =	"Capitulo: "+item.ChapterNumber.ToString();
			view.FindViewById<TextView>(Resource.Id.bookChapter).SetTypeface(font,TypefaceStyle.Bold);
			// The bookPage view gets the page title under the "Tema" label, while bookPageTitle
			// below gets the page number.
			view.FindViewById<TextView>(Resource.Id.bookPage).Text =	"Tema: "+item.PageTitle;
			view.FindViewById<TextView>(Resource.Id.bookPage).SetTypeface(font, TypefaceStyle.Bold);
			view.FindViewById<TextView>(Resource.Id.bookPageTitle).Text =	"Página: "+item.PageNumber.ToString();
			view.FindViewById<TextView>(Resource.Id.bookPageTitle).SetTypeface(font, TypefaceStyle.Bold);


			return view;
		}
	}
}
