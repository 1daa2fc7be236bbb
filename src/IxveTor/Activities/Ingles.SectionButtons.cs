/*
 * Rebuilds the reading area for one section button, choosing the views, colours and content from
 * the pair of button index and current page style. Content comes from the page's lists
 * (lstcurrentPageSpContentBox, lstCurrentPageRegContentBox, lstCurrentPageContentText,
 * lstcurrentPageImages and lstCurrentPageGlosary). It passes through parser.ParseForSearch and is
 * rendered with Html.FromHtml, with this activity as the image getter, before the new TextViews
 * and ImageViews are appended to layout1. Most styles call GrayOutBtn and then colour the pressed
 * button, while Literature pages instead toggle fixed boxes from the layout and keep the rest of
 * layout1. Decoded bitmaps are kept in the bmp1 and bmp2 fields across calls, so later calls
 * replace, and in some cases recycle, what earlier calls decoded.
 */
using System;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Android.Text;
using Android.Text.Style;
using Android.Text.Method;
using Android.Graphics;
using Android.Graphics.Drawables;

using LorraRio.Books.BookModels;


using System.Net.Http;
using Newtonsoft.Json;
namespace IxveTor.Activities
{	
	public partial class Ingles : Activity, Html.IImageGetter
	{
		/// <summary>
		/// Builds the content for one section button of the current page. Button is the zero-based
		/// button index (0 to 4), and PageStyle picks the layout and colours inside each index. An
		/// index outside 0 to 4, or a style with no case under that index, changes nothing except
		/// that the scroll resets and, unless the page style is "Literature", the old content is
		/// cleared.
		/// </summary>
		private void loadButtonFunction(int Button)
		{

			// The font is read from the app assets on every call and applied to most of the text
			// views built below. The Language Workshop titles for buttons 0 and 1 and the Review
			// title for button 0 use the RegularFont field instead.
			Typeface TextFont = Typeface.CreateFromAsset (Assets, "frutiger-lt-45-light-1361546693.ttf");
			// layout1 is the container that receives every view this method creates and adds; the
			// Literature boxes found further down are looked up separately.
			LinearLayout mainLayout = FindViewById<LinearLayout>(Resource.Id.layout1);

			// The scroll resets before the style is checked, so even a Literature toggle or a
			// style with an empty case returns the reader to the top.
			ScrollPrincipal.ScrollTo (0, 0);

			// These two are only assigned in the cases that size an image from its drawable, and
			// they remain 0 everywhere else.
			int imagewidth = 0, imageheight = 0;

			// Literature pages keep their views in place, because their buttons only show or hide
			// the fixed boxes below. Clearing mainLayout here would remove what the other
			// Literature buttons have already opened.
			if (currentPageSettings.PageStyle == "Literature") {
						//Don't remove!
			} else {
			mainLayout.RemoveAllViews ();
			}

			// Density turns the dp-style constants below into pixels. For example, with a density
			// of 2.0, a 300 margin becomes 600 pixels.
			DisplayMetrics metrics = Resources.DisplayMetrics;


			// These views are created on every call whether or not the chosen case uses them, and
			// only those added to a parent appear on screen. A view can have only one parent, so
			// each case adds each of them at most once.
			TextView title = new TextView (this);
			TextView content = new TextView (this);
			ImageView content_image = new ImageView (this);
			ImageView content_image2 = new ImageView (this);
			RelativeLayout rlayout = new RelativeLayout (this);

			TextView big_text = new TextView (this);
			ImageView big_image = new ImageView (this);
			ImageView second_big_image = new ImageView(this);
			TextView sidebar_text = new TextView (this);
			TextView language_term = new TextView (this);
			TextView grammar_explain = new TextView(this);

			// These boxes come from the activity layout rather than being created here, so their
			// visibility and text persist between calls; the Literature toggles depend on that.
			TextView litTextView = FindViewById<TextView> (Resource.Id.litBox);
			TextView refTextView = FindViewById<TextView> (Resource.Id.refBox);
			TextView caTextView = FindViewById<TextView> (Resource.Id.caBox);
			TextView fyiTextView = FindViewById<TextView> (Resource.Id.fyiBox);
			TextView glosaryTextView = FindViewById<TextView> (Resource.Id.glosaryBox);

			// mr1 and mr4 decode at full size. mr2 decodes at half width and half height, so a
			// 1200x800 file becomes a 600x400 bitmap.
			BitmapFactory.Options mr1 = new BitmapFactory.Options ();
			mr1.InSampleSize = 1;
			BitmapFactory.Options mr2 = new BitmapFactory.Options ();
			mr2.InSampleSize = 2;
			mr2.InScaled = true;
			BitmapFactory.Options mr4 = new BitmapFactory.Options ();
			mr4.InSampleSize = 1;
			mr4.InScaled = true;

			// A fixed height of 60 pixels for titles added with these params, with no density
			// scaling.
			RelativeLayout.LayoutParams relativeParams = new RelativeLayout.LayoutParams (RelativeLayout.LayoutParams.MatchParent, 60);
			// Both parameter objects are created fresh on each call, so a margin set on textParams
			// in one case does not carry into the next button press.
			RelativeLayout.LayoutParams textParams = new RelativeLayout.LayoutParams (RelativeLayout.LayoutParams.WrapContent, RelativeLayout.LayoutParams.WrapContent);
			// The outer switch picks the button index and each inner switch matches the page style
			// string exactly, including case and accents; a style with no matching case adds
			// nothing.
			switch (Button)
			{
				// Index 0 is the first button, btn1, and most styles here read entry 0 of their
				// content list.
				case 0:
					switch (currentPageSettings.PageStyle) {
						// Apertura and Introduction share an empty case, so nothing is added, but
						// because they are not Literature the layout was already cleared above.
						case "Apertura":
						case "Introduction":						
						break;
						case "PreIntroduction":
						break;
						case "Literature":
					// Buttons 0 to 3 on Literature pages each toggle their own box, judged by that
					// box's visibility.
					if (litTextView.Visibility != ViewStates.Visible) {

						// Orange marks an open Literature box and the grey #a7a9ac marks a closed
						// one, so the button colour follows the box's visibility.
						btn1.SetBackgroundColor (Color.Rgb (247, 143, 30));
						litTextView.Visibility = ViewStates.Visible;

						// Reads the first regular content box, so a Literature page needs at least
						// one. ElementAt throws if the list is shorter.
						litTextView.TextFormatted = Html.FromHtml (parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt (0).ParagraphText, "Ingles"), this, null);
						// TextSize on a TextView is in scaled pixels, so 15 here and the 20 to 26
						// used elsewhere follow the user's font-size setting.
						litTextView.TextSize = 15;
					} else {
						btn1.SetBackgroundColor (Color.ParseColor ("#a7a9ac"));
						litTextView.Visibility = ViewStates.Gone;
					}
						break;
						case "Literary Analysis":					
					
					// btn1 is coloured after GrayOutBtn returns, so whatever GrayOutBtn sets on
					// the buttons does not replace this highlight.
					GrayOutBtn ();
					btn1.SetBackgroundColor (Color.Rgb (65, 173, 73));

					// The title is shown as plain text without HTML parsing, and ElementAt(0) sits
					// outside the try below, so an empty Sp list throws out of this method before
					// anything is added.
					title.Text = lstcurrentPageSpContentBox.ElementAt (0).Title;
					title.TextSize = 26;
					title.SetTypeface (TextFont, TypefaceStyle.Bold);
					title.SetTextColor (Color.Rgb (65, 173, 73));
					mainLayout.AddView (title);

					// The second argument to ParseForSearch varies between "Espanol", "Ingles",
					// "ingles", string.Empty and null across the cases. Passing this as the image
					// getter lets img tags in the HTML be resolved by this activity.
					content.TextFormatted = Html.FromHtml (parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt (0).ParagraphText, "Espanol"), this, null);
					content.TextSize = 20;
					mainLayout.AddView (content);

					// If the path does not parse or the decode throws, the title and text stay on
					// screen and only the image is dropped.
					try{

					// Here ParseForSearch turns the stored ImgUri1 into the file path that
					// DecodeFile reads.
					string path = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt (0).ImgUri1, string.Empty);										
					// Recycling the old bitmap before decoding frees its native pixel memory at
					// once, without waiting for the garbage collector.
					if (bmp1 != null) {

						bmp1.Recycle ();
					}
					bmp1 = null;

					// DecodeFile returns null when the file cannot be decoded, and
					// SetImageBitmap(null) then leaves the view empty but still added.
					bmp1 = BitmapFactory.DecodeFile (path, mr1);
					content_image.SetImageBitmap (bmp1);
					// The image is added after the title and text, so in this stacked layout it
					// appears below the paragraph.
					mainLayout.AddView (content_image);
					}
					catch
					{
						bmp1 = null;
					}

