/*
 * Partial class for a reading activity that shows a book one page at a time, with chapters stored
 * as numbered XML files. LoadNextPage and LoadPreviousPage either step the page index or, at a
 * chapter edge, load the neighbouring chapter file. On a chapter change, LoadXML replaces the
 * shared xdoc, the per-file lists are cleared, and the Load*FromXML methods refill them from that
 * document. UpdateCurrentPage then renders the page. GetDrawable supplies inline images for HTML
 * text, HideEverything and esconderBotones switch between two layouts, and the remaining methods
 * wire the menu and filter bookmarks and notes for the current book.
 */
using System;
using System.Xml.Linq;
using System.Linq;
using System.Collections.Generic;

using Android.App;
using Android.OS;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using Android.Views;
using Android.Views.Animations;
using Android.Text;
using Android.Text.Style;
using Android.Text.Method;
using Android.Util;
using LorraRio.Books;
using LorraRio.Books.BookModels;
using LorraRio.Models;

using IxveTor.Classes;
using FlyOutMenu;

namespace IxveTor.Activities
{
	public partial class Ingles : Activity, Android.Text.Html.IImageGetter
	{
		/// <summary>
		/// Image getter for HTML text: decodes the file at the source path and wraps it as level 0
		/// of a LevelListDrawable. The bounds are picked from the screen density and the bitmap's
		/// intrinsic width. At density 2, a width of 400 becomes 800 and is then multiplied by the
		/// density again, giving a bound of 1600. Widths from 1501 to 2000 at density 2, widths
		/// from 500 to 1000 at density 1, and every other density keep the intrinsic size.
		/// </summary>
		public Drawable GetDrawable(string source)
		{
			//--scale Image Size starts--
			//Use device density to scale images Accordingly
			DisplayMetrics metrics = Resources.DisplayMetrics;

			//Rescaling the image is memory safe way
			BitmapFactory.Options options = new BitmapFactory.Options ();
			// A sample size of 1 decodes at full resolution; only the displayed bounds change
			// below.
			options.InSampleSize = 1;
			options.InScaled = true;
			//--scale Image Size ends--

			LevelListDrawable d = new LevelListDrawable ();
			Bitmap img_bmap = BitmapFactory.DecodeFile (source, options);
			Drawable drawable = new BitmapDrawable(Resources, img_bmap);

			//XHDPI Devices
			if (metrics.Density == 2) {
				if (drawable.IntrinsicWidth <= 500) {
					int h = drawable.IntrinsicWidth*2;
					int j = drawable.IntrinsicHeight*2 ;
					d.AddLevel (0, 0, drawable);
					// Only this band multiplies by the density a second time, so a 500-wide image
					// reaches 2000 while a 501-wide one in the next band reaches 1503.
					d.SetBounds (0, 0, (int)(h * metrics.Density), (int)(j * metrics.Density));

				}else if(drawable.IntrinsicWidth > 500 && drawable.IntrinsicWidth <= 650){
					int h = drawable.IntrinsicWidth*3;
					int j = drawable.IntrinsicHeight*3 ;
					d.AddLevel (0, 0, drawable);
					d.SetBounds (0, 0, (int)(h ), (int)(j ));

				}else if(drawable.IntrinsicWidth > 650 && drawable.IntrinsicWidth <= 800){
					int h = (int)(drawable.IntrinsicWidth*2.5) ;
					int j = (int)(drawable.IntrinsicHeight*2.5) ;
					d.AddLevel (0, 0, drawable);
					d.SetBounds (0, 0, (int)(h), (int)(j));

				}else if(drawable.IntrinsicWidth > 800 && drawable.IntrinsicWidth <= 1000){
					int h = (int)(drawable.IntrinsicWidth*2);
					int j = (int)(drawable.IntrinsicHeight*2) ;
					d.AddLevel (0, 0, drawable);
					d.SetBounds (0, 0, (int)(h ), (int)(j ));

				}else if(drawable.IntrinsicWidth > 1000 && drawable.IntrinsicWidth <= 1500){
					int h = (int)(drawable.IntrinsicWidth*1.5);
					int j = (int)(drawable.IntrinsicHeight*1.5) ;
					d.AddLevel (0, 0, drawable);
					d.SetBounds (0, 0, (int)(h), (int)(j));

				}
				else if(drawable.IntrinsicWidth > 2000){
					int h = (int)(drawable.IntrinsicWidth/1.5 );
					int j = (int)(drawable.IntrinsicHeight/1.5) ;
					d.AddLevel (0, 0, drawable);
					d.SetBounds (0, 0, (int)(h ), (int)(j ));
				}
				else{
					int h = drawable.IntrinsicWidth;
					int j = drawable.IntrinsicHeight ;
					d.AddLevel(0, 0, drawable);
					d.SetBounds(0, 0, (int)(h), (int)(j));

				}
			} 
			//MDPI Devices
			else if(metrics.Density == 1){
				if (drawable.IntrinsicWidth < 500) {
					int h = (int)(drawable.IntrinsicWidth *2);
					int j = (int)(drawable.IntrinsicHeight*2) ;
					d.AddLevel (0, 0, drawable);
					d.SetBounds (0, 0, (int)(h), (int)(j));

				}else if(drawable.IntrinsicWidth > 1000 && drawable.IntrinsicWidth <= 1300){
					int h = (int)(drawable.IntrinsicWidth/1.3 );
					int j = (int)(drawable.IntrinsicHeight/1.3 );
					d.AddLevel (0, 0, drawable);
					d.SetBounds (0, 0, (int)(h), (int)(j));

				}else if(drawable.IntrinsicWidth > 1300 && drawable.IntrinsicWidth <= 1500){
					int h = (int)(drawable.IntrinsicWidth/1.5 );
					int j = (int)(drawable.IntrinsicHeight/1.5 );;
					d.AddLevel (0, 0, drawable);
					d.SetBounds (0, 0, (int)(h ), (int)(j ));

				}else if(drawable.IntrinsicWidth > 1500 && drawable.IntrinsicWidth <= 2000){
					int h = (int)(drawable.IntrinsicWidth/2 );
					int j = (int)(drawable.IntrinsicHeight/2 );
					d.AddLevel (0, 0, drawable);
					d.SetBounds (0, 0, (int)(h), (int)(j));

				}else if(drawable.IntrinsicWidth > 2000 ){
					int h = (int)(drawable.IntrinsicWidth/2.5 );
					int j = (int)(drawable.IntrinsicHeight/2.5 );
					d.AddLevel (0, 0, drawable);
					d.SetBounds (0, 0, (int)(h), (int)(j));
				}
				else{
					int h = drawable.IntrinsicWidth;
					int j = drawable.IntrinsicHeight ;
					d.AddLevel(0, 0, drawable);
					d.SetBounds(0, 0, (int)(h), (int)(j));
				}
			}
			else{
				d.AddLevel(0, 0, drawable);
				d.SetBounds(0, 0, drawable.IntrinsicWidth, drawable.IntrinsicHeight);
			}

			// The caller gets the level-list wrapper; the bounds set on it decide the size the
			// image takes in the text.
			return d;
		}

