/*
 * Renders one book exercise into this activity's existing layouts. It first calls
 * HideBookExcersizeLayouts, then branches on the exercise type and shows one container, filling it
 * with views built in code: text rows, images, checkboxes, spinners or edit boxes. Almost every
 * piece of text is passed through parser.ParseForSearch together with the current page's Materia,
 * and the result is turned into styled text by Html.FromHtml. The Escoje, Contesta and Generic
 * cases all draw into the same Escoje container and its child views. The Contesta case also
 * refills lstContestaAnswers and currentContestaExercise, which other members of the class can
 * read. Most branches use lstCurrentPageSettings.ElementAt(0), so that list must have at least one
 * entry before the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using Android.Webkit;
using Android.Util;
using LorraRio.Books.BookModels;
using Newtonsoft.Json;
using Android.Views.InputMethods;
using Android.Graphics.Drawables;
using System.Runtime.Serialization.Json;


namespace IxveTor.Activities
{
	public partial class ReadParaCrecer : Activity, Html.IImageGetter
	{

		/// <summary>
		/// Builds the views for one exercise from its type, subtype and item lists. The method has
		/// no return value; all output goes into the activity's view tree.
		/// </summary>
		private void DisplayBookExcersize (BookExercises MyExersize)
		{
			// Runs before any container is made visible in this method, so each case below only
			// has to switch on its own container.
			HideBookExcersizeLayouts ();
			BitmapFactory.Options futureOptions = new BitmapFactory.Options ();
			// A sample size of 2 makes the decoder return every second pixel in each direction. An
			// 800x600 file decodes to 400x300, a quarter of the memory. Only the image options of
			// the Escoje case use these options; every other DecodeFile call here decodes at full
			// size.
			futureOptions.InSampleSize = 2;


			// For a type with no case below, nothing is shown after the hide call.
			switch (MyExersize.Type) {
			case eBookExercisesType.ReferenceMatch: {
					RelativeLayout pareoView = FindViewById<RelativeLayout> (Resource.Id.pareoView); 
					pareoView.Visibility = ViewStates.Visible;

					LinearLayout pareoQuestion = FindViewById<LinearLayout> (Resource.Id.PareoQuestionsList);
					LinearLayout pareoAnswer = FindViewById<LinearLayout> (Resource.Id.PareoAnswersList);
					// Both columns are emptied because views are added fresh on every call.
					// Without this, rows from the previous exercise would stay above the new ones.
					pareoQuestion.RemoveAllViews ();
					pareoAnswer.RemoveAllViews ();

					// Each subtype is tested with its own if, and all four read only the first
					// entry of PareoExerciseList. Item x supplies row x of the question column and
					// row x of the answer column, so the two columns line up by index.
					if (MyExersize.SubType == eBookExercisesSubType.ReferenceMatchText) {

						LinearLayout.LayoutParams questionparms = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
						questionparms.SetMargins (15, 0, 0, 0);

						LinearLayout.LayoutParams paramsAnswer = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
						paramsAnswer.SetMargins (0, 50, 0, 0);
						for (int x = 0; x < MyExersize.PareoExerciseList.ElementAt (0).lstPareoItem.Count (); x++) {

							TextView question = new TextView (this);
							TextView answer = new TextView (this);
							question.SetTextIsSelectable (true);
							answer.SetTextIsSelectable (true);
							question.LongClickable = true; 
							answer.LongClickable = true; 
							question.Focusable = true; 
							answer.Focusable = true; 
							question.SetTextSize (ComplexUnitType.Dip, 24);
							answer.SetTextSize (ComplexUnitType.Dip, 24);
							question.SetTypeface (this.RegularFont, TypefaceStyle.Normal);
							answer.SetTypeface (this.RegularFont, TypefaceStyle.Normal);
							// A single LayoutParams object is shared by every text view in this
							// branch, so changing it changes all rows. Its top margin of 50 sets
							// the spacing between rows.
							question.LayoutParameters = paramsAnswer;
							answer.LayoutParameters = paramsAnswer;
							// The item number is wrapped in bold ahead of the text. For example,
							// QuestionNumber "1." and Question "Sol" give "<b>1.</b> Sol" before
							// parsing.
							question.TextFormatted = Html.FromHtml (parser.ParseForSearch ("<b>" + MyExersize.PareoExerciseList.ElementAt (0).lstPareoItem.ElementAt (x).QuestionNumber + "</b> " + MyExersize.PareoExerciseList.ElementAt (0).lstPareoItem.ElementAt (x).Question, lstCurrentPageSettings.ElementAt (0).Materia));
							answer.TextFormatted = Html.FromHtml (parser.ParseForSearch ("<b>" + MyExersize.PareoExerciseList.ElementAt (0).lstPareoItem.ElementAt (x).AnswerNumber + "</b> " + MyExersize.PareoExerciseList.ElementAt (0).lstPareoItem.ElementAt (x).AnswerOption, lstCurrentPageSettings.ElementAt (0).Materia));
							pareoQuestion.AddView (question);
							pareoAnswer.AddView (answer);
						}
					}
					// In the mixed subtype, each row shows a number label followed by an image.
					// The image file path comes from the parsed Question or AnswerOption field.
					if (MyExersize.SubType == eBookExercisesSubType.ReferenceMatchMixed) {

						for (int x = 0; x < MyExersize.PareoExerciseList.ElementAt (0).lstPareoItem.Count (); x++) {
							ImageView pareoQuestionImg = new ImageView (this);
							ImageView pareoAnswerImg = new ImageView (this);
							TextView question = new TextView (this);
							TextView answer = new TextView (this);
							question.SetTextIsSelectable (true);
							answer.SetTextIsSelectable (true);
							question.LongClickable = true; 
							answer.LongClickable = true; 
							question.Focusable = true; 
							answer.Focusable = true; 
							question.TextFormatted = Html.FromHtml (parser.ParseForSearch (MyExersize.PareoExerciseList.ElementAt (0).lstPareoItem.ElementAt (x).QuestionNumber, lstCurrentPageSettings.ElementAt (0).Materia));
							answer.TextFormatted = Html.FromHtml (parser.ParseForSearch (MyExersize.PareoExerciseList.ElementAt (0).lstPareoItem.ElementAt (x).AnswerNumber, lstCurrentPageSettings.ElementAt (0).Materia));
							question.SetTypeface (this.RegularFont, TypefaceStyle.Normal);
							answer.SetTypeface (this.RegularFont, TypefaceStyle.Normal);
							string ansFileName = parser.ParseForSearch (MyExersize.PareoExerciseList.ElementAt (0).lstPareoItem.ElementAt (x).AnswerOption, lstCurrentPageSettings.ElementAt (0).Materia);
							// No sample options are passed, so the image decodes at full size. For
							// a missing or unreadable path DecodeFile returns null, and the
							// ImageView is left with no bitmap.
							Bitmap ansBitmapImg = BitmapFactory.DecodeFile (ansFileName);
							string quesFileName = parser.ParseForSearch (MyExersize.PareoExerciseList.ElementAt (0).lstPareoItem.ElementAt (x).Question, lstCurrentPageSettings.ElementAt (0).Materia);
							Bitmap quesBitmapImg = BitmapFactory.DecodeFile (quesFileName);
							LinearLayout.LayoutParams LayoutImgPareo = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
							LayoutImgPareo.SetMargins (15, 0, 0, 0);
							LinearLayout.LayoutParams					params1 = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
							params1.SetMargins (0, 50, 0, 0);
							question.LayoutParameters = params1;
							// This bold style replaces the normal style set a few lines above. The
							// later call is the one that takes effect.
							question.SetTypeface (this.RegularFont, TypefaceStyle.Bold);
							question.SetTextSize (ComplexUnitType.Dip, 24);
							answer.LayoutParameters = params1;
							answer.SetTypeface (this.RegularFont, TypefaceStyle.Bold);
							answer.SetTextSize (ComplexUnitType.Dip, 24);
							pareoAnswerImg.SetImageBitmap (ansBitmapImg);
							pareoAnswerImg.LayoutParameters = LayoutImgPareo;
							pareoQuestionImg.SetImageBitmap (quesBitmapImg);
							pareoQuestionImg.LayoutParameters = LayoutImgPareo;
							pareoQuestion.AddView (question);
							pareoAnswer.AddView (answer);
							// The number label is added before the image, so in each column the
							// label sits above its picture.
							pareoQuestion.AddView (pareoQuestionImg);
							pareoAnswer.AddView (pareoAnswerImg);
						}
					}

					// In this subtype the question column holds only number labels. The answer
					// column holds a number label followed by an image decoded from AnswerOption.
					if (MyExersize.SubType == eBookExercisesSubType.ReferenceMatchImageIsNumb) {

						LinearLayout.LayoutParams questionparms = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
						questionparms.SetMargins (15, 0, 0, 0);
						LinearLayout.LayoutParams paramsAnswer = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
						// The top margin of 75 is larger than in the text subtype and leaves room
						// for the images between labels.
						paramsAnswer.SetMargins (0, 75, 0, 0);



						for (int x = 0; x < MyExersize.PareoExerciseList.ElementAt (0).lstPareoItem.Count (); x++) {
							TextView txtViewAnsOfAns = new TextView (this);
							txtViewAnsOfAns.SetTextSize (ComplexUnitType.Dip, 24);
							txtViewAnsOfAns.SetTypeface (this.RegularFont, TypefaceStyle.Normal);
							TextView txtOfQuestion = new TextView (this);
							txtOfQuestion.SetTextSize (ComplexUnitType.Dip, 24);
							txtOfQuestion.SetTypeface (this.RegularFont, TypefaceStyle.Normal);

							txtOfQuestion.SetTextIsSelectable (true);
							txtViewAnsOfAns.SetTextIsSelectable (true);
							txtOfQuestion.LongClickable = true; 
							txtViewAnsOfAns.LongClickable = true; 
							txtOfQuestion.Focusable = true; 
							txtViewAnsOfAns.Focusable = true; 
							txtOfQuestion.TextFormatted = Html.FromHtml (parser.ParseForSearch (MyExersize.PareoExerciseList.ElementAt (0).lstPareoItem.ElementAt (x).QuestionNumber, lstCurrentPageSettings.ElementAt (0).Materia));
							txtOfQuestion.LayoutParameters = paramsAnswer;
							pareoQuestion.AddView (txtOfQuestion);
							txtViewAnsOfAns.SetTypeface (this.RegularFont, TypefaceStyle.Bold);
							ImageView image = new ImageView (this);
							image.LayoutParameters = questionparms;
							string ImgFileName = parser.ParseForSearch (MyExersize.PareoExerciseList.ElementAt (0).lstPareoItem.ElementAt (x).AnswerOption, lstCurrentPageSettings.ElementAt (0).Materia);
							Bitmap bitmapImg = BitmapFactory.DecodeFile (ImgFileName);
							image.SetImageBitmap (bitmapImg);
							// This answer label is parsed with currentPageSettings.Materia, while
							// the question label above uses the first entry of
							// lstCurrentPageSettings.
							txtViewAnsOfAns.TextFormatted = Html.FromHtml (parser.ParseForSearch (MyExersize.PareoExerciseList.ElementAt (0).lstPareoItem.ElementAt (x).AnswerNumber, currentPageSettings.Materia));
							txtViewAnsOfAns.LayoutParameters = paramsAnswer;
							pareoAnswer.AddView (txtViewAnsOfAns);
							pareoAnswer.AddView (image);

						}
					}

					// Mirror of the previous subtype: the question column shows images decoded
					// from Question, and the answer column shows text labels.
					if (MyExersize.SubType == eBookExercisesSubType.ReferenceMatchImageQuestIsImage) {

						LinearLayout.LayoutParams questionparms = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
						questionparms.SetMargins (0, 25, 0, 0);
						LinearLayout.LayoutParams paramsAnswer = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
						paramsAnswer.SetMargins (0, 100, 0, 0);



						for (int x = 0; x < MyExersize.PareoExerciseList.ElementAt (0).lstPareoItem.Count (); x++) {
							ImageView image = new ImageView (this);
							image.LayoutParameters = questionparms;
							TextView textPareoOfAnswer = new TextView (this);
							textPareoOfAnswer.SetTextSize (ComplexUnitType.Dip, 24);
							TextView textPareoOfPareo = new TextView (this);
							textPareoOfPareo.SetTextSize (ComplexUnitType.Dip, 24);

							textPareoOfPareo.SetTextIsSelectable (true);
							textPareoOfAnswer.SetTextIsSelectable (true);
							textPareoOfPareo.LongClickable = true; 
							textPareoOfAnswer.LongClickable = true; 
							textPareoOfPareo.Focusable = true; 
							textPareoOfAnswer.Focusable = true; 

							// Question labels use a top margin of 100, images use 25, and both sit
							// in the same column, one after the other.
							textPareoOfPareo.TextFormatted = Html.FromHtml (parser.ParseForSearch (MyExersize.PareoExerciseList.ElementAt (0).lstPareoItem.ElementAt (x).QuestionNumber, currentPageSettings.Materia));
							textPareoOfPareo.LayoutParameters = paramsAnswer;
							textPareoOfPareo.SetTypeface (this.RegularFont, TypefaceStyle.Normal);
							textPareoOfAnswer.SetTypeface (this.RegularFont, TypefaceStyle.Normal);
							string ImgFileName = parser.ParseForSearch (MyExersize.PareoExerciseList.ElementAt (0).lstPareoItem.ElementAt (x).Question, lstCurrentPageSettings.ElementAt (0).Materia);
							Bitmap bitmapImg = BitmapFactory.DecodeFile (ImgFileName);
							image.SetImageBitmap (bitmapImg);
							// The answer text is given to Html.FromHtml as it is, without going
							// through ParseForSearch.
							textPareoOfAnswer.TextFormatted = Html.FromHtml ("<b>" + MyExersize.PareoExerciseList.ElementAt (0).lstPareoItem.ElementAt (x).AnswerNumber + "</b> " + MyExersize.PareoExerciseList.ElementAt (0).lstPareoItem.ElementAt (x).AnswerOption);
							textPareoOfAnswer.LayoutParameters = paramsAnswer;
							pareoQuestion.AddView (image);
							pareoAnswer.AddView (textPareoOfAnswer);
						}
					}
				}

				break;
			// Fills the special content box with a title, a letter title and a paragraph. Each
			// text is parsed first and then converted from HTML.
			case eBookExercisesType.SpecialContent: {
					RelativeLayout CajaEspecialLayout = FindViewById<RelativeLayout> (Resource.Id.CajaEspecialLayout);

					CajaEspecialLayout.Visibility = ViewStates.Visible;
					string contentForCajaEspecial = MyExersize.SpecialContentBox.ParagraphText;

					contentForCajaEspecial = parser.ParseForSearch (contentForCajaEspecial, lstCurrentPageSettings.ElementAt (0).Materia);

					TextView CajaEspecialTitle = FindViewById<TextView> (Resource.Id.CajaEspecialTitle);
					CajaEspecialTitle.TextFormatted = Html.FromHtml (parser.ParseForSearch (MyExersize.SpecialContentBox.Title, currentPageSettings.Materia));
					CajaEspecialTitle.SetTypeface (this.RegularFont, TypefaceStyle.Bold);

					TextView CajaEspecialLetraTitle = FindViewById<TextView> (Resource.Id.CajaEspecialLetraTitle);
					CajaEspecialLetraTitle.TextFormatted = Html.FromHtml (parser.ParseForSearch (MyExersize.SpecialContentBox.LetraTitulo, currentPageSettings.Materia));


					TextView CajaEspecialText = FindViewById<TextView> (Resource.Id.CajaEspecialTextBox);
					CajaEspecialText.Visibility = ViewStates.Visible;
					// This instance is passed as the image getter. Any img tag in the paragraph is
					// therefore resolved through this class's Html.IImageGetter implementation.
					// The tag handler is null, so unknown tags are handled by Html's default
					// behaviour.
					CajaEspecialText.TextFormatted = Html.FromHtml (contentForCajaEspecial, this, null);
					CajaEspecialText.SetTypeface (this.RegularFont, TypefaceStyle.Normal);
				}
				break;

			// A choice exercise. The text subtype fills the title and question and adds one
			// CheckBox per option. Any other subtype adds one tappable image per option.
			case eBookExercisesType.Escoje: {
					RelativeLayout EscojeLayout = FindViewById<RelativeLayout> (Resource.Id.Escoje); 
					EscojeLayout.Visibility = ViewStates.Visible;

					LinearLayout EscogeLayoutList = FindViewById<LinearLayout> (Resource.Id.EscojeOptions); 
					EscogeLayoutList.RemoveAllViews ();

					if (MyExersize.SubType == eBookExercisesSubType.EscojeText) {
						TextView EscogeTitle = FindViewById<TextView> (Resource.Id.EscojeTitle);
						EscogeTitle.TextFormatted = Html.FromHtml (parser.ParseForSearch (MyExersize.Title, lstCurrentPageSettings.ElementAt (0).Materia));


						TextView EscogeQuestion = FindViewById<TextView> (Resource.Id.EscojeSubject);
						string EscogeQues = MyExersize.EscojeExersiceList.ElementAt (0).question;
						EscogeQues = parser.ParseForSearch (EscogeQues, lstCurrentPageSettings.ElementAt (0).Materia);
						EscogeQuestion.TextFormatted = Html.FromHtml (EscogeQues, this, null);
						foreach (Option EscogeOption in MyExersize.EscojeExersiceList.ElementAt (0).lstEscojeOptions) {
							CheckBox myTextLable = new CheckBox (this);
							// Option text is assigned as plain text, with no parsing or HTML
							// conversion.
							myTextLable.Text = EscogeOption.option;
							EscogeLayoutList.AddView (myTextLable);
						}

					} else {
						foreach (Option EscogeOption in MyExersize.EscojeExersiceList.ElementAt (0).lstEscojeOptions) {
							ImageView EscogeItem = new ImageView (this);
							string EscogeImgFileName = parser.ParseForSearch (EscogeOption.imageURI, lstCurrentPageSettings.ElementAt (0).Materia);
							// DecodeFile returns null for a missing or unreadable file, and the
							// option is then sized to wrap its content.
							Bitmap EscogeBitmapImg = BitmapFactory.DecodeFile (EscogeImgFileName, futureOptions);
							EscogeItem.SetImageBitmap (EscogeBitmapImg);

							// The view is sized to the decoded bitmap, which has already been
							// subsampled by 2. A 600x400 file gives a 300x200 pixel view. When
							// decoding fails, both sizes fall back to WrapContent.
							LinearLayout.LayoutParams EscogeItemLayout = new LinearLayout.LayoutParams (EscogeBitmapImg != null ? EscogeBitmapImg.Width : LinearLayout.LayoutParams.WrapContent, EscogeBitmapImg != null ? EscogeBitmapImg.Height : LinearLayout.LayoutParams.WrapContent);
							EscogeItemLayout.SetMargins (0, 25, 0, 0);
							EscogeItemLayout.Gravity = GravityFlags.CenterHorizontal;
							EscogeItem.LayoutParameters = EscogeItemLayout;
							// The CheckMarkOfNon background marks the option as not selected.
							EscogeItem.SetAdjustViewBounds (true);
							EscogeItem.SetBackgroundResource (Resource.Mipmap.CheckMarkOfNon);
							// Each loop iteration declares its own flag, and the click delegate
							// captures it. So every image option toggles independently: true means
							// unselected, and the first tap switches the background to
							// CheckMarkOfDone.
							bool escogeToggle = true;
							EscogeItem.Click += delegate(object c, EventArgs d) {
								if (escogeToggle) {
									escogeToggle = false;
									EscogeItem.SetBackgroundResource (Resource.Mipmap.CheckMarkOfDone);

								} else {
									escogeToggle = true;
									EscogeItem.SetBackgroundResource (Resource.Mipmap.CheckMarkOfNon);

								}
							};
							EscogeLayoutList.AddView (EscogeItem);
						}
					}

				}
				break;


			// A true/false exercise. Each statement goes into the statements column and gets a
			// matching spinner in the buttons column, added in the same order so the two line up
			// by index.
			case eBookExercisesType.CiertoFals: {  
					RelativeLayout CiertoFalsLayout = FindViewById<RelativeLayout> (Resource.Id.CiertoFals); 
					CiertoFalsLayout.Visibility = ViewStates.Visible;

					LinearLayout CiertoFalsStmts = FindViewById<LinearLayout> (Resource.Id.CiertoFalsStmts);

					LinearLayout CiertoFalsButtns = FindViewById<LinearLayout> (Resource.Id.CiertoFalsButtns);
					CiertoFalsStmts.RemoveAllViews ();
					CiertoFalsButtns.RemoveAllViews ();
					TextView CiertoFalsTitle = FindViewById<TextView> (Resource.Id.CiertoFalsTitle);

					CiertoFalsTitle.TextFormatted = Html.FromHtml (parser.ParseForSearch (MyExersize.Title, lstCurrentPageSettings.ElementAt (0).Materia));
					foreach (var CiertoFalsItem in MyExersize.CiertoYFalsoExerciseList) {
						TextView text1 = new TextView (this);
						text1.SetTextIsSelectable (true);
						text1.LongClickable = true; 
						text1.Focusable = true; 

						text1.TextFormatted = Html.FromHtml(parser.ParseForSearch ( CiertoFalsItem.QuestionNumber + " " + CiertoFalsItem.Question , lstCurrentPageSettings.ElementAt (0).Materia));
						text1.SetTypeface (this.RegularFont, TypefaceStyle.Normal);

						// Sp units also scale with the user's font size setting, unlike the Dip
						// units used in the Pareo cases.
						text1.SetTextSize (ComplexUnitType.Sp, 24);


						CiertoFalsStmts.AddView (text1);



						Spinner spinnerTrueOrFalse = new Spinner(this);

						List<string> items = new List<string>();
						// A blank first entry means the spinner starts with no answer chosen,
						// because a Spinner shows its first item by default.
						items.Add(" ");
						// The label language follows the book's storage path. A location
						// containing "/Esp/" gets Spanish labels; any other path gets English
						// ones.
						if (MyBookMetadata.BookLocation.Contains ("/Esp/")) {
							items.Add ("Cierto");
							items.Add ("Falso");
						} else {	
							items.Add ("True");
							items.Add ("False");
						}

						ArrayAdapter<string> adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, items);
						spinnerTrueOrFalse.Adapter = adapter;
						CiertoFalsButtns.AddView (spinnerTrueOrFalse);
					}
				}
				break;
			// A written-answer exercise drawn into the Escoje container. It uses the Escoje title,
			// subject and options views.
			case eBookExercisesType.Contesta: {
					TextView ContestaTitle = FindViewById<TextView> (Resource.Id.EscojeTitle);
					ContestaTitle.TextFormatted = Html.FromHtml (parser.ParseForSearch (MyExersize.Title, lstCurrentPageSettings.ElementAt (0).Materia));
					RelativeLayout ContestaScreen = FindViewById<RelativeLayout> (Resource.Id.Escoje);
					ContestaScreen.Visibility = ViewStates.Visible;
					LinearLayout answerslayout = FindViewById<LinearLayout> (Resource.Id.EscojeOptions);
					answerslayout.RemoveAllViews ();
					// The list is cleared and then refilled in the same order as
					// ContestaExerciseList, which is stored just below. Index i of
					// lstContestaAnswers is the edit box for item i of currentContestaExercise.
					lstContestaAnswers.Clear ();
					this.currentContestaExercise = MyExersize.ContestaExerciseList;
					TextView ContestaExersiceParagraph = FindViewById<TextView> (Resource.Id.EscojeSubject);
					// The intro text comes from SpecialContentBox, so that box must be set on
					// Contesta exercises.
					string ContestaExersiceParagraphText = MyExersize.SpecialContentBox.ParagraphText;
					ContestaExersiceParagraphText = parser.ParseForSearch (ContestaExersiceParagraphText, lstCurrentPageSettings.ElementAt (0).Materia);
					ContestaExersiceParagraph.TextFormatted = Html.FromHtml (ContestaExersiceParagraphText, this, null);

					foreach (var contestaItem in MyExersize.ContestaExerciseList) {
						TextView text1 = new TextView (this);
						text1.SetTextIsSelectable (true);
						text1.LongClickable = true; 
						text1.Focusable = true; 

						EditText editText = new EditText (this);
						text1.SetTypeface (this.RegularFont, TypefaceStyle.Normal);
						// The edit boxes get a flat grey background taken from this hex colour.
						editText.SetBackgroundColor (Android.Graphics.Color.ParseColor ("#D1D2D4"));

						text1.TextFormatted = Html.FromHtml (parser.ParseForSearch (contestaItem.ExcersiceNumber + " " + contestaItem.ContestaQuestion, lstCurrentPageSettings.ElementAt (0).Materia));
						text1.SetTextSize (ComplexUnitType.Sp, 24);
						editText.SetTextSize (ComplexUnitType.Sp, 24);
						// Each edit box is pre-filled with the item's ContestaParagraph after
						// parsing and HTML conversion.
						editText.TextFormatted = Html.FromHtml( parser.ParseForSearch( contestaItem.ContestaParagraph , lstCurrentPageSettings.ElementAt (0).Materia));
						answerslayout.AddView (text1);
						answerslayout.AddView (editText);
						// The EditText itself is stored, not its text, so whatever is typed later
						// can be read from this list.
						lstContestaAnswers.Add (editText);
					}
				}
				break;

			// A read-only listing in the Escoje container: a title and subject from
			// SpecialContentBox, then one selectable numbered question per item, with no input
			// views.
			case eBookExercisesType.Generic: {
					RelativeLayout GenericExersizeScreen = FindViewById<RelativeLayout> (Resource.Id.Escoje);
					GenericExersizeScreen.Visibility = ViewStates.Visible;

					TextView GenericSubject = FindViewById<TextView> (Resource.Id.EscojeSubject);
					string GenericSubjectText = MyExersize.SpecialContentBox.ParagraphText;
					GenericSubjectText = parser.ParseForSearch (GenericSubjectText, lstCurrentPageSettings.ElementAt (0).Materia);
					// No image getter is passed here, so img tags in this subject are not resolved
					// through this class, unlike in the Contesta and SpecialContent paragraphs.
					GenericSubject.TextFormatted = Html.FromHtml (GenericSubjectText);
					TextView GenericSubject2 = FindViewById<TextView> (Resource.Id.EscojeTitle);
					GenericSubject2.TextFormatted = Html.FromHtml (parser.ParseForSearch (MyExersize.SpecialContentBox.Title, lstCurrentPageSettings.ElementAt (0).Materia));
					GenericSubject2.SetTypeface (this.RegularFont, TypefaceStyle.Bold);

					LinearLayout GenericLayout = FindViewById<LinearLayout> (Resource.Id.EscojeOptions);
					// Clearing is needed because the Escoje and Contesta cases add their views to
					// this same list.
					GenericLayout.RemoveAllViews ();
					foreach (var exercieItem in MyExersize.GenericExerciseList) {

						TextView text1 = new TextView (this);
						text1.SetTextIsSelectable (true);
						text1.LongClickable = true; 
						text1.Focusable = true; 

						text1.SetTypeface (this.RegularFont, TypefaceStyle.Normal);
						text1.TextFormatted = Html.FromHtml ( parser.ParseForSearch( exercieItem.Number +" " +exercieItem.Question,lstCurrentPageSettings.ElementAt (0).Materia));
						text1.SetTextSize (ComplexUnitType.Sp, 24);
						GenericLayout.AddView (text1);
					}
				}
				break;
			}
		}
	}
}