						break;
						case "Language Workshop":
					
					// Language Workshop button 0 places text and image side by side in a
					// RelativeLayout, unlike the stacked layout used by its other buttons.
					GrayOutBtn();
					btn1.SetBackgroundColor (Color.Rgb (24, 159, 175));
					title.TextSize = 26;
					title.SetTypeface (RegularFont, TypefaceStyle.Bold);
					title.SetTextColor (Color.Rgb (24, 159, 175));
					title.Text = lstcurrentPageSpContentBox.ElementAt (0).Title;
					// relativeParams gives the title the full width and a fixed height of 60
					// pixels.
					mainLayout.AddView (title, relativeParams);

					// Leaves a right margin of 300 dp beside the text so the right-aligned image
					// does not overlap it. For example, with a density of 2.0 that is 600 pixels.
					textParams.SetMargins (0, 0, (int)(300 * metrics.Density), 0);

					// sidebar_text is not added to mainLayout directly; it goes into rlayout
					// beside the image below.
					sidebar_text.SetTypeface (TextFont, TypefaceStyle.Normal);
					sidebar_text.TextSize = 20;
					sidebar_text.TextFormatted = Html.FromHtml (parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt (0).ParagraphText, "ingles"), this, null);

					// The image is decoded at half size with mr2, and the size is doubled again at
					// line 159. The view keeps the file's full pixel size, times density, while
					// using about a quarter of the bitmap memory. Unlike the try blocks, a missing
					// file here is not caught, and the null bitmap gives a zero-sized drawable.
					bmp1 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt (0).ImgUri1, null), mr2);
					Drawable bd = new BitmapDrawable (Resources, bmp1);
					// IntrinsicWidth is taken after the drawable has scaled the bitmap to screen
					// density, and line 162 multiplies by density once more.
					imagewidth = bd.IntrinsicWidth * 2;
					imageheight = bd.IntrinsicHeight * 2;					

					// For example, if the drawable reports 600x400, the doubled size is 1200x800,
					// and with a density of 2.0 the parameters become 2400x1600 pixels.
					RelativeLayout.LayoutParams imgLayout = new RelativeLayout.LayoutParams ((int)(imagewidth * metrics.Density), (int)(imageheight * metrics.Density));
					// AlignParentRight pins the image to the right edge of rlayout, which is the
					// space the text's 300-density right margin keeps free.
					imgLayout.AddRule (LayoutRules.AlignParentRight);
					content_image.SetImageBitmap(bmp1);
					// Within rlayout the text is added first and the image second, so the image is
					// drawn over the text where the two meet.
					rlayout.AddView (sidebar_text, textParams);
					rlayout.AddView (content_image, imgLayout);
					mainLayout.AddView (rlayout);
					// The second image is decoded at full size, and FitXy stretches it to fill its
					// own pixel size times density. The bottom margin of 100 pixels leaves space
					// under it.
					bmp2 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt (0).ImgUri2, null), mr4);
					// This drawable is only used to read the second image's size; the bitmap
					// itself is set on second_big_image below.
					Drawable id = new BitmapDrawable (Resources, bmp2);
					int im2width = id.IntrinsicWidth;
					int im2height = id.IntrinsicHeight;

					RelativeLayout.LayoutParams im2Layout = new RelativeLayout.LayoutParams ((int)(im2width * metrics.Density), (int)(im2height * metrics.Density));
					im2Layout.SetMargins (0, 0, 0, 100);

					second_big_image.SetImageBitmap (bmp2);
					second_big_image.SetScaleType (ImageView.ScaleType.FitXy);
					mainLayout.AddView (second_big_image, im2Layout);

						break;
						case "Linguistic Study":
					
					// Linguistic Study uses big_text for its heading, with no fixed height,
					// instead of title with relativeParams.
					GrayOutBtn();
					btn1.SetBackgroundColor (Color.Rgb (161, 9, 71));
					big_text.SetTypeface (TextFont, TypefaceStyle.Bold);
					
					big_text.TextSize = 26;
					big_text.SetTextColor (Color.Rgb (161, 9, 71));
					big_text.Text = lstcurrentPageSpContentBox.ElementAt (0).Title;
					mainLayout.AddView (big_text);

					content.SetTypeface (TextFont, TypefaceStyle.Normal);
					content.TextSize = 20;
					content.TextFormatted = Html.FromHtml (parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt (0).ParagraphText, "Espanol"), this, null);
					mainLayout.AddView (content);

					try{

						// Decodes every image listed for the page into the same bmp1 field. Only
						// the last bitmap remains referenced there, and the bitmaps before it are
						// not recycled. A failure stops the loop, but the images already added
						// stay on screen.
						foreach(ImageContent ic in lstcurrentPageImages)
						{
							// Each image needs its own ImageView, because one view cannot be added
							// to mainLayout twice.
							ImageView ingles_image = new ImageView(this);
						string path = parser.ParseForSearch(ic.ImgUri, string.Empty);										
							bmp1 = null;
					
						bmp1 = BitmapFactory.DecodeFile (path, mr1);
							ingles_image.SetImageBitmap (bmp1);
							mainLayout.AddView (ingles_image);
						}
					}
					catch
					{
						bmp1 = null;
					}

						break;
						// Written Expression button 0 shows only the title and text of Sp entry 0,
						// with no image.
						case "Written Expression":					
					GrayOutBtn();
					btn1.SetBackgroundColor (Color.Rgb (22, 142, 198));
					big_text.SetTypeface (TextFont, TypefaceStyle.Bold);
					big_text.TextSize = 26;
					big_text.SetTextColor (Color.Rgb (22, 142, 198));
					big_text.Text = lstcurrentPageSpContentBox.ElementAt (0).Title;
					mainLayout.AddView (big_text);

					content.SetTypeface (TextFont, TypefaceStyle.Normal);
					content.TextSize = 24;
					content.TextFormatted = Html.FromHtml (parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt (0).ParagraphText, "ingles"), this, null);
					mainLayout.AddView (content);
						break;
						// Grammar button 0 shows Sp entry 0 as a title and paragraph, with no
						// image, in the same red as its other buttons.
						case "Grammar":
					GrayOutBtn();
					btn1.SetBackgroundColor (Color.Rgb (194, 35, 45));
					big_text.SetTypeface (TextFont, TypefaceStyle.Bold);
					big_text.TextSize = 26;
					big_text.SetTextColor (Color.Rgb (194, 35, 45));
					big_text.Text = lstcurrentPageSpContentBox.ElementAt (0).Title;
					mainLayout.AddView (big_text);

					content.SetTypeface (TextFont, TypefaceStyle.Normal);
					content.TextSize = 20;
					content.TextFormatted = Html.FromHtml (parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt (0).ParagraphText, "ingles"), this, null);
					mainLayout.AddView (content);
						break;
						// Review button 0 puts the paragraph and image side by side. Review button
						// 1 below shows only text.
						case "Review":
					
					GrayOutBtn ();
					btn1.SetBackgroundColor (Color.Rgb (0, 158, 177));

					title.TextSize = 26;
					title.SetTypeface (RegularFont, TypefaceStyle.Bold);
					title.SetTextColor (Color.Rgb (0, 158, 177));
					title.Text = lstcurrentPageSpContentBox.ElementAt (0).Title;
					// The right margin is set on textLayout, so the text in the RelativeLayout
					// below stays clear of the right-aligned image.
					RelativeLayout.LayoutParams titleLayout = new RelativeLayout.LayoutParams (RelativeLayout.LayoutParams.MatchParent, 60);
					mainLayout.AddView (title, titleLayout);
					// This is a fresh parameter object with the same 300-density right margin that
					// textParams gets in the Language Workshop case.
					RelativeLayout.LayoutParams textLayout = new RelativeLayout.LayoutParams (RelativeLayout.LayoutParams.WrapContent, RelativeLayout.LayoutParams.WrapContent);

					textLayout.SetMargins (0, 0, (int)(300 * metrics.Density), 0);

					// Same half-size decode as mr2, so the doubled size works out the same as in
					// the Language Workshop case.
					BitmapFactory.Options rev = new BitmapFactory.Options ();
					rev.InSampleSize = 2;
					rev.InScaled = true;

					content.SetTypeface (TextFont, TypefaceStyle.Normal);
					content.TextSize = 24;
					content.TextFormatted = Html.FromHtml (parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt (0).ParagraphText, "Espanol"), this, null);
					// This decode is outside any try block, so an exception from ParseForSearch or
					// ElementAt here leaves the method with the title already added.
					bmp1 = BitmapFactory.DecodeFile (parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt (0).ImgUri1, null), rev);



					Drawable id2 = new BitmapDrawable (Resources, bmp1);
					// Same doubling as in Language Workshop. For example, a reported size of
					// 500x300 becomes 1000x600, and with a density of 1.5 the parameters are
					// 1500x900 pixels.
					imagewidth = id2.IntrinsicWidth * 2;
					imageheight = id2.IntrinsicHeight * 2;					

					RelativeLayout.LayoutParams img2Layout = new RelativeLayout.LayoutParams ((int)(imagewidth * metrics.Density), (int)(imageheight * metrics.Density));
					img2Layout.AddRule (LayoutRules.AlignParentRight);
					content_image.SetImageBitmap(bmp1);
					// Here the paragraph goes into rlayout with textLayout, rather than being
					// added to mainLayout on its own.
					rlayout.AddView (content, textLayout);
					rlayout.AddView (content_image, img2Layout);
					mainLayout.AddView (rlayout);
						break;
						case "Oral Expression":
					
					GrayOutBtn ();
					// Highlights button 3 as well as button 1 for this style, after GrayOutBtn.
					btn3.SetBackgroundColor (Color.Rgb (194, 33, 38));

					// Oral Expression builds its own local heading and text views instead of using
					// title and content.
					TextView otitle = new TextView (this);
					TextView ocontent = new TextView (this);

					
					btn1.SetBackgroundColor (Color.Rgb (194, 33, 38));

					otitle.SetTypeface (TextFont, TypefaceStyle.Bold);
					otitle.TextSize = 26;
					otitle.SetTextColor (Color.Rgb (194, 33, 38));
					// Oral Expression and Student Handbook read from lstCurrentPageContentText,
					// not from the Sp content boxes.
					otitle.Text = lstCurrentPageContentText.ElementAt (0).Title;
					mainLayout.AddView (otitle);

					ocontent.SetTypeface (TextFont, TypefaceStyle.Normal);
					ocontent.TextSize = 24;
					ocontent.TextFormatted = Html.FromHtml (parser.ParseForSearch(lstCurrentPageContentText.ElementAt (0).ParagraphText, "Espanol"), this, null);
					// The padding is 15 raw pixels above and below, with no density scaling,
					// unlike the density-based padding used in Written Expression.
					ocontent.SetPadding (0, 15, 0, 15);
					mainLayout.AddView (ocontent);
				
					// Adds one title and paragraph pair for every regular content box, in list
					// order.
					foreach (RegContentBox rw in lstCurrentPageRegContentBox) {

						// New views are created on each pass, because each title and paragraph
						// needs its own view.
						TextView r_title = new TextView (this);
						TextView rp_text = new TextView(this);
						rp_text.SetPadding (0, 15, 0, 15);
						r_title.TextSize = 26;
						r_title.SetTypeface (TextFont, TypefaceStyle.Normal);
						rp_text.TextSize = 24;
						rp_text.SetTypeface (TextFont, TypefaceStyle.Normal);


						r_title.SetTextColor (Color.Rgb (194, 33, 38));
						// Regular box titles go through ParseForSearch and Html.FromHtml, so they
						// can carry markup, while Sp titles elsewhere are set as plain text.
						r_title.TextFormatted = Html.FromHtml (parser.ParseForSearch(rw.Title, null), this, null);
						rp_text.TextFormatted = Html.FromHtml (parser.ParseForSearch(rw.ParagraphText, "Espanol"), this, null);

						mainLayout.AddView (r_title);
						mainLayout.AddView (rp_text);

					}
					
						break;
						case "Reflect Upon":
					// This style is handed entirely to LoadReflex. No button is coloured here.
					LoadReflex ();
						break;
						// These styles have no content for button 0, so the press leaves the
						// reading area cleared and empty.
						case "Convergence Point":
						break;
						case "References":
						break;

						case "We learn in many ways":
						break;

					// Student Handbook button 0 reads entry 0 of lstCurrentPageContentText, which
					// is the same source as Oral Expression.
					case "Student Handbook":
					GrayOutBtn ();
					btn1.SetBackgroundColor (Color.Rgb (0, 158, 177));

					big_text.SetTypeface (TextFont, TypefaceStyle.Bold);
					big_text.TextSize = 26;
					big_text.SetTextColor (Color.Rgb (0, 158, 177));
					big_text.Text = lstCurrentPageContentText.ElementAt (0).Title;
					mainLayout.AddView (big_text);

					content.SetTypeface (TextFont, TypefaceStyle.Normal);
					content.TextSize = 24;
					content.TextFormatted = Html.FromHtml (parser.ParseForSearch(lstCurrentPageContentText.ElementAt (0).ParagraphText, "Espanol"), this, null);
					mainLayout.AddView (content);
					break;
					}
						// This break ends the button 0 case; every inner case above also breaks,
						// so no style falls through into button 1.
						break;

				// Index 1 is the second button, btn2, and most styles here read entry 1 of their
				// list.
				case 1:
					switch (currentPageSettings.PageStyle) {
						case "Apertura":
						break;
						case "Introduction":
						break;
						case "PreIntroduction":
						break;

						// Grammar button 1 reads Sp entry 1, and ElementAt throws if the page has
						// fewer than two Sp boxes.
						case "Grammar":
					GrayOutBtn();
					btn2.SetBackgroundColor (Color.Rgb (194, 35, 45));
					big_text.SetTypeface (TextFont, TypefaceStyle.Bold);
					big_text.TextSize = 26;
					big_text.SetTextColor (Color.Rgb (194, 35, 45));
					big_text.Text = lstcurrentPageSpContentBox.ElementAt (1).Title;
					mainLayout.AddView (big_text);

					content.SetTypeface (TextFont, TypefaceStyle.Normal);
					content.TextSize = 20;
					content.TextFormatted = Html.FromHtml (parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt (1).ParagraphText, "Espanol"), this, null);
					mainLayout.AddView (content);
						break;
						// Literature button 1 toggles refBox and fills it from regular box 1 each
						// time it opens.
						case "Literature":
					if (refTextView.Visibility != ViewStates.Visible) {

						btn2.SetBackgroundColor (Color.Rgb (247, 143, 30));
						refTextView.Visibility = ViewStates.Visible;

						refTextView.TextFormatted = Html.FromHtml (parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt (1).ParagraphText, "Ingles"), this, null);
						refTextView.TextSize = 15;
					} else {
						btn2.SetBackgroundColor (Color.ParseColor ("#a7a9ac"));
						refTextView.Visibility = ViewStates.Gone;
					}
						break;
						// Literary Analysis button 1 uses the side-by-side text and image layout,
						// while its buttons 0, 2 and 4 stack the image below the text. Its green
						// also differs slightly from button 0's.
						case "Literary Analysis":
					GrayOutBtn ();
					btn2.SetBackgroundColor (Color.Rgb (69, 173, 78));
					title.TextSize = 26;
					title.SetTypeface (TextFont, TypefaceStyle.Bold);
					title.SetTextColor (Color.Rgb (69, 173, 78));
					title.Text = lstcurrentPageSpContentBox.ElementAt (1).Title;
					// 34 * (int)Density truncates the density first, so a density of 1.5 gives 34
					// pixels, not 51.
					title.SetWidth (34 * (int)metrics.Density);
					mainLayout.AddView (title, relativeParams);

					// This is the same 300-density right margin as in Language Workshop button 0,
					// which keeps the text clear of the right-aligned image.
					textParams.SetMargins (0, 0, (int)(300 * metrics.Density), 0);

					sidebar_text.SetTypeface (TextFont, TypefaceStyle.Normal);
					sidebar_text.TextSize = 20;
					sidebar_text.TextFormatted = Html.FromHtml (parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt (1).ParagraphText, "Ingles"), this, null);


					// This is a half-size decode with mr2 outside any try block, followed by the
					// same doubling as in Language Workshop button 0.
					bmp1 = BitmapFactory.DecodeFile(parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt (1).ImgUri1, null), mr2);
					Drawable bd1 = new BitmapDrawable (Resources, bmp1);
					imagewidth = bd1.IntrinsicWidth * 2;
					imageheight = bd1.IntrinsicHeight * 2;					

					RelativeLayout.LayoutParams imgLayout1 = new RelativeLayout.LayoutParams ((int)(imagewidth * metrics.Density), (int)(imageheight * metrics.Density));
					imgLayout1.AddRule (LayoutRules.AlignParentRight);

					content_image.SetImageBitmap(bmp1);
					rlayout.AddView (sidebar_text, textParams);
					rlayout.AddView (content_image, imgLayout1);
					mainLayout.AddView (rlayout);
						break;
						// Language Workshop button 1 stacks title, text and image vertically,
						// unlike button 0.
						case "Language Workshop":
					GrayOutBtn ();
					btn2.SetBackgroundColor (Color.Rgb (24, 159, 175));
					title.TextSize = 26;
					title.SetTypeface (RegularFont, TypefaceStyle.Bold);
					title.SetTextColor (Color.Rgb (24, 159, 175));
					title.Text = lstcurrentPageSpContentBox.ElementAt (1).Title;
					mainLayout.AddView (title, relativeParams);



					sidebar_text.SetTypeface (TextFont, TypefaceStyle.Normal);
					sidebar_text.TextSize = 20;
					sidebar_text.TextFormatted = Html.FromHtml (parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt (1).ParagraphText, "Espanol"), this, null);

					// In this case the text is added straight to mainLayout, because there is no
					// rlayout.
					mainLayout.AddView (sidebar_text);
					try{

						string path = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt (1).ImgUri1, string.Empty);										
						// This is the same recycle-then-decode order as the other try blocks that
						// use bmp1.
						if (bmp1 != null) {

							bmp1.Recycle ();
						}
						bmp1 = null;
					
						bmp1 = BitmapFactory.DecodeFile (path, mr1);
						content_image.SetImageBitmap (bmp1);
						mainLayout.AddView (content_image);
					}
					catch
					{
						bmp1 = null;
					}
						break;
						// Linguistic Study button 1 shows text only, unlike button 0, which also
						// loads the page image list.
						case "Linguistic Study":					
					GrayOutBtn();
					btn2.SetBackgroundColor (Color.Rgb (161, 9, 71));
					big_text.SetTypeface (TextFont, TypefaceStyle.Bold);
					big_text.TextSize = 26;
					big_text.SetTextColor (Color.Rgb (161, 9, 71));
					big_text.Text = lstcurrentPageSpContentBox.ElementAt (1).Title;
					mainLayout.AddView (big_text);

					content.SetTypeface (TextFont, TypefaceStyle.Normal);
					content.TextSize = 20;
					content.TextFormatted = Html.FromHtml (parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt (1).ParagraphText, "ingles"), this, null);
					mainLayout.AddView (content);
						break;
						// The colours differ slightly: the button uses 157 as its blue component
						// and the title uses 158.
						case "Razonamiento lexico en el uso (SUPERIOR)":
					
					GrayOutBtn ();
					btn2.SetBackgroundColor (Color.Rgb (0, 157, 177));
					big_text.SetTypeface (TextFont, TypefaceStyle.Bold);
					big_text.TextSize = 26;
					big_text.SetTextColor (Color.Rgb (0, 158, 177));
					big_text.Text = lstcurrentPageSpContentBox.ElementAt (1).Title;
					mainLayout.AddView (big_text);

					content.SetTypeface (TextFont, TypefaceStyle.Normal);
					content.TextSize = 24;
					content.TextFormatted = Html.FromHtml (parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt (1).ParagraphText, "Espanol"), this, null);
					mainLayout.AddView (content);

						break;

			// Written Expression button 1 shows only Sp entry 1. The step list built from the
			// regular boxes belongs to buttons 2 and 3.
			case "Written Expression":					
					GrayOutBtn();
					btn2.SetBackgroundColor (Color.Rgb (22, 142, 198));
					big_text.SetTypeface (TextFont, TypefaceStyle.Bold);
					big_text.TextSize = 26;
					big_text.SetTextColor (Color.Rgb (22, 142, 198));
					big_text.Text = lstcurrentPageSpContentBox.ElementAt (1).Title;
					mainLayout.AddView (big_text);

					content.SetTypeface (TextFont, TypefaceStyle.Normal);
					content.TextSize = 24;
					content.TextFormatted = Html.FromHtml (parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt (1).ParagraphText, "ingles"), this, null);
					mainLayout.AddView (content);
						break;
					// Button 1 on Reflect Upon shows entry 0, button 2 shows entry 1 and button 3
					// shows entry 2. Each index is one behind the button number.
					case "Reflect Upon":
					GrayOutBtn ();
					btn2.SetBackgroundColor (Color.Rgb (247, 143, 30));
					big_text.SetTypeface (TextFont, TypefaceStyle.Bold);
					big_text.TextSize = 26;
					big_text.Text = lstcurrentPageSpContentBox.ElementAt (0).Title;
					big_text.SetTextColor (Color.Rgb (247, 143, 30));
					mainLayout.AddView (big_text);

					content.TextSize = 20;
					content.TextFormatted = Html.FromHtml (parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt (0).ParagraphText, "ingles"), this, null);
					mainLayout.AddView (content);
					// Each image has its own try block, so if the first image fails the second is
					// still attempted.
					try{							
						// The two images come from ImgUri1 and ImgUri2 of the same entry and are
						// decoded at full size into bmp1 and bmp2.
						string path2 = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt (0).ImgUri1, string.Empty);						
						bmp1 = null;
						bmp1 = BitmapFactory.DecodeFile (path2, mr1);
						content_image.SetImageBitmap (bmp1);
						mainLayout.AddView (content_image);
					}
					catch{
						bmp1 = null;
					}
					try {
					string path1 = parser.ParseForSearch (lstcurrentPageSpContentBox.ElementAt (0).ImgUri2, string.Empty);
					bmp2 = null;
					bmp2 = BitmapFactory.DecodeFile (path1, mr1);
					// Because content_image2 is added last, the second image sits below the first
					// one.
					content_image2.SetImageBitmap (bmp2);
					mainLayout.AddView (content_image2);	
					}
					catch{
					bmp2 = null;
					}

						break;
						// This style shares the orange of Reflect Upon and reads Sp entry 1 as
						// text only.
						case "Gramatica en el uso (SUPERIOR)":

					GrayOutBtn ();
					btn2.SetBackgroundColor (Color.Rgb (247, 143, 30));
					big_text.SetTypeface (TextFont, TypefaceStyle.Bold);
					big_text.TextSize = 26;
					big_text.Text = lstcurrentPageSpContentBox.ElementAt (1).Title;
					big_text.SetTextColor (Color.Rgb (247, 143, 30));
					mainLayout.AddView (big_text);

					content.TextSize = 24;
					content.TextFormatted = Html.FromHtml (parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt (1).ParagraphText, "Espanol"), this, null);
					mainLayout.AddView (content);
					break;
						// Review button 1 shows only the title and text of Sp entry 1, with no
						// image.
						case "Review":

					GrayOutBtn ();
					btn2.SetBackgroundColor (Color.Rgb (0, 158, 177));
					big_text.SetTypeface (TextFont, TypefaceStyle.Bold);
					big_text.TextSize = 26;
					big_text.Text = lstcurrentPageSpContentBox.ElementAt (1).Title;
					big_text.SetTextColor (Color.Rgb (0, 158, 177));
					mainLayout.AddView (big_text);

					content.TextSize = 24;
					content.TextFormatted = Html.FromHtml (parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt (1).ParagraphText, "Espanol"), this, null);
					mainLayout.AddView (content);
					break;
						// No content is defined for this style on button 1, so the press leaves
						// the area cleared and empty.
						case "We learn in many ways":
						break;			
		
						// Student Handbook button 1 reads entry 1 of lstCurrentPageContentText, so
						// that list needs at least two entries.
						case "Student Handbook":
					GrayOutBtn ();
					btn2.SetBackgroundColor (Color.Rgb (0, 157, 177));
					big_text.SetTypeface (TextFont, TypefaceStyle.Bold);
					big_text.TextSize = 26;
					big_text.SetTextColor (Color.Rgb (0, 158, 177));
					big_text.Text = lstCurrentPageContentText.ElementAt (1).Title;
					mainLayout.AddView (big_text);

					content.SetTypeface (TextFont, TypefaceStyle.Normal);
					content.TextSize = 24;
					content.TextFormatted = Html.FromHtml (parser.ParseForSearch(lstCurrentPageContentText.ElementAt (1).ParagraphText, "Espanol"), this, null);
					mainLayout.AddView (content);
					break;

					}						
						break;
				// Index 2 is the third button, btn3.
				case 2:
					switch (currentPageSettings.PageStyle) {
						case "Apertura":
						break;
						case "Introduction":						
						break;
						case "PreIntroduction":
						break;
						// Grammar button 2 reads regular box 0 instead of Sp entry 2, so it
						// depends on a different list from Grammar buttons 0 and 1.
						case "Grammar":
					GrayOutBtn();
					btn3.SetBackgroundColor (Color.Rgb (194, 35, 45));
					big_text.SetTypeface (TextFont, TypefaceStyle.Bold);
					big_text.TextSize = 26;
					big_text.SetTextColor (Color.Rgb (194, 35, 45));
					big_text.Text = lstCurrentPageRegContentBox.ElementAt (0).Title;
					mainLayout.AddView (big_text);

					content.SetTypeface (TextFont, TypefaceStyle.Normal);
					content.TextSize = 20;
					content.TextFormatted = Html.FromHtml (parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt (0).ParagraphText, "ingles"), this, null);
					mainLayout.AddView (content);
						break;
						case "Literature":
					if (caTextView.Visibility != ViewStates.Visible) {

						btn3.SetBackgroundColor (Color.Rgb (247, 143, 30));
						caTextView.Visibility = ViewStates.Visible;

						// Each Literature button reads the regular box at its own index: btn1
						// reads 0, btn2 reads 1, btn3 reads 2 and btn4 reads 3.
						caTextView.TextFormatted = Html.FromHtml (parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt (2).ParagraphText, "Ingles"), this, null);
						caTextView.TextSize = 15;

					} else {
						btn3.SetBackgroundColor (Color.ParseColor ("#a7a9ac"));
						caTextView.Visibility = ViewStates.Gone;
					}

						break;
						// Literary Analysis button 2 returns to the stacked layout of button 0:
						// title, text, then image.
						case "Literary Analysis":
					GrayOutBtn();					
					btn3.SetBackgroundColor (Color.Rgb (69, 173, 78));
					title.Text = lstcurrentPageSpContentBox.ElementAt (2).Title;
					title.TextSize = 26;
					title.SetTypeface (TextFont, TypefaceStyle.Bold);
					title.SetTextColor (Color.Rgb (69, 173, 78));
					mainLayout.AddView (title);

					content.TextFormatted = Html.FromHtml (parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt (2).ParagraphText, "Espanol"),this, null);
					content.TextSize = 20;
					mainLayout.AddView (content);

					try{

					string path = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt (2).ImgUri1, string.Empty);										
					if (bmp1 != null) {

						bmp1.Recycle ();
					}
					bmp1 = null;

					bmp1 = BitmapFactory.DecodeFile (path, mr1);
					content_image.SetImageBitmap (bmp1);
					mainLayout.AddView (content_image);
					}
					catch
					{
						bmp1 = null;
					}
						break;
						// Linguistic Study button 2 is highlighted in orange rather than the
						// purple of buttons 0 and 1.
						case "Linguistic Study":						
					GrayOutBtn();
					btn3.SetBackgroundColor (Color.Rgb (247, 143, 30));

					big_text.SetTypeface (TextFont, TypefaceStyle.Bold);
					big_text.TextSize = 26;
					big_text.SetTextColor (Color.Rgb (247, 143, 30));
					// Reads entry 2, the third Linguistic Study entry.
					big_text.Text = lstcurrentPageSpContentBox.ElementAt (2).Title;
					mainLayout.AddView (big_text);

					content.SetTypeface (TextFont, TypefaceStyle.Normal);
					content.TextSize = 20;
					content.TextFormatted = Html.FromHtml (parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt (2).ParagraphText, "ingles"), this, null);
					mainLayout.AddView (content);
						break;
						// Language Workshop button 2 shows Sp entry 2 as text only, with no image.
						case "Language Workshop":
					GrayOutBtn();
					btn3.SetBackgroundColor (Color.Rgb (24, 159, 175));
					big_text.SetTypeface (TextFont, TypefaceStyle.Bold);
					big_text.TextSize = 26;
					big_text.SetTextColor (Color.Rgb (24, 159, 175));
					big_text.Text = lstcurrentPageSpContentBox.ElementAt (2).Title;
					mainLayout.AddView (big_text);

					content.SetTypeface (TextFont, TypefaceStyle.Normal);
					content.TextSize = 20;
					content.TextFormatted = Html.FromHtml (parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt (2).ParagraphText, "ingles"), this, null);
					mainLayout.AddView (content);
						break;
			// Written Expression button 2 builds one coloured step heading and paragraph for each
			// regular box, in list order.
			case "Written Expression":					
					GrayOutBtn();
					btn3.SetBackgroundColor (Color.Rgb (22, 142, 198));

					foreach (RegContentBox rw in lstCurrentPageRegContentBox) {

						TextView r_title = new TextView(this);
						TextView rp_text = new TextView(this);

						r_title.SetTypeface (TextFont, TypefaceStyle.Bold);
						rp_text.SetTypeface (TextFont, TypefaceStyle.Normal);
						r_title.TextSize = 26;
						rp_text.TextSize = 20;

						// Every branch of the switch below sets a colour, so this white never
						// remains on the heading.
						r_title.SetTextColor (Color.White);
						// The (int) cast truncates density before multiplying. With a density of
						// 1.5, this gives 200x34 pixels rather than 300x51.
						r_title.LayoutParameters = new ViewGroup.LayoutParams (200 * (int)metrics.Density, 34 * (int)metrics.Density);

						// The colour is matched on the trimmed, lower-cased title. Titles other
						// than the three listed get the default blue.
						switch (rw.Title.ToLower ().Trim ()) {

									case "planning":
							r_title.SetTextColor (Color.Rgb (199, 67, 150));
							break;
						case "developing":
							r_title.SetTextColor (Color.Rgb (20, 140, 201));
							break;
						case "writing":
							r_title.SetTextColor (Color.Rgb (60, 175, 72));
							break;
						default:
							r_title.SetTextColor (Color.Rgb (22, 142, 198));
							break;
						}

						rp_text.SetPadding (5 * (int)metrics.Density, 15 * (int)metrics.Density, 5 * (int)metrics.Density, 0);
						// This second call replaces the padding set on the line above, so only the
						// 5 * density left padding remains.
						rp_text.SetPadding (5 * (int)metrics.Density, 0, 0, 0);

						// The plain title is shown, not the trimmed lower-case form that is used
						// for matching.
						r_title.Text = rw.Title;
						rp_text.TextFormatted = Html.FromHtml (parser.ParseForSearch(rw.ParagraphText, "ingles"), this, null);
						// Button 2 shows every step except "editing", and button 3 for this style
						// shows only "editing". Together they split the same list.
						if (rw.Title.ToLower ().Trim () != "editing") {
							mainLayout.AddView (r_title);
							mainLayout.AddView (rp_text);
						}

						}
						

					
						break;
						// Reflect Upon button 2 reads Sp entry 1, its title, text and both images.
						case "Reflect Upon":
					GrayOutBtn ();
					btn3.SetBackgroundColor (Color.Rgb (247, 143, 30));
					big_text.SetTypeface (TextFont, TypefaceStyle.Bold);
					big_text.TextSize = 26;
					big_text.SetTextColor (Color.Rgb (247, 143, 30));
					big_text.Text = lstcurrentPageSpContentBox.ElementAt (1).Title;
					mainLayout.AddView (big_text);
					content.SetTypeface (TextFont, TypefaceStyle.Normal);
					content.TextSize = 20;
					content.TextFormatted = Html.FromHtml (parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt (1).ParagraphText, "ingles"), this, null);
					mainLayout.AddView (content);
					try
					{
						string path = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt (1).ImgUri1, string.Empty);					
						bmp1 = null;
						bmp1 = BitmapFactory.DecodeFile (path, mr1);
						// Sizes the view to the bitmap's pixel size times density. If the decode
						// returns null, bmp1.Width throws, the catch runs, and no image is added.
						content_image.LayoutParameters = new ViewGroup.LayoutParams((int)(bmp1.Width * metrics.Density), (int)(bmp1.Height * metrics.Density));
						// FitXy stretches the bitmap to exactly the density-scaled size set on the
						// line above, ignoring aspect ratio only if the two differ.
						content_image.SetScaleType(ImageView.ScaleType.FitXy);
						// Layout is set by hand to a zero-sized box at (10,10). The parent
						// replaces this in its next layout pass.
						content_image.Layout(10,10,10,10);	
						content_image.SetImageBitmap (bmp1);	
											
						mainLayout.AddView (content_image);
					}
					catch{
						bmp1 = null;
					}
					// The second image gets no explicit size and is added with whatever default
					// parameters mainLayout supplies.
					try {
					string path1 = parser.ParseForSearch (lstcurrentPageSpContentBox.ElementAt (1).ImgUri2, string.Empty);
					bmp2 = null;
					bmp2 = BitmapFactory.DecodeFile (path1, mr1);
					content_image2.SetImageBitmap (bmp2);
					mainLayout.AddView (content_image2);	
					}
					catch{
					bmp2 = null;
					}
						break;
						// Gramatica button 2 reads Sp entry 2 as text only, in the same orange as
						// its button 1.
						case "Gramatica en el uso (SUPERIOR)":
					GrayOutBtn ();
					btn3.SetBackgroundColor (Color.Rgb (247, 143, 30));
					big_text.SetTypeface (TextFont, TypefaceStyle.Bold);
					big_text.TextSize = 26;
					big_text.Text = lstcurrentPageSpContentBox.ElementAt (2).Title;
					big_text.SetTextColor (Color.Rgb (247, 143, 30));
					mainLayout.AddView (big_text);
					content.SetTypeface (TextFont, TypefaceStyle.Normal);
					content.TextSize = 24;
					content.TextFormatted = Html.FromHtml (parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt (2).ParagraphText, "Espanol"), this, null);
					mainLayout.AddView (content);
						break;
						// Produzco un texto lists every regular box as a title and paragraph, like
						// the loop in Oral Expression button 0, but in teal and without a leading
						// entry.
						case "Produzco un texto":
					
					GrayOutBtn ();
					btn3.SetBackgroundColor (Color.Rgb (0, 158, 177));
					foreach (RegContentBox rw in lstCurrentPageRegContentBox) {

						TextView r_title = new TextView (this);
						TextView rp_text = new TextView(this);
						rp_text.SetPadding (0, 15, 0, 15);
						r_title.TextSize = 26;
						r_title.SetTypeface (TextFont, TypefaceStyle.Normal);
						rp_text.TextSize = 24;
						rp_text.SetTypeface (TextFont, TypefaceStyle.Normal);


						r_title.SetTextColor (Color.Rgb (0, 158, 177));
						r_title.TextFormatted = Html.FromHtml (parser.ParseForSearch(rw.Title, null), this, null);
						rp_text.TextFormatted = Html.FromHtml (parser.ParseForSearch(rw.ParagraphText, "Espanol"), this, null);

						mainLayout.AddView (r_title);
						mainLayout.AddView (rp_text);

					}
					break;
						// These styles have no content for button 2, so the press leaves the area
						// cleared and empty.
						case "Oral Expression":
					break;

				case "¡A trabajar en equipo!":
				break;

					// Student Handbook button 2 reads entry 2 of lstCurrentPageContentText, so
					// that list needs at least three entries.
					case "Student Handbook":
					GrayOutBtn();
					btn3.SetBackgroundColor (Color.Rgb (0, 158, 177));
					big_text.SetTypeface (TextFont, TypefaceStyle.Bold);
					big_text.TextSize = 26;
					big_text.SetTextColor (Color.Rgb (0, 158, 177));
					big_text.Text = lstCurrentPageContentText.ElementAt (2).Title;
					mainLayout.AddView (big_text);

					content.SetTypeface (TextFont, TypefaceStyle.Normal);
					content.TextSize = 24;
					content.TextFormatted = Html.FromHtml (parser.ParseForSearch(lstCurrentPageContentText.ElementAt (2).ParagraphText, "Espanol"), this, null);
					mainLayout.AddView (content);
					break;
					}
						break;
				// Index 3 is the fourth button, btn4. Apertura and Introduction have no case here,
				// so they match nothing and leave the area cleared.
				case 3:
					switch (currentPageSettings.PageStyle) {
						case "PreIntroduction":
						break;
						// Literature button 3 toggles fyiBox and fills it from regular box 3, so
						// an open box needs four regular boxes.
						case "Literature":
					if (fyiTextView.Visibility != ViewStates.Visible) {

						btn4.SetBackgroundColor (Color.Rgb (247, 143, 30));
						fyiTextView.Visibility = ViewStates.Visible;

						fyiTextView.TextFormatted = Html.FromHtml (parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt (3).ParagraphText, "Espanol"), this, null);
						fyiTextView.TextSize = 15;
					} else {
						btn4.SetBackgroundColor (Color.ParseColor ("#a7a9ac"));
						fyiTextView.Visibility = ViewStates.Gone;
					}
					break;
						// In this case content is added only after the image, so the text appears
						// below the image, the reverse of button 0's order.
						case "Literary Analysis":
					GrayOutBtn();
					btn4.SetBackgroundColor (Color.Rgb (69, 173, 78));
					title.Text = lstcurrentPageSpContentBox.ElementAt (3).Title;
					title.TextSize = 26;
					title.SetTypeface (TextFont, TypefaceStyle.Bold);
					title.SetTextColor (Color.Rgb (69, 173, 78));
					mainLayout.AddView (title);


					content.TextFormatted = Html.FromHtml (parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt (3).ParagraphText, "ingles"), this, null);
					content.TextSize = 20;
					try{

						string path = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt (3).ImgUri1, string.Empty);										
						if (bmp1 != null) {

							bmp1.Recycle ();
						}
						bmp1 = null;

						bmp1 = BitmapFactory.DecodeFile (path, mr1);
						content_image.SetImageBitmap (bmp1);
						mainLayout.AddView (content_image);
					}
					catch
					{
						bmp1 = null;
					}

					// The text is still added when the image block fails, because this line sits
					// after the catch.
					mainLayout.AddView (content);
					break;
					// Language Workshop button 3 follows the same order as Literary Analysis
					// button 3: title, image, then text.
					case "Language Workshop":
					GrayOutBtn();
					btn4.SetBackgroundColor (Color.Rgb (24, 159, 175));

					title.Text = lstcurrentPageSpContentBox.ElementAt (3).Title;
					title.TextSize = 26;
					title.SetTypeface (TextFont, TypefaceStyle.Bold);
					title.SetTextColor (Color.Rgb (24, 159, 175));
					mainLayout.AddView (title);
					content.TextFormatted = Html.FromHtml (parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt (3).ParagraphText, "ingles"), this, null);
					content.TextSize = 20;

					try{

						string path = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt (3).ImgUri1, string.Empty);										
						if (bmp1 != null) {

							bmp1.Recycle ();
						}
						bmp1 = null;

						bmp1 = BitmapFactory.DecodeFile (path, mr1);
						content_image.SetImageBitmap (bmp1);
						mainLayout.AddView (content_image);
					}
					catch
					{
						bmp1 = null;
					}

					mainLayout.AddView (content);
					break;
						case "Linguistic Study":
					GrayOutBtn();
					btn4.SetBackgroundColor (Color.Rgb (0, 158, 177));
					// Nothing is shown when entry 3's paragraph is empty; otherwise entry 3's title
					// and text are shown. A null paragraph does not count as empty
					// here, so it takes the display branch.
					if (lstcurrentPageSpContentBox.ElementAt (3).ParagraphText == string.Empty  || lstcurrentPageSpContentBox.ElementAt (3).ParagraphText == string.Empty) {
						//Not display
					} else {
						big_text.SetTypeface (TextFont, TypefaceStyle.Bold);
						big_text.TextSize = 26;
						big_text.SetTextColor (Color.Rgb (0, 158, 177));
						big_text.Text = lstcurrentPageSpContentBox.ElementAt (3).Title;
						mainLayout.AddView (big_text);

						content.SetTypeface (TextFont, TypefaceStyle.Normal);
						content.TextSize = 24;
						content.TextFormatted = Html.FromHtml (parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt (3).ParagraphText, "Espanol"), this, null);
						mainLayout.AddView (content);
					}
					// The image block runs whether or not the text branch above added anything.
					try{

						// Uses the first image in the page's image list, not the content box
						// images.
						string path = parser.ParseForSearch(lstcurrentPageImages.ElementAt (0).ImgUri, string.Empty);										
						if (bmp1 != null) {

							bmp1.Recycle ();
						}
						bmp1 = null;

						bmp1 = BitmapFactory.DecodeFile (path, mr1);

						// This drawable is only used to read the image size; its bitmap is set on
						// content_image below.
						Drawable bd2 = new BitmapDrawable (Resources, bmp1);
						int imgwidth = bd2.IntrinsicWidth;
						int imgheight= bd2.IntrinsicHeight;	
						// For example, a reported size of 400x300 at a density of 2.0 gives an
						// 800x600 pixel box for the image.
						RelativeLayout.LayoutParams imgl = new RelativeLayout.LayoutParams ((int)(imgwidth * metrics.Density), (int)(imgheight * metrics.Density));

						content_image.SetImageBitmap (bmp1);
						content_image.SetScaleType(ImageView.ScaleType.FitXy);
						mainLayout.AddView (content_image, imgl);
					}
					catch
					{
						bmp1 = null;
					}
						break;
			// Written Expression button 3 walks the same regular boxes as button 2 but adds only
			// the entries whose title is "editing".
			case "Written Expression":					
					GrayOutBtn();
					btn4.SetBackgroundColor (Color.Rgb (22, 142, 198));
					foreach (RegContentBox rw in lstCurrentPageRegContentBox) {

						TextView r_title = new TextView(this);
						TextView rp_text = new TextView(this);

						r_title.SetTypeface (TextFont, TypefaceStyle.Bold);
						rp_text.SetTypeface (TextFont, TypefaceStyle.Normal);
						r_title.TextSize = 26;
						rp_text.TextSize = 20;

						r_title.SetTextColor (Color.White);
						r_title.LayoutParameters = new ViewGroup.LayoutParams (200 * (int)metrics.Density, 34 * (int)metrics.Density);

						// "editing" has no case in this switch, so the one entry this button shows
						// always gets the default blue.
						switch (rw.Title.ToLower ().Trim ()) {

						case "planning":
							r_title.SetTextColor (Color.Rgb (199, 67, 150));
							break;
						case "developing":
							r_title.SetTextColor (Color.Rgb (20, 140, 201));
							break;
						case "writing":
							r_title.SetTextColor (Color.Rgb (60, 175, 72));
							break;
						default:
							r_title.SetTextColor (Color.Rgb (22, 142, 198));
							break;
						}

						rp_text.SetPadding (5 * (int)metrics.Density, 15 * (int)metrics.Density, 5 * (int)metrics.Density, 0);
						rp_text.SetPadding (5 * (int)metrics.Density, 0, 0, 0);

						// This uses the same trimmed lower-case comparison as button 2, so each
						// box is shown by exactly one of the two buttons.
						if (rw.Title.ToLower ().Trim () == "editing") {
							r_title.Text = rw.Title;
							rp_text.TextFormatted = Html.FromHtml (parser.ParseForSearch(rw.ParagraphText, "ingles"), this, null);

							mainLayout.AddView (r_title);
							mainLayout.AddView (rp_text);
						}
						

					}
						break;
						// These styles have no content for button 3, so the press leaves the area
						// cleared and empty.
						case "Grammar":
						break;
						case "Oral Expression":
						break;
						case "Review":
						break;
						case "Convergence Point":
						break;
						// Reflect Upon button 3 reads Sp entry 2, with its title, text and two
						// images, in the same order as button 2.
						case "Reflect Upon":					
					GrayOutBtn ();
					btn4.SetBackgroundColor (Color.Rgb (247, 143, 30));
					big_text.SetTypeface (TextFont, TypefaceStyle.Bold);
					big_text.TextSize = 26;
					big_text.SetTextColor (Color.Rgb (247, 143, 30));
					big_text.Text = lstcurrentPageSpContentBox.ElementAt (2).Title;
					mainLayout.AddView (big_text);
					content.SetTypeface (TextFont, TypefaceStyle.Normal);
					content.TextSize = 20;
					content.TextFormatted = Html.FromHtml (parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt (2).ParagraphText, "ingles"), this, null);
					mainLayout.AddView (content);
					try {
						string path1 = parser.ParseForSearch (lstcurrentPageSpContentBox.ElementAt (2).ImgUri1, string.Empty);					
						bmp1 = null;
						bmp1 = BitmapFactory.DecodeFile (path1, mr1);
						content_image.SetImageBitmap (bmp1);
						mainLayout.AddView (content_image);
					}
					catch{
						bmp1 = null;
					}
					// The second image has its own try block, so it is still attempted when the
					// first one fails.
					try {
					string path2 = parser.ParseForSearch (lstcurrentPageSpContentBox.ElementAt (2).ImgUri2, string.Empty);
					bmp2 = null;
					bmp2 = BitmapFactory.DecodeFile (path2, mr1);
					content_image2.SetImageBitmap (bmp2);
					mainLayout.AddView (content_image2);	
					}
					catch{
					bmp2 = null;
					}
						break;
						// Student Handbook has no fourth section, so this press only leaves the
						// area cleared.
						case "Student Handbook":
						break;
			}

				break;
				// Index 4 is the fifth button, btn5, and it is the last index that any case
				// handles.
				case 4:
				switch (currentPageSettings.PageStyle) {
						case "Apertura":
						case "Introduction":
						break;
						
						case "PreIntroduction":
						break;
						case "Literature":
					// The glossary box is judged by its own visibility, so it opens and closes
					// independently of the other Literature boxes.
					if (glosaryTextView.Visibility != ViewStates.Visible) {

						btn5.SetBackgroundColor (Color.Rgb (247, 143, 30));
						glosaryTextView.Visibility = ViewStates.Visible;
						// counter always equals the number of entries read so far, so it indexes
						// the entry that gl refers to.
						int counter = 0;
						string glosario = string.Empty;

						// gl is not used. counter walks the same list by index, so each pass reads
						// the entry at that position. An empty glossary shows an empty box.
						foreach (Glosary gl in this.lstCurrentPageGlosary) {
							string glos = parser.ParseForSearch (lstCurrentPageGlosary.ElementAt (counter).GlosaryWord, "Ingles");
							string defi = parser.ParseForSearch (lstCurrentPageGlosary.ElementAt (counter).Definition, "Ingles");									
							// Each entry becomes a bold orange term, a colon, then its definition,
							// followed by a line break. For example, "Word" and "meaning" give
							// <b><font color=#F78F1E>Word</font>:</b> meaning<br>.
							glosario += "<b><font color=#F78F1E>" + glos + "</font>:</b> " + defi + "<br>";
						
							counter += 1;
						}

						// Html.FromHtml renders the bold and font-colour tags built above, and
						// each trailing br puts the next entry on its own line.
						glosaryTextView.TextFormatted = Html.FromHtml(glosario, this, null);
						glosaryTextView.TextSize = 15;
					} else {
						btn5.SetBackgroundColor (Color.ParseColor ("#a7a9ac"));
						glosaryTextView.Visibility = ViewStates.Gone;
					}
						break;
						// Literary Analysis button 4 reads Sp entry 4, so the page needs five Sp
						// boxes, and it adds up to two images below the text.
						case "Literary Analysis":
					GrayOutBtn();
					btn5.SetBackgroundColor (Color.Rgb (69, 173, 78));
					title.Text = lstcurrentPageSpContentBox.ElementAt (4).Title;
					title.TextSize = 26;
					title.SetTypeface (TextFont, TypefaceStyle.Bold);
					title.SetTextColor (Color.Rgb (69, 173, 78));
					mainLayout.AddView (title);

					content.TextFormatted = Html.FromHtml (parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt (4).ParagraphText, "Espanol"), this, null);
					content.TextSize = 20;
					mainLayout.AddView (content);

					try{

						string path = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt (4).ImgUri1, string.Empty);										
						if (bmp1 != null) {

							bmp1.Recycle ();
						}
						bmp1 = null;

						bmp1 = BitmapFactory.DecodeFile (path, mr1);
						content_image.SetImageBitmap (bmp1);
						mainLayout.AddView (content_image);
					}
					catch
					{
						bmp1 = null;
					}
					try{

						string path = parser.ParseForSearch(lstcurrentPageSpContentBox.ElementAt (4).ImgUri2, string.Empty);	

						// bmp2 is recycled before it is reused, the same way bmp1 is, so this
						// field holds only the newest second image.
						if (bmp2 != null) {

							bmp2.Recycle ();
						}
						bmp2 = null;

						bmp2 = BitmapFactory.DecodeFile (path, mr1);
						content_image2.SetImageBitmap (bmp2);
						mainLayout.AddView (content_image2);
					}
					catch
					{
						bmp2 = null;
					}
						break;
						// These styles have no fifth section, so the press leaves the area cleared
						// and empty.
						case "Language Workshop":
						break;
						case "Linguistic Study":
						break;
			case "Written Expression":					
						break;
						case "Grammar":
						break;
						case "Review":
						break;
					case "Reflect Upon":
					GrayOutBtn ();
					btn5.SetBackgroundColor (Color.Rgb (247, 143, 30));
					big_text.SetTypeface (TextFont, TypefaceStyle.Bold);
					big_text.TextSize = 26;
					big_text.SetTextColor (Color.Rgb (247, 143, 30));
					// Button 4 on Reflect Upon reads the regular content list, not the Sp list
					// that buttons 1 to 3 use.
					big_text.Text = lstCurrentPageRegContentBox.ElementAt (0).Title;
					mainLayout.AddView (big_text);
					content.SetTypeface (TextFont, TypefaceStyle.Normal);
					content.TextSize = 20;
					content.TextFormatted = Html.FromHtml (parser.ParseForSearch(lstCurrentPageRegContentBox.ElementAt (0).ParagraphText, "ingles"), this, null);
					mainLayout.AddView (content);
						break;
						case "Oral Expression":
						break;

				// These styles have no fifth section either, so the press only clears the area and
				// resets the scroll.
				case "We learn in many ways":
				break;

					case "Student Handbook":
						break;

		}

				// Any Button value other than 0 to 4 matches no case and reaches the end of the
				// method after the clearing and scrolling above.
				break;
		}

	}
	}
}
