/*
 * Shows one page of a chapter of a book stored as XML, plus a collapsible teacher-guide panel for
 * that page. OnCreate sets the layout and hands off to startFunctions. startFunctions picks the
 * page and chapter, builds the chapter file path, runs the XML loaders in a fixed order and wires
 * the navigation and guide buttons. The guide opens through BtnMaestroEsp_Click, which hides every
 * section with btnMaestrogone and then shows only the sections the current page's teacher content
 * fills. The guide closes through CerrarGuia_Click. The unavez flag keeps the section toggle
 * handlers from being attached more than once.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using System.Xml.Linq;
using LorraRio.Books.BookModels;
using LorraRio.Models;
using IxveTor.Classes;
using Android.Content.PM;
using Android.Renderscripts;
using Newtonsoft.Json;
using System.Collections.ObjectModel;

namespace IxveTor.Activities
{
	[Activity (Label = "Ingles", Theme="@style/myTheme", ScreenOrientation = ScreenOrientation.Portrait)]			
	public partial class Ingles : Activity,  Android.Text.Html.IImageGetter
	{
		IEnumerable<ContentText> lstPageContentText;
		XDocument xdoc = new XDocument ();
		myParser parser = new myParser ();
		ObservableCollection<Annotation> lstAnnotations = new ObservableCollection<Annotation> ();
		BookSettings currentPageSettings = new BookSettings ();
		const int MAX_FONTSIZE = 21;
		const int MIN_FONTSIZE = 17;
		Typeface RegularFont;
		Bitmap bmp1;
		Bitmap bmp2;
		Bitmap tmpBmp;
		public BookMetadata MyBookMetadata;
		bool IsBookmarked;
		ImageButton btnNext, btnBack;
		int	currentChapterNumber, NumberBookChapters;
		ImageView BtnMaestroEsp;
		RelativeLayout GuiasMaestro;
		Button CerrarGuia, StandardBtn, ConceptBtn, InitialBtn, DevelopBtn, FinalBtn, objectivesBtn, ThinkBtn, TeacherInfoBtn, ErrorsBtn;
		TextView StandardTxt, ConceptTxt, InitialTxt, DevelopTxt, FinalTxt, objectivesTxt, ThinkTxt, TeacherInfoTxt, ErrorsTxt;
		View Linea3, Linea4, Linea5;
		IEnumerable<ContentText> lstCurrentPageContentText;
		IEnumerable<RegContentBox> lstCurrentPageRegContentBox;
		IEnumerable<SpContentBox> lstcurrentPageSpContentBox;
		IEnumerable<Glosary> lstCurrentPageGlosary;
		IEnumerable<ImageContent> lstcurrentPageImages;
		ObservableCollection<BookSettings> lstFilePageSettings = new ObservableCollection<BookSettings> ();
		ObservableCollection<IEnumerable<ContentText>> lstFileContentText = new ObservableCollection<IEnumerable<ContentText>> ();
		ObservableCollection<IEnumerable<RegContentBox>> lstFileRegContentBoxes = new ObservableCollection<IEnumerable<RegContentBox>> ();
		ObservableCollection<IEnumerable<SpContentBox>> lstFileSpContentBoxes = new ObservableCollection<IEnumerable<SpContentBox>> ();
		ObservableCollection<IEnumerable<ImageContent>> lstFileImages = new ObservableCollection<IEnumerable<ImageContent>> ();
		ObservableCollection<IEnumerable<Glosary>> lstFileGlosary = new ObservableCollection<IEnumerable<Glosary>> ();
		string myBookLocation;
		/// <summary>
		/// Besides tracking the page, this is the zero-based index into lstTeacherContent when the
		/// guide opens, so it must stay within that sequence's length.
		/// </summary>
		int currentPageNumber;
		IEnumerable<BookSettings> lstpageSettings;
		IEnumerable<TeacherContent> lstTeacherContent;
		int pageCount;
		Button btn1, btn2, btn3, btn4, btn5, btn6;
		ScrollView ScrollPrincipal;
		/// <summary>
		/// Set to true the first time the guide opens, so that maestroBtncontrol subscribes its
		/// toggle handlers only once; if they were added on every open, each click would run
		/// several handlers and flip a section's state back.
		/// </summary>
		private bool unavez= false;
		private int indexsp;
		private bool tf;
		private bool Foo;
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.Ingles);
			startFunctions();
		}
		/// <summary>
		/// Reads the page and chapter, resolves the book folder, loads the chapter XML, renders the
		/// current page and binds the guide views. The load calls must come before pageCount and
		/// UpdateCurrentPage, which depend on their results.
		/// </summary>
		public void startFunctions()
		{
			string currentPage = Intent.GetStringExtra("SelectedPage") ?? "Data not available";
			string currentChapter = Intent.GetStringExtra("ChapterNumber") ?? "Data Not Avalible";
			// When either static flag on MainLoadedActivity is set, the position comes from its
			// static Page and Chapter instead of the intent, and both flags are cleared so the
			// next creation falls back to the extras. Without that path, a missing extra leaves
			// the fallback text, and Int32.Parse then throws FormatException.
			if (MainLoadedActivity.email == true || MainLoadedActivity.fontSizeChanged == true) {
				currentPageNumber = MainLoadedActivity.Page;
				currentChapterNumber = MainLoadedActivity.Chapter;
				MainLoadedActivity.email = false;
				MainLoadedActivity.fontSizeChanged = false;
			} else {
				currentPageNumber = Int32.Parse (currentPage);
				currentChapterNumber = Int32.Parse (currentChapter);
			}
			btn1 = FindViewById<Button> (Resource.Id.btn1);
			btn2 = FindViewById<Button> (Resource.Id.btn2);
			btn3 = FindViewById<Button> (Resource.Id.btn3);
			btn4 = FindViewById<Button> (Resource.Id.btn4);
			btn5 = FindViewById<Button> (Resource.Id.btn5);
			btn6 = FindViewById<Button> (Resource.Id.btn6);
			AddMenuFunctionality ();
			// btn1 to btn5 pass the zero-based indices 0 to 4 to loadButtonFunction; btn6 is
			// looked up but gets no handler here.
			btn1.Click += (c, d) => {
				loadButtonFunction (0);
			};
			btn2.Click += (c, d) => {
				loadButtonFunction (1);
			};
			btn3.Click += (c, d) => {
				loadButtonFunction (2);
			};
			btn4.Click += (c, d) => {
				loadButtonFunction (3);
			};
			btn5.Click += (c, d) => {
				loadButtonFunction (4);
			};
			ScrollPrincipal = FindViewById<ScrollView> (Resource.Id.ListASViews);
			btnBack = FindViewById<ImageButton> (Resource.Id.btnBack);
			btnNext = FindViewById<ImageButton> (Resource.Id.btnNext);
			btnBack.Click += (c, d) => {
				LoadPreviousPage ();
			};
			btnNext.Click += (c, d) => {
				LoadNextPage ();
			};
			string bookPosition = Intent.GetStringExtra ("BookPosition") ?? "Data not available";
			string fileName = String.Empty;
			// bookPosition is parsed as a short and used as an index into the active profile's
			// book list. A non-numeric or out-of-range value throws here, before anything is
			// loaded.
			myBookLocation = Activity1.ActiveProfile.lstMyBookMetadata [short.Parse (bookPosition)].BookLocation;
			// Replaces the app-data URI prefix in the stored location with a hidden folder under
			// external storage, so the result is a file-system folder path that the chapter file
			// name is appended to.
			myBookLocation = myBookLocation.Replace ("ms-appdata:///local/", Android.OS.Environment.ExternalStorageDirectory.Path + "/.ValreTra/");
			MyBookMetadata = Activity1.ActiveProfile.lstMyBookMetadata [short.Parse (bookPosition)];
			NumberBookChapters = MyBookMetadata.NumberOfChapters;
			// Pads single-digit chapter numbers to two digits: chapter 3 gives "03.xml" and
			// chapter 12 gives "12.xml".
			if (currentChapterNumber <= 9) {
				fileName = "0" + currentChapterNumber.ToString () + ".xml";
			} else {
				fileName = currentChapterNumber.ToString () + ".xml";
			}
			// LoadXML receives the full chapter file path, and the loaders that follow run in this
			// fixed order.
			LoadXML (myBookLocation + fileName);
			LoadPageSettingsFromXML ();
			LoadGlosaryFromXML ();
			LoadTeacherFromXML ();
			LoadRegularContentBoxesFromXML ();
			LoadImagesFromXML ();
			ReloadNoteList ();
			LoadSpecialContentBoxesFromXML ();
			// Reads lstpageSettings, so it must already hold the page settings when this line
			// runs; otherwise Count throws on null.
			pageCount = lstpageSettings.Count ();
			GuiasMaestro = FindViewById<RelativeLayout> (Resource.Id.guiasmaestro);
			BtnMaestroEsp = FindViewById<ImageView> (Resource.Id.btnMaestroEsp);
			CerrarGuia = FindViewById<Button> (Resource.Id.cerrarguia);
			CerrarGuia.Text = "Guía de Maestro";
			UpdateCurrentPage ();
			// The teacher-guide button appears only for books whose resolved path contains the
			// teacher-resources folder segment; for all other books, both the button and the panel
			// are hidden for the life of the activity.
			if (myBookLocation.Contains ("/Recursos para el docente/")) {
				BtnMaestroEsp.Visibility = ViewStates.Visible;
			} else {
				GuiasMaestro.Visibility = ViewStates.Gone;
				BtnMaestroEsp.Visibility = ViewStates.Gone;
			}
			Linea3 = FindViewById<View> (Resource.Id.Linea3);
			Linea4 = FindViewById<View> (Resource.Id.Linea4);
			Linea5 = FindViewById<View> (Resource.Id.Linea5);
			StandardBtn = FindViewById<Button> (Resource.Id.StandardBtn);
			ConceptBtn = FindViewById<Button> (Resource.Id.ConceptBtn);
			InitialBtn = FindViewById<Button> (Resource.Id.InitialBtn);
			DevelopBtn = FindViewById<Button> (Resource.Id.DevelopBtn);
			FinalBtn = FindViewById<Button> (Resource.Id.FinalBtn);
			objectivesBtn = FindViewById<Button> (Resource.Id.objectivesBtn);
			ThinkBtn = FindViewById<Button> (Resource.Id.ThinkBtn);
			TeacherInfoBtn = FindViewById<Button> (Resource.Id.TeacherInfoBtn);
			ErrorsBtn = FindViewById<Button> (Resource.Id.ErrorsBtn);
			StandardTxt = FindViewById<TextView> (Resource.Id.StandardTxt);
			ConceptTxt = FindViewById<TextView> (Resource.Id.ConceptTxt);
			InitialTxt = FindViewById<TextView> (Resource.Id.InitialTxt);
			DevelopTxt = FindViewById<TextView> (Resource.Id.DevelopTxt);
			FinalTxt = FindViewById<TextView> (Resource.Id.FinalTxt);
			objectivesTxt = FindViewById<TextView> (Resource.Id.objectivesTxt);
			ThinkTxt = FindViewById<TextView> (Resource.Id.ThinkTxt);
			TeacherInfoTxt = FindViewById<TextView> (Resource.Id.TeacherInfoTxt);
			ErrorsTxt = FindViewById<TextView> (Resource.Id.ErrorsTxt);
			// Clearing the default drawable leaves each section button with no background until a
			// toggle handler sets a colour on it.
			StandardBtn.SetBackgroundDrawable (null);
			ConceptBtn.SetBackgroundDrawable (null);
			InitialBtn.SetBackgroundDrawable (null);
			DevelopBtn.SetBackgroundDrawable (null);
			FinalBtn.SetBackgroundDrawable (null);
			objectivesBtn.SetBackgroundDrawable (null);
			ThinkBtn.SetBackgroundDrawable (null);
			TeacherInfoBtn.SetBackgroundDrawable (null);
			ErrorsBtn.SetBackgroundDrawable (null);
			CerrarGuia.Click += CerrarGuia_Click;
			BtnMaestroEsp.Click += BtnMaestroEsp_Click;
		}
		/// <summary>
		/// Closes the guide and shows its opening button again. The three content buttons go back
		/// to transparent with black text, but their text views keep their visibility;
		/// btnMaestrogone resets that on the next open.
		/// </summary>
		private void CerrarGuia_Click(object sender, EventArgs e)
		{
			BtnMaestroEsp.Visibility = ViewStates.Visible;
			GuiasMaestro.Visibility = ViewStates.Gone;
			InitialBtn.SetBackgroundColor (Color.Transparent);
			InitialBtn.SetTextColor (Color.Black);
			DevelopBtn.SetBackgroundColor (Color.Transparent);
			DevelopBtn.SetTextColor (Color.Black);
			FinalBtn.SetBackgroundColor (Color.Transparent);
			FinalBtn.SetTextColor (Color.Black);
		}

		/// <summary>
		/// Opens the guide for currentPageNumber. Every section is hidden first, then only the
		/// Initial, Develop and Final sections whose paragraph text is non-blank after trimming are
		/// shown again, each with its separator line. The other six buttons stay hidden.
		/// </summary>
		private void BtnMaestroEsp_Click(object sender, EventArgs e)
		{
			btnMaestrogone ();
			if (unavez == false) {
				maestroBtncontrol ();
				unavez = true;
			}
			BtnMaestroEsp.Visibility = ViewStates.Gone;
			GuiasMaestro.Visibility = ViewStates.Visible;
			InitialBtn.SetBackgroundColor (Color.Transparent);
			InitialBtn.SetTextColor (Color.Black);
			DevelopBtn.SetBackgroundColor (Color.Transparent);
			DevelopBtn.SetTextColor (Color.Black);
			FinalBtn.SetBackgroundColor (Color.Transparent);
			FinalBtn.SetTextColor (Color.Black);

			// Button titles are set even when a section stays hidden. ElementAt throws if the page
			// index is past the end of lstTeacherContent.
			InitialBtn.Text = lstTeacherContent.ElementAt (currentPageNumber).InitialText.Title;
			DevelopBtn.Text = lstTeacherContent.ElementAt (currentPageNumber).DevelopText.Title;
			FinalBtn.Text = lstTeacherContent.ElementAt (currentPageNumber).FinalText.Title;


			if (lstTeacherContent.ElementAt (currentPageNumber).InitialText.ParagraphText.Trim () != string.Empty) {
				InitialBtn.Visibility = ViewStates.Visible;
				Linea3.Visibility = ViewStates.Visible;
				// The paragraph goes through parser.ParseForSearch with "espanol" and is then
				// rendered by Html.FromHtml, with this activity as the image getter, so any img
				// tags in the HTML are resolved by its GetDrawable.
				InitialTxt.TextFormatted = Android.Text.Html.FromHtml (parser.ParseForSearch (lstTeacherContent.ElementAt (currentPageNumber).InitialText.ParagraphText, "espanol"), this, null);
			}
			if (lstTeacherContent.ElementAt (currentPageNumber).DevelopText.ParagraphText.Trim () != string.Empty) {
				DevelopBtn.Visibility = ViewStates.Visible;
				Linea4.Visibility = ViewStates.Visible;
				DevelopTxt.TextFormatted = Android.Text.Html.FromHtml (parser.ParseForSearch (lstTeacherContent.ElementAt (currentPageNumber).DevelopText.ParagraphText, "espanol"), this, null);
			}
			if (lstTeacherContent.ElementAt (currentPageNumber).FinalText.ParagraphText.Trim () != string.Empty) {
				FinalBtn.Visibility = ViewStates.Visible;
				Linea5.Visibility = ViewStates.Visible;
				FinalTxt.TextFormatted = Android.Text.Html.FromHtml (parser.ParseForSearch (lstTeacherContent.ElementAt (currentPageNumber).FinalText.ParagraphText, "espanol"), this, null);
			}
		}
		/// <summary>
		/// Attaches a toggle to each of the nine section buttons, with the visibility of the paired
		/// text view holding the state: if the view is Gone, it is shown and the button is coloured
		/// red, Rgb(194,33,38); otherwise the view is hidden and the colour is reverted.
		/// </summary>
		public void maestroBtncontrol()
		{
			StandardBtn.Click += (c, d) => {
				if(StandardTxt.Visibility == ViewStates.Gone){
					StandardBtn.SetBackgroundColor(Color.Rgb(194,33,38));
					StandardTxt.Visibility = ViewStates.Visible;
				}
				else{
					StandardBtn.SetBackgroundColor(Android.Graphics.Color.Black);
					StandardTxt.Visibility = ViewStates.Gone;
				}
			};
			ConceptBtn.Click += (c, d) => {
				if(ConceptTxt.Visibility == ViewStates.Gone){
					ConceptBtn.SetBackgroundColor(Color.Rgb(194,33,38));
					ConceptTxt.Visibility = ViewStates.Visible;
				}
				else{
					ConceptBtn.SetBackgroundColor(Android.Graphics.Color.Black);
					ConceptTxt.Visibility = ViewStates.Gone;
				}
			};
			// For the Initial, Develop and Final buttons, the text colour also switches, white
			// when open and black when closed, and the closed background is transparent rather
			// than black.
			InitialBtn.Click += (c, d) => {
				if(InitialTxt.Visibility == ViewStates.Gone){
					InitialBtn.SetBackgroundColor(Color.Rgb(194,33,38));
					InitialBtn.SetTextColor(Color.White);
					InitialTxt.Visibility = ViewStates.Visible;
				}
				else{
					InitialBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
					InitialBtn.SetTextColor(Color.Black);
					InitialTxt.Visibility = ViewStates.Gone;
				}
			};
			DevelopBtn.Click += (c, d) => {
				if(DevelopTxt.Visibility == ViewStates.Gone){
					DevelopBtn.SetBackgroundColor(Color.Rgb(194,33,38));
					DevelopBtn.SetTextColor(Color.White);
					DevelopTxt.Visibility = ViewStates.Visible;
				}
				else{
					DevelopBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
					DevelopBtn.SetTextColor(Color.Black);
					DevelopTxt.Visibility = ViewStates.Gone;
				}
			};
			FinalBtn.Click += (c, d) => {
				if(FinalTxt.Visibility == ViewStates.Gone){
					FinalBtn.SetBackgroundColor(Color.Rgb(194,33,38));
					FinalBtn.SetTextColor(Color.White);
					FinalTxt.Visibility = ViewStates.Visible;
				}
				else{
					FinalBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
					FinalBtn.SetTextColor(Color.Black);
					FinalTxt.Visibility = ViewStates.Gone;
				}
			};
			objectivesBtn.Click += (c, d) => {
				if(objectivesTxt.Visibility == ViewStates.Gone){
					objectivesBtn.SetBackgroundColor(Color.Rgb(194,33,38));
					objectivesTxt.Visibility = ViewStates.Visible;
				}
				else{
					// On close, this handler and the next two change only the text colour, so the
					// red background set on open remains.
					objectivesBtn.SetTextColor(Color.Black);
					objectivesTxt.Visibility = ViewStates.Gone;
				}
			};
			ThinkBtn.Click += (c, d) => {
				if(ThinkTxt.Visibility == ViewStates.Gone){
					ThinkBtn.SetBackgroundColor(Color.Rgb(194,33,38));
					ThinkTxt.Visibility = ViewStates.Visible;
				}
				else{
					ThinkBtn.SetTextColor(Color.Black);
					ThinkTxt.Visibility = ViewStates.Gone;
				}
			};
			TeacherInfoBtn.Click += (c, d) => {
				if(TeacherInfoTxt.Visibility == ViewStates.Gone){
					TeacherInfoBtn.SetBackgroundColor(Color.Rgb(194,33,38));
					TeacherInfoTxt.Visibility = ViewStates.Visible;
				}
				else{
					TeacherInfoBtn.SetTextColor(Android.Graphics.Color.Black);
					TeacherInfoTxt.Visibility = ViewStates.Gone;
				}
			};
			// This toggle colours the button's text rather than its background when it opens.
			ErrorsBtn.Click += (c, d) => {
				if(ErrorsTxt.Visibility == ViewStates.Gone){
					ErrorsBtn.SetTextColor(Color.Rgb(194,33,38));
					ErrorsTxt.Visibility = ViewStates.Visible;
				}
				else{
					ErrorsBtn.SetTextColor(Android.Graphics.Color.Black);
					ErrorsTxt.Visibility = ViewStates.Gone;
				}
			};
		}
		/// <summary>
		/// Hides all nine section buttons, their text views and the three separator lines, so
		/// BtnMaestroEsp_Click can start each open from the same state before showing the sections
		/// the page has content for.
		/// </summary>
		public void btnMaestrogone()
		{
			StandardBtn.Visibility = ViewStates.Gone;
			ConceptBtn.Visibility = ViewStates.Gone;
			InitialBtn.Visibility = ViewStates.Gone;
			DevelopBtn.Visibility = ViewStates.Gone;
			FinalBtn.Visibility = ViewStates.Gone;
			objectivesBtn.Visibility = ViewStates.Gone;
			ThinkBtn.Visibility = ViewStates.Gone;
			TeacherInfoBtn.Visibility = ViewStates.Gone;
			ErrorsBtn.Visibility = ViewStates.Gone;
			StandardTxt.Visibility = ViewStates.Gone;
			ConceptTxt.Visibility = ViewStates.Gone;
			InitialTxt.Visibility = ViewStates.Gone;
			DevelopTxt.Visibility = ViewStates.Gone;
			FinalTxt.Visibility = ViewStates.Gone;
			objectivesTxt.Visibility = ViewStates.Gone;
			ThinkTxt.Visibility = ViewStates.Gone;
			TeacherInfoTxt.Visibility = ViewStates.Gone;
			ErrorsTxt.Visibility = ViewStates.Gone;
			Linea3.Visibility = ViewStates.Gone;
			Linea4.Visibility = ViewStates.Gone;
			Linea5.Visibility = ViewStates.Gone;
		}
	}
}
