/*
 * Fills the body of three kinds of page in the EspInter activity and labels its five section
 * buttons from the current page's data. Each Load method makes the activity and title-letter
 * layouts visible and empties layoutContenido. It then refills it in order: header image, title
 * and epigraph from currentPageSettings, then the first entry of lstCurrentPageContentText, and in
 * two of the methods the page images and the regular content boxes. Body text passes through
 * parser.ParseForSearch and then Html.FromHtml, with the activity as image getter. LoadButtons
 * reads currentPageSettings.PageStyle to choose which list supplies the button titles, and hides
 * any button whose entry cannot be read.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Android.Graphics;
using Android.Text.Method;
using LorraRio.Books.BookModels;


namespace IxveTor.Activities
{
	public partial class EspInter : Activity, Html.IImageGetter
	{
		/// <summary>
		/// Builds the page as title, first paragraph, images, then content boxes. A failing image
		/// stops the remaining images but not the boxes after them, while a failing box is not
		/// caught and leaves the method.
		/// </summary>
		private void LoadNosComunicamos()
		{
			esconderBotones ();
			var metrics = Resources.DisplayMetrics;
			// The first asset font is used for the body views and the second for the header title
			// and epigraph.
			var currentTypeFace = Typeface.CreateFromAsset (Assets, "frutiger-lt-45-light-1361546693.ttf");
			var currentTypeFace2 = Typeface.CreateFromAsset (Assets, "Impact.ttf");
			var layoutActivities = FindViewById<RelativeLayout> (IxveTor.Resource.Id.layoutActivities);
			layoutActivities.Visibility = ViewStates.Visible;
			var layoutTituloLetter = FindViewById<RelativeLayout> (IxveTor.Resource.Id.layoutContTituloLetter);
			layoutTituloLetter.Visibility = ViewStates.Visible;


			var layoutContenido = FindViewById<LinearLayout> (IxveTor.Resource.Id.layoutContenido);
			// Removing the previous page's views first keeps repeated calls from stacking content.
			layoutContenido.RemoveAllViews ();
			var imgTituloLetter = FindViewById<ImageView> (IxveTor.Resource.Id.imgTituloLetter);
			imgTituloLetter.SetImageResource (IxveTor.Resource.Drawable.NosComunicamos);
			var txtTituloLetter = FindViewById<TextView> (IxveTor.Resource.Id.txtTituloLetter);
			txtTituloLetter.SetTypeface (currentTypeFace2, TypefaceStyle.Bold);
			// The two parts are joined with no separator, so TitleLetter "A" and PageTitle "Texto"
			// show as "ATexto".
			txtTituloLetter.Text = currentPageSettings.TitleLetter+currentPageSettings.PageTitle;
			var txtEpigrafe = FindViewById<TextView> (IxveTor.Resource.Id.txtEpigrafe);
			txtEpigrafe.SetTypeface (currentTypeFace2, TypefaceStyle.Normal);
			txtEpigrafe.Text = currentPageSettings.Epigraph;

			var tituloContent = new TextView (this);
			var txtParagraph = new TextView (this);

			// btn1 gets the same RGB value as the body title below, so the button and the heading
			// match.
			btn1.SetBackgroundColor (Color.Rgb (194, 33, 38));
			tituloContent.SetTypeface (currentTypeFace, TypefaceStyle.Bold);
			tituloContent.TextSize = 20;
			tituloContent.SetTextColor (Color.Rgb (194, 33, 38));
			// ElementAt(0) needs at least one entry; an empty list throws
			// ArgumentOutOfRangeException here, uncaught, leaving only the header filled and
			// layoutContenido empty.
			tituloContent.Text = lstCurrentPageContentText.ElementAt (0).Title;
			layoutContenido.AddView (tituloContent);

			txtParagraph.SetTypeface (currentTypeFace, TypefaceStyle.Normal);
			txtParagraph.TextSize = 20;
			// Passing the activity as image getter makes any img tag in the parsed HTML resolve
			// through this class's Html.IImageGetter implementation; the null tag handler leaves
			// unsupported tags to Html's default handling.
			txtParagraph.TextFormatted = (Html.FromHtml(parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, "Espanol"), this, null));
			txtParagraph.SetPadding (0, 0, 0, 20);
			layoutContenido.AddView (txtParagraph);

			// InSampleSize 1 decodes each file at full size with no downsampling.
			var options = new BitmapFactory.Options{ InSampleSize = 1 };
			// bmp1 is a field and keeps only the most recently decoded bitmap. The one left from
			// before this page is recycled once, ahead of the loop, as the images of this page
			// all stay on screen.
			if (bmp1 != null) {
				bmp1.Recycle ();
			}
			bmp1 = null;
			try{
				// Each image gets its own ImageView, so every bitmap stays on screen even though
				// bmp1 ends up holding only the last one.
				foreach(var img in lstcurrentPageImages)
				{
					var imgView = new ImageView(this);
					// Image paths go through the parser with string.Empty as the second argument,
					// where paragraphs use "Espanol".
					var directory = parser.ParseForSearch(img.ImgUri,string.Empty);
					bmp1 = BitmapFactory.DecodeFile(directory, options);
					imgView.SetImageBitmap (bmp1);
					layoutContenido.AddView (imgView);
				}
			}
			catch{
				// Any exception, such as a failed decode, ends the loop: images already added
				// remain, later ones are skipped, and the content boxes below are still built.
				bmp1 = null;
			}

			// Each regular content box adds a title and paragraph pair after the images; this loop
			// has no try, so a failure propagates to the caller.
			foreach(var rcbx in lstCurrentPageRegContentBox)
			{
				var titulo = new TextView (this);
				var parrafo = new TextView (this);
				parrafo.SetPadding (0, 15, 0, 15);
				titulo.TextSize = 26;
				titulo.SetTypeface (currentTypeFace, TypefaceStyle.Normal);
				parrafo.TextSize = 20;
				parrafo.SetTypeface (currentTypeFace, TypefaceStyle.Normal);
				titulo.SetTextColor (Color.Rgb (194, 33, 38));
				// Box titles pass null to the parser instead of "Espanol".
				titulo.TextFormatted = Html.FromHtml (parser.ParseForSearch(rcbx.Title, null), this, null);
				parrafo.TextFormatted = (Html.FromHtml(parser.ParseForSearch(rcbx.ParagraphText, "Espanol"), this, null));
				layoutContenido.AddView (titulo);
				layoutContenido.AddView (parrafo);
			}


		}

		/// <summary>
		/// Follows the same sequence as LoadNosComunicamos, with a different title size and colour,
		/// no change to btn1's colour, and both the image loop and the box loop wrapped in catches.
		/// </summary>
		private void LoadPuntoConvergente()
		{
			esconderBotones ();
			var metrics = Resources.DisplayMetrics;
			var currentTypeFace = Typeface.CreateFromAsset (Assets, "frutiger-lt-45-light-1361546693.ttf");
			var currentTypeFace2 = Typeface.CreateFromAsset (Assets, "Impact.ttf");
			var layoutActivities = FindViewById<RelativeLayout> (IxveTor.Resource.Id.layoutActivities);
			layoutActivities.Visibility = ViewStates.Visible;
			var layoutTituloLetter = FindViewById<RelativeLayout> (IxveTor.Resource.Id.layoutContTituloLetter);
			layoutTituloLetter.Visibility = ViewStates.Visible;
			var layoutContenido = FindViewById<LinearLayout> (IxveTor.Resource.Id.layoutContenido);
			layoutContenido.RemoveAllViews ();
			var imgTituloLetter = FindViewById<ImageView> (IxveTor.Resource.Id.imgTituloLetter);
			imgTituloLetter.SetImageResource (IxveTor.Resource.Drawable.PuntoConvergente);
			var txtTituloLetter = FindViewById<TextView> (IxveTor.Resource.Id.txtTituloLetter);
			txtTituloLetter.SetTypeface (currentTypeFace2, TypefaceStyle.Bold);
			txtTituloLetter.Text = currentPageSettings.TitleLetter+currentPageSettings.PageTitle;
			var txtEpigrafe = FindViewById<TextView> (IxveTor.Resource.Id.txtEpigrafe);
			txtEpigrafe.SetTypeface (currentTypeFace2, TypefaceStyle.Normal);
			txtEpigrafe.Text = currentPageSettings.Epigraph;
			var options = new BitmapFactory.Options{ InSampleSize = 1 };

			var tituloContent = new TextView (this);
			var txtParagraph = new TextView (this);

			tituloContent.SetTypeface (currentTypeFace, TypefaceStyle.Bold);
			tituloContent.TextSize = 26;
			tituloContent.SetTextColor (Color.Rgb (65, 173, 73));
			tituloContent.Text = lstCurrentPageContentText.ElementAt (0).Title;
			layoutContenido.AddView (tituloContent);
			txtParagraph.SetTypeface (currentTypeFace, TypefaceStyle.Normal);
			txtParagraph.TextSize = 20;
			txtParagraph.TextFormatted = (Html.FromHtml(parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, "Espanol"), this, null));
			txtParagraph.SetPadding (0, 0, 0, 20);
			layoutContenido.AddView (txtParagraph);

			try{				
				// Count() and ElementAt(i) are evaluated on each pass, giving the same images in
				// the same order as a foreach.
				for (int i = 0; i < lstcurrentPageImages.Count (); i++) {
					var imgView = new ImageView (this);
					var directory = parser.ParseForSearch (lstcurrentPageImages.ElementAt (i).ImgUri,string.Empty);
					// The field is cleared before each decode without Recycle, so each earlier
					// bitmap stays held by the ImageView it was set on.
					bmp1 = null;
					bmp1 = BitmapFactory.DecodeFile (directory, options);
					imgView.SetImageBitmap (bmp1);
					layoutContenido.AddView (imgView);
				}
			}
			catch{
				bmp1 = null;
			}
			// A failure in any box ends this loop silently; boxes already added stay in the
			// layout.
			try{
				foreach(var rcbx in lstCurrentPageRegContentBox)
				{
					var titulo = new TextView (this);
					var parrafo = new TextView (this);
					parrafo.SetPadding (0, 15, 0, 15);
					titulo.TextSize = 26;
					titulo.SetTypeface (currentTypeFace, TypefaceStyle.Normal);
					parrafo.TextSize = 20;
					parrafo.SetTypeface (currentTypeFace, TypefaceStyle.Normal);
					titulo.SetTextColor (Color.Rgb (194, 33, 38));
					titulo.TextFormatted = Html.FromHtml (parser.ParseForSearch(rcbx.Title, null), this, null);
					parrafo.TextFormatted = (Html.FromHtml(parser.ParseForSearch(rcbx.ParagraphText, "Espanol"), this, null));
					layoutContenido.AddView (titulo);
					layoutContenido.AddView (parrafo);
				}

			}
			catch{
				
			}

		}

		/// <summary>
		/// Shows only the header plus the first content title and paragraph, with no images or
		/// content boxes, and it does not call esconderBotones, unlike the two methods above.
		/// </summary>
		private void LoadActividadesFinales()
		{
			var metrics = Resources.DisplayMetrics;
			var currentTypeFace = Typeface.CreateFromAsset (Assets, "frutiger-lt-45-light-1361546693.ttf");
			var currentTypeFace2 = Typeface.CreateFromAsset (Assets, "Impact.ttf");
			var layoutActivities = FindViewById<RelativeLayout> (IxveTor.Resource.Id.layoutActivities);
			layoutActivities.Visibility = ViewStates.Visible;
			var layoutTituloLetter = FindViewById<RelativeLayout> (IxveTor.Resource.Id.layoutContTituloLetter);
			layoutTituloLetter.Visibility = ViewStates.Visible;
			var layoutContenido = FindViewById<LinearLayout> (IxveTor.Resource.Id.layoutContenido);
			layoutContenido.RemoveAllViews ();
			var imgTituloLetter = FindViewById<ImageView> (IxveTor.Resource.Id.imgTituloLetter);
			imgTituloLetter.SetImageResource (IxveTor.Resource.Drawable.ActividadesFinales);
			var txtTituloLetter = FindViewById<TextView> (IxveTor.Resource.Id.txtTituloLetter);
			txtTituloLetter.SetTypeface (currentTypeFace2, TypefaceStyle.Bold);
			txtTituloLetter.Text = currentPageSettings.TitleLetter+currentPageSettings.PageTitle;
			var txtEpigrafe = FindViewById<TextView> (IxveTor.Resource.Id.txtEpigrafe);
			txtEpigrafe.SetTypeface (currentTypeFace2, TypefaceStyle.Normal);
			txtEpigrafe.Text = currentPageSettings.Epigraph;

			var tituloContent = new TextView (this);
			var txtParagraph = new TextView (this);
			// btn1 and the body title share this RGB value.
			btn1.SetBackgroundColor (Color.Rgb (0, 158, 177));
			tituloContent.SetTypeface (currentTypeFace, TypefaceStyle.Bold);
			tituloContent.TextSize = 26;
			tituloContent.SetTextColor (Color.Rgb (0, 158, 177));
			tituloContent.Text = lstCurrentPageContentText.ElementAt (0).Title;
			layoutContenido.AddView (tituloContent);

			txtParagraph.SetTypeface (currentTypeFace, TypefaceStyle.Normal);
			txtParagraph.TextSize = 20;
			txtParagraph.TextFormatted = (Html.FromHtml(parser.ParseForSearch(lstCurrentPageContentText.ElementAt(0).ParagraphText, "Espanol"), this, null));
			layoutContenido.AddView (txtParagraph);


		}

		/// <summary>
		/// Button n takes the title at index n-1 of a list chosen by PageStyle. Each button has its
		/// own try, so a missing entry hides only that button. Example: "Nos comunicamos" with
		/// three content texts shows btn1 to btn3, while ElementAt(3) and ElementAt(4) throw and
		/// hide btn4 and btn5.
		/// </summary>
		private void LoadButtons()
		{

			try{
				// Equals is an exact, case-sensitive ordinal match; a null PageStyle throws
				// NullReferenceException, which hides the button.
				if(currentPageSettings.PageStyle.Equals("Leo un texto"))
				{
					btn1.Text = lstCurrentPageRegContentBox.ElementAt (0).Title;
				}
				else if(currentPageSettings.PageStyle.Equals("Nos comunicamos"))
				{
					btn1.Text = lstCurrentPageContentText.ElementAt (0).Title;
				}
				else if(currentPageSettings.PageStyle.Contains("Actividades finales"))
				{
					// This style is matched with Contains, so any PageStyle that includes the
					// phrase takes titles from lstCurrentPageContentText.
					btn1.Text = lstCurrentPageContentText.ElementAt (0).Title;
				}
				else	
				{
					// Every other style, including unrecognised ones, reads from
					// lstcurrentPageSpContentBox.
					btn1.Text = lstcurrentPageSpContentBox.ElementAt(0).Title;
				}
				// Visibility is set only after the text assignment has succeeded.
				btn1.Visibility = ViewStates.Visible;
			}
			catch{
				// On failure the button keeps whatever text it had before but is removed from
				// layout.
				btn1.Visibility = ViewStates.Gone;
			}

			// Same selection as btn1, using index 1.
			try{
				if(currentPageSettings.PageStyle.Equals("Leo un texto"))
				{
					btn2.Text = lstCurrentPageRegContentBox.ElementAt (1).Title;
				}
				else if(currentPageSettings.PageStyle.Equals("Nos comunicamos"))
				{
					btn2.Text = lstCurrentPageContentText.ElementAt (1).Title;
				}
				else if(currentPageSettings.PageStyle.Contains("Actividades finales"))
				{
					btn2.Text = lstCurrentPageContentText.ElementAt (1).Title;
				}
				else	
				{
					btn2.Text = lstcurrentPageSpContentBox.ElementAt(1).Title;
				}
				btn2.Visibility = ViewStates.Visible;
			}
			catch{
				btn2.Visibility = ViewStates.Gone;
			}
			// Index 2 must exist in the chosen list for btn3 to show.
			try{
				if(currentPageSettings.PageStyle.Equals("Leo un texto"))
				{
					btn3.Text = lstCurrentPageRegContentBox.ElementAt (2).Title;
				}
				else if(currentPageSettings.PageStyle.Equals("Nos comunicamos"))
				{
					btn3.Text = lstCurrentPageContentText.ElementAt (2).Title;
				}
				else if(currentPageSettings.PageStyle.Contains("Actividades finales"))
				{
					btn3.Text = lstCurrentPageContentText.ElementAt (2).Title;
				}
				else	
				{
					btn3.Text = lstcurrentPageSpContentBox.ElementAt(2).Title;
				}
				btn3.Visibility = ViewStates.Visible;
			}
			catch{
				btn3.Visibility = ViewStates.Gone;
			}
			// Index 3 must exist in the chosen list for btn4 to show.
			try{
				if(currentPageSettings.PageStyle.Equals("Leo un texto"))
				{
					btn4.Text = lstCurrentPageRegContentBox.ElementAt (3).Title;
				}
				else if(currentPageSettings.PageStyle.Equals("Nos comunicamos"))
				{
					btn4.Text = lstCurrentPageContentText.ElementAt (3).Title;
				}
				else if(currentPageSettings.PageStyle.Contains("Actividades finales"))
				{
					btn4.Text = lstCurrentPageContentText.ElementAt (3).Title;
				}
				else	
				{
					btn4.Text = lstcurrentPageSpContentBox.ElementAt(3).Title;
				}
				btn4.Visibility = ViewStates.Visible;
			}
			catch{
				btn4.Visibility = ViewStates.Gone;
			}
			// btn5 appears only when the chosen list holds at least five entries.
			try{
				if(currentPageSettings.PageStyle.Equals("Leo un texto"))
				{
					btn5.Text = lstCurrentPageRegContentBox.ElementAt (4).Title;
				}
				else if(currentPageSettings.PageStyle.Equals("Nos comunicamos"))
				{
					btn5.Text = lstCurrentPageContentText.ElementAt (4).Title;
				}
				else if(currentPageSettings.PageStyle.Contains("Actividades finales"))
				{
					btn5.Text = lstCurrentPageContentText.ElementAt (4).Title;
				}
				else	
				{
					btn5.Text = lstcurrentPageSpContentBox.ElementAt(4).Title;
				}
				btn5.Visibility = ViewStates.Visible;
			}
			catch{
				btn5.Visibility = ViewStates.Gone;
			}
		}


	}
}