		/// <summary>
		/// Switches to the chapters layout. It hides the figure, note, settings and highlight
		/// panels, the toolbar labels and the section boxes, shifts the scroll frame right to make
		/// room, and shows the chapters dropdown. esconderBotones is the counterpart that restores
		/// the narrow margin and hides the dropdown.
		/// </summary>
		void HideEverything(){

			//**Try to avoid overlapping of buttons 
			RelativeLayout figuresFrame = FindViewById<RelativeLayout> (Resource.Id.figuresFrame);
			figuresFrame.Visibility = ViewStates.Gone;

			RelativeLayout RelativeLayoutNote = FindViewById<RelativeLayout> (Resource.Id.RelativeLayoutNote);
			RelativeLayoutNote.Visibility = ViewStates.Gone;

			RelativeLayout RelativeLayoutSettings = FindViewById<RelativeLayout> (Resource.Id.RelativeLayoutSettings);
			RelativeLayoutSettings.Visibility = ViewStates.Gone;

			RelativeLayout RelativeLayoutHighlight = FindViewById<RelativeLayout> (Resource.Id.RelativeLayoutHighlight);
			RelativeLayoutHighlight.Visibility = ViewStates.Gone;

			TextView btn1 = FindViewById<TextView> (Resource.Id.labelFontStyle);
			TextView btn2 = FindViewById<TextView> (Resource.Id.labelFontSize);
			TextView btn3 = FindViewById<TextView> (Resource.Id.txtAgregarMarcador);
			TextView btn4 = FindViewById<TextView> (Resource.Id.txtAgregarNota);
			TextView btn5 = FindViewById<TextView> (Resource.Id.txtAgregarResaltado);
			btn1.Visibility = ViewStates.Gone;
			btn2.Visibility = ViewStates.Gone;
			btn3.Visibility = ViewStates.Gone;
			btn4.Visibility = ViewStates.Gone;
			btn5.Visibility = ViewStates.Gone;

			// btn6 is a field set elsewhere, unlike the locals above.
			btn6.Visibility = ViewStates.Gone;

			// The boxes the section buttons show, which no page container holds, and the layout they
			// fill: nothing shows it again, so it is emptied.
			foreach (int box in new[] { Resource.Id.litBox, Resource.Id.refBox, Resource.Id.caBox, Resource.Id.fyiBox, Resource.Id.glosaryBox })
				FindViewById(box).Visibility = ViewStates.Gone;
			FindViewById<LinearLayout>(Resource.Id.layout1).RemoveAllViews();

			//Allign relative layout
			DisplayMetrics metrics = Resources.DisplayMetrics;
			// The density is truncated to an int before multiplying, so at density 1.5 the left
			// margin is 325 px, not 487; at density 2 the margins are 650, 280, 20 and 20.
			var dip = 325 * (int)metrics.Density;
			var top = 140 * (int)metrics.Density;
			var right = 10 * (int)metrics.Density;
			var bottom = 10 * (int)metrics.Density;

			RelativeLayout myuiLayer2 = FindViewById<RelativeLayout>(Resource.Id.ScrollViewFrame);
			RelativeLayout.LayoutParams myuiLayer2Params = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
			myuiLayer2Params.SetMargins (dip, top,right, bottom);
			myuiLayer2.LayoutParameters = myuiLayer2Params;

			//now open chapters menu
			RelativeLayout BooksDropdown = FindViewById<RelativeLayout> (Resource.Id.RelativeChapters);
			BooksDropdown.Visibility = ViewStates.Visible;

		}
		void esconderBotones(){

			//Allign relative layout
			DisplayMetrics metrics = Resources.DisplayMetrics;
			// Same truncated-density scaling as HideEverything, but the left margin is only 25
			// units, so the page frame takes back the width the chapter list used.
			var dip = 25 * (int)metrics.Density;
			var top = 140 * (int)metrics.Density;
			var right = 20*(int)metrics.Density;
			var bottom = 20 * (int)metrics.Density;

			RelativeLayout myuiLayer2 = FindViewById<RelativeLayout>(Resource.Id.ScrollViewFrame);
			RelativeLayout.LayoutParams myuiLayer2Params = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
			myuiLayer2Params.SetMargins (dip, top,right, bottom);
			myuiLayer2.LayoutParameters = myuiLayer2Params;

			//hide chapters dropdown
			RelativeLayout BooksDropdown = FindViewById<RelativeLayout> (Resource.Id.RelativeChapters);
			BooksDropdown.Visibility = ViewStates.Gone;

		}
		/// <summary>
		/// Resets the five button fields to one shared background color; both page-turn methods
		/// call this before moving, so no button stays marked from the previous page.
		/// </summary>
		void GrayOutBtn(){
			btn1.SetBackgroundColor (Android.Graphics.Color.ParseColor ("#a7a9ac"));
			btn2.SetBackgroundColor (Android.Graphics.Color.ParseColor ("#a7a9ac"));
			btn3.SetBackgroundColor (Android.Graphics.Color.ParseColor ("#a7a9ac"));
			btn4.SetBackgroundColor (Android.Graphics.Color.ParseColor ("#a7a9ac"));
			btn5.SetBackgroundColor (Android.Graphics.Color.ParseColor ("#a7a9ac"));
		}
			
