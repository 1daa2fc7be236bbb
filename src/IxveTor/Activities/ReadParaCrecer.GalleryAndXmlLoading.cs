/*
 * Shows a full-screen gallery of the current page's images, and fills the per-page content lists
 * from the loaded book XML. openGallery reveals the gallery layout and decodes the chosen image
 * from a file path that ParseForSearch resolves. It attaches the list, close, next and back
 * handlers once. After that, OnListItemClick and the arrow handlers move through
 * lstCurrentPageImages using the shared galleryCurrentIndex. Each Load...FromXML method walks xdoc
 * and appends one sequence per page group to a per-file list, so xdoc must be loaded before any of
 * them runs.
 */
using System;
using System.Net.Http;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using ICSharpCode.SharpZipLib.Zip;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Text;
using Android.Widget;
using Android.Views;
using Android.Graphics;
using LorraRio.Books;
using LorraRio.Books.BookModels;
using IxveTor.Classes;

namespace IxveTor.Activities
{
	public partial class ReadParaCrecer : Activity, Html.IImageGetter
	{
		/// <summary>
		/// Position in lstCurrentPageImages of the image on screen. openGallery and the list click
		/// set it, and the arrow buttons step it with wraparound.
		/// </summary>
		private int galleryCurrentIndex;

		/// <summary>
		/// In is a zero-based index into lstCurrentPageImages, and ElementAt throws if it is out of
		/// range. The first entry of lstCurrentPageSettings supplies the subject passed to the path
		/// parser.
		/// </summary>
		public void openGallery(int In)
		{
			Bitmap tmpBmp = null;

			GalleryLayout = FindViewById<RelativeLayout>(Resource.Id.GalleryLayout);
			Arrows = FindViewById<RelativeLayout>(Resource.Id.arrows);
			GalleryImageView = FindViewById<ImageView>(Resource.Id.GalleryImageView);
			CalceGallery = FindViewById<TextView>(Resource.Id.CalceGallery);
			btnNextGallery = FindViewById<ImageButton>(Resource.Id.btnNextImgGallery);
			btnBackGallery = FindViewById<ImageButton>(Resource.Id.btnBackImgGallery);

			// Hides the page arrows while the gallery covers the page; the close handler shows
			// them again.
			Arrows.Visibility = ViewStates.Gone;

			galleryCurrentIndex = In;
			GalleryLayout.Visibility = ViewStates.Visible;
			ImageContent tmp = lstCurrentPageImages.ElementAt(In);
			var imgdata = parser.ParseForSearch(tmp.ImgUri, lstCurrentPageSettings.ElementAt(0).Materia);			

			if (tmpBmp != null)
			{
				tmpBmp.Recycle();
			}
			tmpBmp = null;
			BitmapFactory.Options options = new BitmapFactory.Options();
			// Decodes at half width and half height, a quarter of the pixels, to limit memory for
			// large images.
			options.InSampleSize = 2;

			// A failed decode leaves tmpBmp null, and SetImageBitmap(null) then clears the image
			// view instead of letting the exception escape.
			try
			{
				tmpBmp = BitmapFactory.DecodeFile(imgdata, options);
			}
			catch (Exception)
			{
				tmpBmp = null;
			}

			GalleryImageView.SetImageBitmap(tmpBmp);

			CalceGallery.Text = tmp.Calce;

			ListView listView = FindViewById<ListView>(Resource.Id.GalleryList);
			// A new adapter is bound on every open so the thumbnail list shows the current page's
			// images.
			listView.Adapter = new GalleryListView(this, lstCurrentPageImages);

			ImageView closeGallery = FindViewById<ImageView>(Resource.Id.closeGallery);

			// gal records that the handlers are already attached. Without this check, each
			// openGallery call would add another set and one tap would fire every copy.
			if (!gal)
			{
				gal = true;
				listView.ItemClick += OnListItemClick;

				closeGallery.Click += (c, d) =>
				{
					GalleryLayout.Visibility = ViewStates.Gone;
					Arrows.Visibility = ViewStates.Visible;
				};

				btnNextGallery.Click += (c, d) =>
				{
					// Wraps to the first image after the last: with 3 images, index 2 becomes 0,
					// and otherwise 0 becomes 1.
					if (galleryCurrentIndex >= lstCurrentPageImages.Count() - 1)
					{
						galleryCurrentIndex = 0;
					}
					else if (galleryCurrentIndex < lstCurrentPageImages.Count() - 1)
					{
						galleryCurrentIndex = galleryCurrentIndex + 1;
					}

					myParser myP = new myParser();
					ImageContent tmp2 = lstCurrentPageImages.ElementAt(galleryCurrentIndex);
					imgdata = myP.ParseForSearch(tmp2.ImgUri, "");
					if (tmpBmp != null)
					{
						tmpBmp.Recycle();
					}
					tmpBmp = null;
					options = new BitmapFactory.Options();
					options.InSampleSize = 2;
					tmpBmp = BitmapFactory.DecodeFile(imgdata, options);
					GalleryImageView.SetImageBitmap(tmpBmp);

					TextView CalceGallery = FindViewById<TextView>(Resource.Id.CalceGallery); 
					CalceGallery.Text = tmp2.Calce;

				};

				btnBackGallery.Click += (c, d) =>
				{
					// Wraps to the last image before the first: with 3 images, index 0 becomes 2.
					if (galleryCurrentIndex > 0)
					{
						galleryCurrentIndex = galleryCurrentIndex - 1;
					}
					else if (galleryCurrentIndex == 0)
					{
						galleryCurrentIndex = lstCurrentPageImages.Count() - 1;
					}
					myParser myP = new myParser();
					ImageContent tmp2 = lstCurrentPageImages.ElementAt(galleryCurrentIndex);
					imgdata = myP.ParseForSearch(tmp2.ImgUri, "Ciencia");
					if (tmpBmp != null)
					{
						tmpBmp.Recycle();
					}
					tmpBmp = null;
					options = new BitmapFactory.Options();
					options.InSampleSize = 1;
					tmpBmp = BitmapFactory.DecodeFile(imgdata, options);
					GalleryImageView.SetImageBitmap(tmpBmp);

					TextView CalceGallery = FindViewById<TextView>(Resource.Id.CalceGallery); 
					CalceGallery.Text = tmp2.Calce;
				};
			}
		}

