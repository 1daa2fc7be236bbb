/*
 * Binds an observable collection of Agenda items to an Android list, producing one row per item.
 * The adapter keeps the caller's collection itself, so Count and the indexer read its current
 * contents. GetView fills a recycled or newly inflated AgendaItem row with the subject and start
 * date, both set in a font loaded from the app's assets. A strip in each row is colored by the
 * item's related course.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using System.IO.IsolatedStorage;
using Newtonsoft.Json.Serialization;
using LorraRio.Models;
using System.Collections.ObjectModel;
using Android.Graphics;

namespace IxveTor.Activities
{
	[Activity (Label = "My Activity", Theme="@style/myTheme")]
	public class AgendaListAdapter : BaseAdapter<Agenda>
		{
			ObservableCollection<Agenda> agendas;
			Activity context;
			public AgendaListAdapter (Activity context, ObservableCollection<Agenda> agendas) 
			{
				this.context = context;
				this.agendas = agendas;
			}
			/// <summary>
			/// Positions double as ids, so an item's id changes whenever items are inserted or
			/// removed before it.
			/// </summary>
			public override long GetItemId (int position)
			{
				return position;
			}
			public override Agenda this [int position] {  get { return agendas[position]; } }
			public override int Count {  get { return agendas.Count; } }
			public override View GetView (int position, View convertView, ViewGroup parent)
			{
			AssetManager assets = context.Assets;
			Typeface custom_font =  Typeface.CreateFromAsset (assets , "frutiger-lt-45-light-1361546693.ttf");
				Agenda a = agendas[position];
				View view = convertView;
				// A recycled row already holds the layout, so below only its text, font and color
				// are overwritten.
				if (view == null) // no view to re-use, create new
					view = context.LayoutInflater.Inflate(Resource.Layout.AgendaItem, null);
				view.FindViewById<TextView> (Resource.Id.textViewTitle).Text = a.Subject;
			view.FindViewById<TextView> (Resource.Id.textViewSubTitle).Text = a.StartDate.ToString();

			view.FindViewById<TextView> (Resource.Id.textViewTitle).SetTypeface (custom_font,TypefaceStyle.Normal);
			view.FindViewById<TextView> (Resource.Id.textViewSubTitle).SetTypeface (custom_font,TypefaceStyle.Normal);

			Android.Graphics.Color color = new Android.Graphics.Color();
				// Course names match exactly and case-sensitively; "ciencias", for example, or any
				// unlisted course falls through to black.
				switch (a.RelatedCourse) {
				case "Ciencias":
				color = Android.Graphics.Color.ParseColor ("#A6CC4A");
					break;
				case "Mathematicas":
				color = Android.Graphics.Color.ParseColor ("#8E3792");
					break;
				case "Espanol":
				color = Android.Graphics.Color.ParseColor ("#C22126");
					break;
				case "English":
				color = Android.Graphics.Color.ParseColor ("#F78F1E");
					break;
				case "EstudiosSociales":
				color = Android.Graphics.Color.ParseColor ("#004A8F");
					break;
				default:
				color = Android.Graphics.Color.Black;
					break;
				}
			view.FindViewById<View> (Resource.Id.imgView).SetBackgroundColor (color);

				return view;
			}
		}
	}