		/// <summary>
		/// Sets IsBookmarked when any bookmark in the active profile has this book's title, the
		/// current chapter, and a page equal to currentPageNumber + 1, since bookmark pages are
		/// stored 1-based.
		/// </summary>
		void UpdateBookmarksList()
		{
			IsBookmarked = false;
			List<Bookmarks> myBookmarks = new List<Bookmarks>();
			foreach(Bookmarks mybookmark in Datamanager.ActiveProfile.lstMyBookmarks)
			{
				if (mybookmark.Book == MyBookMetadata.Title) {
					myBookmarks.Add (mybookmark);
					if (mybookmark.PageNumber == (currentPageNumber + 1) && mybookmark.ChapterNumber == currentChapterNumber) {
						if (!IsBookmarked) {
							IsBookmarked = true;
						}
					} 
				}
			}
		}
		/// <summary>
		/// Binds the current page's image list to the gallery ListView; every call adds another
		/// ItemClick subscription.
		/// </summary>
		void BindlistViewGallery(){
			ListView listView = FindViewById<ListView> (Resource.Id.listView);
			listView.Adapter = new GalleryListView (this, lstcurrentPageImages);
			listView.ItemClick += OnListItemClick;
		}
		/// <summary>
		/// Advances one page, or at the last page opens the next chapter file at page 0. On the
		/// last page of the last chapter, nothing changes.
		/// </summary>
		void LoadNextPage(){
			GrayOutBtn ();
			System.GC.Collect ();


			// pageCount comes from the number of PageSettings elements, so index pageCount - 1 is
			// the last page of the chapter.
			if (currentPageNumber >=this.pageCount -1) {
				//load next literatura chapter if it exists
				if (currentChapterNumber < NumberBookChapters) {
					currentChapterNumber++;
					// Chapter files are zero-padded to two digits: chapter 3 loads "03.xml" and
					// chapter 12 loads "12.xml".
					if (currentChapterNumber <= 9) {
						LoadXML (myBookLocation + "0" + currentChapterNumber.ToString () + ".xml");
					} else {
						LoadXML (myBookLocation + currentChapterNumber.ToString () + ".xml");
					}
					// The per-file lists are appended to by index, one entry per page, so they are
					// emptied before the new chapter's pages are added.
					lstFileContentText.Clear ();
					lstFileGlosary.Clear ();
					lstFileImages.Clear ();
					lstFilePageSettings.Clear ();
					lstFileRegContentBoxes.Clear ();
					lstFileSpContentBoxes.Clear ();
					LoadPageSettingsFromXML ();
					LoadContentTextFromXML ();
					LoadRegularContentBoxesFromXML ();
					LoadSpecialContentBoxesFromXML ();
					LoadImagesFromXML ();
					LoadGlosaryFromXML ();
					LoadTeacherFromXML ();

					//reset
					currentPageNumber = 0;
					LoadPageSettingsFromXML ();
					LoadContentTextFromXML ();
					LoadImagesFromXML ();
					LoadGlosaryFromXML ();
					LoadTeacherFromXML ();
					// Count() enumerates the deferred query, so this is where the new chapter's
					// page settings are actually read.
					this.pageCount = lstpageSettings.Count ();
					UpdateCurrentPage ();
				}
			} else {
				currentPageNumber++;

				int _page = currentPageNumber + 1;
				// The toast shows the 1-based number of the page just reached.
				Toast.MakeText (this, "Next " + _page.ToString (), ToastLength.Short).Show ();

				UpdateCurrentPage ();
			}
		}
		/// <summary>
		/// Steps back one page, or when the index is at 0 or past the end, opens the previous
		/// chapter and lands on its last page. Chapter 1 is the lower limit.
		/// </summary>
		void LoadPreviousPage(){
			GrayOutBtn ();
			System.GC.Collect ();

			if (currentPageNumber <= 0 || currentPageNumber >= pageCount) {
				//load literatura prev chapter if it exists
				if (currentChapterNumber > 1) {
					// Unlike LoadNextPage, the file path starts from parser.ParseForSearch applied
					// to myBookLocation with "Espanol", then adds the same zero-padded chapter
					// number.
					string spanishBook = String.Empty;
					myParser parser = new myParser ();

					currentChapterNumber--;
					if (currentChapterNumber <= 9) {
						spanishBook = parser.ParseForSearch (myBookLocation, "Espanol")+ "0" + currentChapterNumber.ToString() + ".xml";
					} else {
						spanishBook = parser.ParseForSearch (myBookLocation, "Espanol")  + currentChapterNumber.ToString () + ".xml";					}

					LoadXML (spanishBook);
					lstFileContentText.Clear ();
					lstFileGlosary.Clear ();
					lstFileImages.Clear ();
					lstFilePageSettings.Clear ();
					lstFileRegContentBoxes.Clear ();
					lstFileSpContentBoxes.Clear ();

					//reset
					currentPageNumber = 0;
					LoadPageSettingsFromXML ();
					LoadContentTextFromXML ();
					LoadRegularContentBoxesFromXML ();
					LoadSpecialContentBoxesFromXML ();
					LoadImagesFromXML ();
					LoadGlosaryFromXML ();
					LoadTeacherFromXML ();

					this.pageCount = lstpageSettings.Count ();
					// Set after pageCount is recomputed from the new chapter, so going back from
					// page 0 of chapter 4 lands on the final page of chapter 3.
					currentPageNumber = pageCount - 1;
					UpdateCurrentPage ();
				}
			} else {
				
				currentPageNumber--;

				int _page = currentPageNumber + 1;
				Toast.MakeText (this, "Back " + _page.ToString (), ToastLength.Short).Show ();

				UpdateCurrentPage ();
			}
		}
		/// <summary>
		/// Replaces the shared xdoc that all Load*FromXML methods read from, and reloads page
		/// settings and text; any call to those loaders must come after this.
		/// </summary>
		void LoadXML(string path){
			xdoc = XDocument.Load(path);
			LoadPageSettingsFromXML ();
			LoadContentTextFromXML ();
		}
		/// <summary>
		/// Appends one lazy query per PageContentTextList element, so list index i holds page i's
		/// text. The ContentText objects are built only when enumerated, and a missing child
		/// element throws at that point, not here.
		/// </summary>
		void LoadContentTextFromXML ()
		{
			foreach (XElement Pages in xdoc.Descendants ("PageContentTextList")) {
				// The field is overwritten on each pass, so after the loop it holds the query for
				// the last page.
				lstPageContentText = from cText in Pages.Descendants ("ContentText")
					select new ContentText (
						cText.Element ("Id").Value,
						cText.Element ("Title").Value,
						cText.Element ("IsSubtitle").Value,
						cText.Element ("ParagraphText").Value
					);
				lstFileContentText.Add (lstPageContentText);
			}
		}

