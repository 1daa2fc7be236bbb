/*
 * Reads teacher-guide and glossary data from the XML document in xdoc, and shows a full-size image
 * with its caption when a list entry or navigation button is picked. EspInter fills
 * lstTeacherContent and lstFileGlosary from TeacherGuide and PageGlosaryList elements, and decodes
 * the picked item of lstcurrentPageImages on click. GalleryActivity starts at the position in the
 * "index" intent extra over Activity1.lstGalleryImages and keeps galleryIndex in step across list
 * clicks and next/previous buttons. Each image change recycles the bitmap in tmpBmp before
 * decoding the next one. ImageAdapter serves a fixed array of drawable ids as centered, padded
 * image views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.Net.Http;


using System.Xml.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Media;
using Android.Util;
using Android.Provider;
using Android.Database;
using Android.Content.PM;

using ICSharpCode.SharpZipLib.Zip;

using LorraRio.Books.BookModels;

namespace IxveTor.Activities
{	
	public partial class EspInter : Activity, Html.IImageGetter
	{		
		void LoadTeacherFromXML()
		{
			// The query is lazy, so the lambda runs each time lstTeacherContent is enumerated.
			// Each TeacherGuide element yields one TeacherContent built from the first
			// InitialText, DevelopText and FinalText descendants. If any of their Id, Title,
			// IsSubtitle or ParagraphText children is missing, First throws and an empty
			// TeacherContent is returned instead, so the result still has one entry per
			// TeacherGuide element.
			lstTeacherContent = xdoc.Descendants("TeacherGuide").Select(teachersguide => {
				try {
					return new TeacherContent(
						new ContentText (
							teachersguide.Descendants("InitialText").Elements("Id").First ().Value,
							teachersguide.Descendants ("InitialText").Elements ("Title").First ().Value,
							teachersguide.Descendants ("InitialText").Elements ("IsSubtitle").First ().Value,
							teachersguide.Descendants ("InitialText").Elements ("ParagraphText").First ().Value),
						new ContentText (
							teachersguide.Descendants ("DevelopText").Elements ("Id").First ().Value,
							teachersguide.Descendants ("DevelopText").Elements ("Title").First ().Value,
							teachersguide.Descendants ("DevelopText").Elements ("IsSubtitle").First ().Value,
							teachersguide.Descendants ("DevelopText").Elements ("ParagraphText").First ().Value),
						new ContentText (
							teachersguide.Descendants ("FinalText").Elements ("Id").First ().Value,
							teachersguide.Descendants ("FinalText").Elements ("Title").First ().Value,
							teachersguide.Descendants ("FinalText").Elements ("IsSubtitle").First ().Value,
							teachersguide.Descendants ("FinalText").Elements ("ParagraphText").First ().Value)
					);
				} catch {
					return new TeacherContent();
				}
			});
		}
		
		void LoadGlosaryFromXML()
		{
			// Each PageGlosaryList adds one sequence, so the item at position i of lstFileGlosary
			// belongs to the i-th PageGlosaryList in document order.
			foreach(XElement pageGlosaryList in xdoc.Descendants("PageGlosaryList"))
			{
				// Lazy as well: a Glosary missing one of the four child elements makes Element
				// return null, and this only fails when the sequence is enumerated, not here.
				var selectedGlosary = from glo in pageGlosaryList.Descendants("Glosary")
					select new Glosary (
							glo.Element("GlosaryWord").Value,
							glo.Element("Definition").Value,
							glo.Element("TextbookPageNumber").Value,
							glo.Element("DigitalPageNumber").Value
						);
				lstFileGlosary.Add (selectedGlosary);
			}
		}
		
		/// <summary>
		/// e.Position indexes lstcurrentPageImages directly, so the list rows must be in the same
		/// order as that collection. Any exception in lookup, path parsing or decoding is
		/// swallowed.
		/// </summary>
		protected void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			GC.Collect();
			Classes.myParser parser = new Classes.myParser();
			try{
				var image = lstcurrentPageImages.ElementAt(e.Position);
				var mImageView = FindViewById<ImageView>(Resource.Id.EspInterImageView);
				var imageUriPath = parser.ParseForSearch(image.ImgUri,"Ciencia");
				// The previous bitmap is recycled to free its pixel memory before the next
				// full-size decode. Clearing the field first means a throwing DecodeFile leaves no
				// reference to the recycled bitmap.
				if (tmpBmp != null)
					tmpBmp.Recycle();
				tmpBmp = null;
				BitmapFactory.Options options = new BitmapFactory.Options();
				// A sample size of 1 decodes the image at full resolution, with no downscaling.
				options.InSampleSize=1;
				tmpBmp = BitmapFactory.DecodeFile(imageUriPath, options);
				mImageView.SetImageBitmap(tmpBmp);	
				var CalceDesc = FindViewById<TextView>(Resource.Id.CalceEspInter);
				CalceDesc.Text = image.Calce;
			}catch{
			}
		}
	}	
	
	[Activity (Label = "GalleryActivity", Theme="@style/myTheme",ScreenOrientation = ScreenOrientation.Landscape)]			
	public class GalleryActivity : Activity
	{		
		/// <summary>
		/// The same collection as Activity1.lstGalleryImages; positions in the list view,
		/// galleryIndex and ElementAt calls all index into it.
		/// </summary>
		IEnumerable<ImageContent> lstGalleryImages;
		Bitmap tmpBmp = null;
		/// <summary>
		/// Current position, changed by list clicks and by the next and previous buttons.
		/// </summary>
		int galleryIndex =0;
		ImageView GalleryImageView;
		TextView CalceGallery;
		ImageButton btnNextGallery;

		
		protected override void OnCreate(Android.OS.Bundle bundle){
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.Gallery);
			GalleryImageView = FindViewById<ImageView>(Resource.Id.EspInterImageView);
			CalceGallery = FindViewById<TextView>(Resource.Id.CalceEspInter);
			btnNextGallery = FindViewById<ImageButton>(Resource.Id.btnNextGallery);
			var btnPrevGallery = FindViewById<ImageButton>(Resource.Id.btnPrevGallery);
			string imgIndex = Intent.GetStringExtra ("index") ?? "Data not available";
			// Next and previous continue from the image shown first.
			galleryIndex = int.Parse(imgIndex);
			// Activity1.lstGalleryImages must already be filled when this activity starts, because
			// ElementAt is called on it straight away.
			lstGalleryImages = Activity1.lstGalleryImages;


			
			Classes.myParser parser = new Classes.myParser();
			var selectedImageGallery = lstGalleryImages.ElementAt(int.Parse(imgIndex));
			var imageURIGallery = parser.ParseForSearch(selectedImageGallery.ImgUri,String.Empty);

			if (tmpBmp != null)
				tmpBmp.Recycle();
			tmpBmp = null;
			BitmapFactory.Options options = new BitmapFactory.Options();
			options.InSampleSize=1;
			tmpBmp = BitmapFactory.DecodeFile(imageURIGallery, options);
			GalleryImageView.SetImageBitmap(tmpBmp);
			CalceGallery.Text = selectedImageGallery.Calce;
			
			var listGalleryImages = FindViewById<ListView>(Resource.Id.GalleryImageList);
			// The adapter gets the same sequence, so a row position equals an index into
			// lstGalleryImages, which OnListItemClick relies on.
			listGalleryImages.Adapter = new GalleryListView(this,lstGalleryImages);
			listGalleryImages.ItemClick += OnListItemClick;	

			ImageView btnBackWordBook = FindViewById<ImageView>(Resource.Id.BtnBackWordBook);			
			btnBackWordBook.Click += delegate {Finish();};

			btnNextGallery.Click += delegate {
				// Next stops at the last image: with 5 images and galleryIndex 4, 4 < 4 is false,
				// the index stays 4 and the same image is decoded again.
				if(galleryIndex < lstGalleryImages.Count()-1)  galleryIndex = galleryIndex+ 1 ;				
				Classes.myParser parserNext = new Classes.myParser();
				var imageURIGalleryNext = parserNext.ParseForSearch(lstGalleryImages.ElementAt(galleryIndex).ImgUri,"Ciencia");

				if (tmpBmp != null)
					tmpBmp.Recycle();
				tmpBmp = null;
				// This reassigns the options local captured from OnCreate rather than declaring a
				// new one.
				options = new BitmapFactory.Options();
				options.InSampleSize=1;
				tmpBmp = BitmapFactory.DecodeFile(imageURIGalleryNext, options);
				GalleryImageView.SetImageBitmap(tmpBmp);
				var CalceGallery = FindViewById<TextView>(Resource.Id.CalceEspInter);
				CalceGallery.Text = lstGalleryImages.ElementAt(galleryIndex).Calce;
			};

			btnPrevGallery.Click += delegate {
				// Previous stops at the first image: at index 0 the index is unchanged and image 0
				// is reloaded.
				if(galleryIndex != 0)  galleryIndex = galleryIndex -1 ;				
				Classes.myParser parserNext = new Classes.myParser();
				var imageURIGalleryPrev = parserNext.ParseForSearch(lstGalleryImages.ElementAt(galleryIndex).ImgUri,"Ciencia");

				if (tmpBmp != null)
					tmpBmp.Recycle();
				tmpBmp = null;
				options = new BitmapFactory.Options();
				options.InSampleSize=1;
				tmpBmp = BitmapFactory.DecodeFile(imageURIGalleryPrev, options);
				GalleryImageView.SetImageBitmap(tmpBmp);
				var CalceGallery = FindViewById<TextView>(Resource.Id.CalceEspInter);
				CalceGallery.Text = lstGalleryImages.ElementAt(galleryIndex).Calce;
			};

		}

		/// <summary>
		/// Storing the clicked position in galleryIndex lets the buttons continue from it; clicking
		/// row 3 and then Next shows image 4.
		/// </summary>
		protected void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			// Forces a garbage collection before another full-size bitmap is decoded.
			GC.Collect();
			Classes.myParser parser = new Classes.myParser();
			try{
				var image = lstGalleryImages.ElementAt(e.Position);
				galleryIndex =	e.Position;
				var mImageView = FindViewById<ImageView>(Resource.Id.EspInterImageView);
				var imageUriPath = parser.ParseForSearch(image.ImgUri,"Ciencia");

				if (tmpBmp != null)
					tmpBmp.Recycle();
				tmpBmp = null;
				BitmapFactory.Options options = new BitmapFactory.Options();
				options.InSampleSize=1;
				tmpBmp = BitmapFactory.DecodeFile(imageUriPath, options);
				mImageView.SetImageBitmap(tmpBmp);	
				var CalceDesc = FindViewById<TextView>(Resource.Id.CalceEspInter);
				CalceDesc.Text = image.Calce;
			}catch{
			}
		}
	}

	[Activity (Label = "My Activity",Theme="@style/myTheme")]		
	public class ImageAdapter : BaseAdapter
	{
		Context context;
		/// <summary>
		/// Eighteen drawable ids; Count returns this length and GetView shows thumbsIds[position],
		/// so the grid has one cell per entry.
		/// </summary>
		int[] thumbsIds = {
			Resource.Drawable.ImageEsp7,Resource.Drawable.ImageEsp8,Resource.Drawable.ImageEsp9,
			Resource.Drawable.ImageEsp10,Resource.Drawable.ImageEsp11,Resource.Drawable.ImageEsp12,
			Resource.Drawable.ImageEsp13,Resource.Drawable.ImageEsp14,Resource.Drawable.ImageEsp15,
			Resource.Drawable.ImageMat4,Resource.Drawable.ImageMat5,Resource.Drawable.ImageMat6,
			Resource.Drawable.ImageMat7,Resource.Drawable.ImageMat8,Resource.Drawable.ImageMat9,
			Resource.Drawable.ImageMat10,Resource.Drawable.ImageMat11,Resource.Drawable.ImageMat12
		};
		
		public ImageAdapter (Context c)
		{
			context = c;
		}
		
		public override int Count {
			get { 
				return this.thumbsIds.Length;
			}
		}
		
		/// <summary>
		/// Every position returns null here and 0 from GetItemId; the adapter only supplies views,
		/// not items or stable ids.
		/// </summary>
		public override Java.Lang.Object GetItem (int position)
		{
			return null;
		}
		public override long GetItemId (int position)
		{
			return 0;
		}
		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			ImageView mImageView;
			// Only newly created views get the center scale type and 8-pixel padding; a recycled
			// convertView keeps them and just has its image swapped.
			if (convertView == null) {
				mImageView = new ImageView(context);
				mImageView.SetScaleType (ImageView.ScaleType.Center);
				mImageView.SetPadding (8,8,8,8);
			} else
				mImageView = (ImageView)convertView;
			mImageView.SetImageResource (thumbsIds [position]);
			return mImageView;
		}
	}
}