		/// <summary>
		/// Shows the tapped thumbnail at full resolution and records its position so the arrows
		/// continue from there.
		/// </summary>
		protected void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			// Forces a garbage collection before decoding a full-size bitmap.
			GC.Collect();
			var myP = new myParser();
			// Any failure in lookup, path resolution, decoding or display is swallowed, so a tap
			// that fails before the decode keeps the previous image shown.
			try
			{
				ImageContent tmp = lstCurrentPageImages.ElementAt(e.Position);
				galleryCurrentIndex = e.Position;
				ImageView view = FindViewById<ImageView>(Resource.Id.GalleryImageView);

				var imgdata = myP.ParseForSearch(tmp.ImgUri, lstCurrentPageSettings.ElementAt(0).Materia);
				if (tmpBmp != null)
				{
					tmpBmp.Recycle();
				}
				tmpBmp = null;
				BitmapFactory.Options options = new BitmapFactory.Options();
				options.InSampleSize = 1;
				tmpBmp = BitmapFactory.DecodeFile(imgdata, options);
				view.SetImageBitmap(tmpBmp);

				TextView CalceGallery = FindViewById<TextView>(Resource.Id.CalceGallery); CalceGallery.Text = tmp.Calce;
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Adds one sequence per PageRgCBoxesList element in document order, so an entry's index in
		/// lstFileRegContentBoxes matches its group's position. The Select is deferred: boxes are
		/// built each time a sequence is enumerated. A missing child element therefore makes .Value
		/// throw NullReferenceException at that point rather than here.
		/// </summary>
		private void LoadRegularContentBoxesFromXML()
		{
			IEnumerable<RegContentBox> lst;
			foreach (XElement regContentGroup in xdoc.Descendants("PageRgCBoxesList"))
			{
				lst = regContentGroup.Descendants("RgCBox").Select(cBox =>
					new RegContentBox(cBox.Element("Id").Value, cBox.Element("Title").Value, cBox.Element("TitleLetter").Value, cBox.Element("Subtitle").Value,
						cBox.Element("ParagraphText").Value, cBox.Element("Style").Value));
				this.lstFileRegContentBoxes.Add(lst);
			}
		}
		private void LoadSpecialContextBoxesFromXML()
		{
			List<SpContentBox> lst = new List<SpContentBox>();

			foreach (XElement specialContentGroup in xdoc.Descendants("PageSpCBoxesList"))
			{
				// A fresh list per group keeps each page's boxes separate. Unlike the other
				// loaders, this one builds eagerly, so missing elements throw while loading.
				lst = new List<SpContentBox>(); ;
				foreach (XElement cBox in specialContentGroup.Descendants("SpCBox"))
				{
					SpContentBox sp;
					// Chooses the type from the box's first attribute, whatever its name. A box
					// with no attributes, or with any value other than ExtendedSpecialBox, becomes
					// a plain SpContentBox.
					switch (cBox.FirstAttribute != null ? cBox.FirstAttribute.Value : "Normal")
					{
						case "ExtendedSpecialBox":
							sp = new SpContentBox.ExtendedSpecialBox(cBox.Element("Id").Value, cBox.Element("Title").Value, cBox.Element("TitleLetter").Value, cBox.Element("Subtitle").Value,
								cBox.Element("ParagraphText").Value, cBox.Element("Style").Value, cBox.Element("ImgUri1").Value, cBox.Element("Calce1").Value,
								cBox.Element("ImgUri2").Value, cBox.Element("Calce2").Value, cBox.Element("SpecialBoolA").Value, cBox.Element("SpecialBoolB").Value,
								cBox.Element("SpecialStringA").Value, cBox.Element("SpecialStringB").Value, cBox.Element("SpecialValueA").Value, cBox.Element("SpecialValueB").Value,
								cBox.Element("TemplateOrientation").Value);
							break;
						default:
							sp = new SpContentBox(cBox.Element("Id").Value, cBox.Element("Title").Value, cBox.Element("TitleLetter").Value, cBox.Element("Subtitle").Value,
								cBox.Element("ParagraphText").Value, cBox.Element("Style").Value, cBox.Element("ImgUri1").Value, cBox.Element("Calce1").Value,
								cBox.Element("ImgUri2").Value, cBox.Element("Calce2").Value);
							break;
					}

					lst.Add(sp);
				}
				this.lstFileSpContentBoxes.Add(lst);
			}
		}
		private void LoadImagesFromXML()
		{
			IEnumerable<ImageContent> lst;
			foreach (XElement image in xdoc.Descendants("PageImageContentList"))
			{
				// Full-image and thumbnail paths are stored as given; openGallery resolves ImgUri
				// to a file path only when the image is shown.
				lst = image.Descendants("ImageContent").Select(img =>
					new ImageContent(img.Element("Id").Value, img.Element("ImgUri").Value, img.Element("Calce").Value, img.Element("ImgThumbUri").Value));
				this.lstFileImages.Add(lst);

			}
		}
		private void LoadGlossaryFromXML()
		{
			IEnumerable<Glosary> lst;
			foreach (XElement glosary in xdoc.Descendants("PageGlosaryList"))
			{
				// The Id is the count of sibling nodes before this entry in its parent, so the
				// third entry with no other nodes before it gets "2". Comments or text between
				// entries also count.
				lst = glosary.Descendants("Glosary").Select(voc => new Glosary((voc.NodesBeforeSelf().Count()).ToString(), voc.Element("GlosaryWord").Value,
							voc.Element("Definition").Value, voc.Element("TextbookPageNumber").Value, voc.Element("DigitalPageNumber").Value));
				this.lstFileGlosary.Add(lst);
			}
		}
		private void LoadMultimediaElementsFromXML()
		{
			IEnumerable<MultimediaElement> lst;
			foreach (XElement multimediaElements in xdoc.Descendants("MultimediaElements"))
			{
				// The Name, Description, Type and URL text of each element are passed on
				// unchanged, one object per MultimediaElement in the group.
				lst = multimediaElements.Descendants("MultimediaElement").Select(voc => new MultimediaElement(voc.Element("Name").Value,
					voc.Element("Description").Value, voc.Element("Type").Value, voc.Element("URL").Value));
				this.lstFileMultimediaElements.Add(lst);
			}

		}
		private void LoadPageStyleAssetsFromXML()
		{
			// Replaces the list instead of appending to it, with one deferred BookStyleAssets per
			// StyleSettings element anywhere in the document. All nineteen child elements must
			// exist when the sequence is enumerated, or .Value throws.
			lstFilePageStyleAssets = xdoc.Descendants("StyleSettings").Select(Pages =>
				new BookStyleAssets(Pages.Element("HeaderUri").Value,
					Pages.Element("TipographyTT").Value, Pages.Element("TipographyT1").Value,
					Pages.Element("TipographyT2").Value, Pages.Element("TipographyT3").Value,
					Pages.Element("TipographyRegularText").Value, Pages.Element("ColorT1").Value,
					Pages.Element("ColorLetterT1").Value, Pages.Element("ColorT2").Value,
					Pages.Element("ColorT3").Value, Pages.Element("ColorRegularText").Value,
					Pages.Element("ColorAlternateColor").Value, Pages.Element("ColorStripes").Value,
					Pages.Element("DefaultFontSize").Value, Pages.Element("MaxFontSize").Value,
					Pages.Element("MinFontSize").Value, Pages.Element("PageNumberIcon").Value,
					Pages.Element("SpecialButtonColor").Value, Pages.Element("SpecialBoxColor").Value));


		}
	}
}