		/// <summary>
		/// Same per-page pattern as the text loader: one ImageContent query per
		/// PageImageContentList element, in document order.
		/// </summary>
		void LoadImagesFromXML(){
			foreach (XElement Pages in xdoc.Descendants ("PageImageContentList")) {
				IEnumerable<ImageContent> lstPageImageContent = from img in Pages.Descendants("ImageContent")
					select new ImageContent (
						img.Element("Id").Value,
						img.Element ("ImgUri").Value,
						img.Element ("Calce").Value,
						img.Element ("ImgThumbUri").Value
					);
				lstFileImages.Add (lstPageImageContent);
			}
		}
		/// <summary>
		/// One RegContentBox query per PageRgCBoxesList element; each box needs all six child
		/// elements or enumeration throws.
		/// </summary>
		void LoadRegularContentBoxesFromXML(){
			foreach (XElement Pages in xdoc.Descendants ("PageRgCBoxesList")) {
				IEnumerable<RegContentBox> lstPageRegContentBoxes = from cBox in Pages.Descendants("RgCBox")
					select new RegContentBox (
						cBox.Element ("Id").Value,
						cBox.Element ("Title").Value,
						cBox.Element ("TitleLetter").Value,
						cBox.Element ("Subtitle").Value,
						cBox.Element ("ParagraphText").Value,
						cBox.Element ("Style").Value
					);
				lstFileRegContentBoxes.Add (lstPageRegContentBoxes);
			}

		}

		//Load Special Content Boxes from XML
		void LoadSpecialContentBoxesFromXML(){
			// Special boxes also carry two image URIs with their captions; one query is added per
			// PageSpCBoxesList element.
			foreach (XElement Pages in xdoc.Descendants ("PageSpCBoxesList")){
				IEnumerable<SpContentBox> lstSpContentBoxes = from cBox in Pages.Descendants("SpCBox")
					select new SpContentBox (
					cBox.Element ("Id").Value,
					cBox.Element ("Title").Value,
					cBox.Element ("TitleLetter").Value,
					cBox.Element ("Subtitle").Value,
					cBox.Element ("ParagraphText").Value,
					cBox.Element ("Style").Value,
					cBox.Element ("ImgUri1").Value,
					cBox.Element ("Calce1").Value,
					cBox.Element ("ImgUri2").Value,
					cBox.Element ("Calce2").Value
				);
			lstFileSpContentBoxes.Add (lstSpContentBoxes);
			}
		}
		/// <summary>
		/// Builds a deferred query with one BookSettings per PageSettings element anywhere in xdoc.
		/// Its count is the page count, and it re-reads xdoc each time it is enumerated.
		/// </summary>
		void LoadPageSettingsFromXML(){
			lstpageSettings = from Pages in xdoc.Descendants ("PageSettings")
			select new BookSettings (
				Pages.Element ("BookName").Value,
				Pages.Element ("PageTitle").Value,
				Pages.Element ("TitleLetter").Value,
				Pages.Element ("Epigraph").Value,
				Pages.Element ("FundamentoPedagogico").Value,
				Pages.Element ("DigitalPageNumber").Value,
				Pages.Element ("TextbookPageStart").Value,
				Pages.Element ("TextbookPageEnd").Value,
				Pages.Element ("Chapter").Value,
				Pages.Element ("Grado").Value,
				Pages.Element ("Materia").Value,
				Pages.Element ("ContentType").Value,
				Pages.Element ("PageStyle").Value,
				Pages.Element ("NumberImages").Value,
				Pages.Element ("NumberTitles").Value,
				Pages.Element ("NumberGlosaryWords").Value,
				Pages.Element ("Language").Value
			);
		}
		/// <summary>
		/// Any options-menu item toggles the fly-out container's animated open state before the
		/// base handling runs.
		/// </summary>
		public override bool OnOptionsItemSelected (IMenuItem item) {
			FlyOutContainer root = FindViewById<FlyOutContainer> (Resource.Id.flyout_container);

			// Close Menu.
			root.AnimatedOpened = !root.AnimatedOpened;
			return base.OnOptionsItemSelected (item);
		}
		/// <summary>
		/// Wires the side-menu buttons and removes their default backgrounds. Back ends the
		/// activity, four buttons only show a placeholder toast, and the share button and its
		/// divider are hidden.
		/// </summary>
		void AddMenuFunctionality(){
			Button BackButton = FindViewById<Button> (Resource.Id.BackButton);
			BackButton.Click += delegate {
				Finish();
			};
			BackButton.SetBackgroundDrawable(null);


			Button btEmail = FindViewById<Button>(Resource.Id.btEmail);
			// Finishes this activity, starts it again with its own Intent, and opens a send intent
			// of type message/rfc822. It stores the page, chapter and an email flag in
			// MainLoadedActivity's static fields.
			btEmail.Click += delegate {
				var email = new Intent(Android.Content.Intent.ActionSend);
				email.SetType("message/rfc822");
				this.Finish();
				StartActivity(Intent);
				StartActivity(email);
				MainLoadedActivity.Page = currentPageNumber;
				MainLoadedActivity.Chapter = currentChapterNumber;
				MainLoadedActivity.email = true;
			};
			btEmail.SetBackgroundDrawable(null);

			Button btListen = FindViewById<Button> (Resource.Id.btListen);
			btListen.Click += delegate {
				Toast.MakeText(this, "Coming Soon", ToastLength.Short).Show();
			};
			btListen.SetBackgroundDrawable(null);

			Button btnRotateItem = FindViewById<Button> (Resource.Id.btnRotateItem);
			btnRotateItem.Click += delegate {
				Toast.MakeText(this, "Coming Soon", ToastLength.Short).Show();
			};
			btnRotateItem.SetBackgroundDrawable(null);

			Button btnFullscreen = FindViewById<Button> (Resource.Id.btnFullscreen);
			btnFullscreen.SetBackgroundDrawable(null);
			btnFullscreen.Click += delegate {
				Toast.MakeText(this, "Coming Soon", ToastLength.Short).Show();
			};

			Button btnSaveImage = FindViewById<Button> (Resource.Id.btnSaveImage);
			btnSaveImage.SetBackgroundDrawable(null);
			btnSaveImage.Click += delegate {
				Toast.MakeText(this, "Coming Soon", ToastLength.Short).Show();
			};

			Button btnShareMenu = FindViewById<Button> (Resource.Id.btnShareMenu);

			btnShareMenu.Visibility = ViewStates.Gone;

			ImageView menuDivider = FindViewById<ImageView> (Resource.Id.imageView3);
			menuDivider.Visibility = ViewStates.Gone;
		}
		/// <summary>
		/// Rebuilds lstAnnotations from Activity1.ActiveProfile, keeping notes whose title matches
		/// this book and whose chapter equals the current page's chapter.
		/// </summary>
		void ReloadNoteList(){
			lstAnnotations.Clear ();
			foreach (Annotation myNote in Activity1.ActiveProfile.lstMyAnnotations) {
				if (myNote.BookTitle == MyBookMetadata.Title ) {
					// The chapter is compared as text, so BookChapter 3 matches a ChapterNumber of
					// "3" but not "03".
					if (myNote.BookChapter.ToString () == currentPageSettings.ChapterNumber) {
						lstAnnotations.Add (myNote);
					}
				}
			}
		}
	}
}
