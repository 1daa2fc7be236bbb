/*
 * Shows one review exercise of the current reading page and rebuilds the numbered menu used to
 * move between that page's exercises. LoadRepasoBookExcersices picks a layout by the exercise's
 * Type and fills it with views built from the exercise's item lists. Each text first goes through
 * parser.ParseForSearch, using the Materia of the first page setting, and then through
 * Html.FromHtml. It then redraws ExerciseMenu with one button and number label per entry of
 * lstCurrentPageBookExercises. A menu click stores repasobtnIndex and calls the same method again
 * with the chosen exercise, so the screen is rebuilt by re-entering it, using the shared fields
 * isFirstTime, width and width1.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text.Method;
using Android.Text.Style;
using Android.Text;
using Android.Views;
using Android.Widget;
using Java.IO;
using Java.Lang;
using System;
using System.Linq;
using Object = Java.Lang.Object;
using Uri = Android.Net.Uri;
using Android.Database;
using Android.Net;
using LorraRio;
using LorraRio.Books;
using LorraRio.Books.BookModels;
using ICSharpCode.SharpZipLib.Zip;
using IxveTor.Classes;
using Android.Text.Format;
using Android.Webkit;
using Android.Provider;
using Android.Content.PM;

namespace IxveTor.Activities
{
	public partial class ReadParaCrecer : Activity, Html.IImageGetter
	{
		/// <summary>
		/// Every case that builds text reads lstCurrentPageSettings.ElementAt(0).Materia, so that
		/// list must hold at least one entry; an empty list throws inside the switch, outside the
		/// later try block.
		/// </summary>
		private void LoadRepasoBookExcersices(BookExercises MyExersize)
		{
			// Each case below makes visible only the views it uses after this call, so a case that
			// sets no visibility leaves the content area as this call left it.
			HideRepasoExcersizeLayouts ();

			switch (MyExersize.Type) 
			{
			case BookExercises.ExerciseType.Contenidos:
				{
					var cajaSpecial = FindViewById<RelativeLayout> (Resource.Id.ContenidosLayout);
					cajaSpecial.Visibility = ViewStates.Visible;
					string bodyText = MyExersize.SpecialContentBox.ParagraphText;
					// The parser runs before Html.FromHtml, so any HTML the parser returns is
					// rendered as styling rather than shown as tags.
					bodyText = parser.ParseForSearch(bodyText, lstCurrentPageSettings.ElementAt(0).Materia);
					var CajaTituloLetra = FindViewById<TextView> (Resource.Id.CajaTituloLetra);
					CajaTituloLetra.Text = MyExersize.SpecialContentBox.Title;
					CajaTituloLetra.SetTypeface(RegularFont, TypefaceStyle.Bold);
					var CajaTituloNumero = FindViewById<TextView> (Resource.Id.CajaTituloNumero);
					CajaTituloNumero.Text = MyExersize.SpecialContentBox.LetraTitulo;
					var CajaPreguntas = FindViewById<TextView> (Resource.Id.CajaPreguntas);
					CajaPreguntas.Visibility = ViewStates.Visible;
					// Passing this as the image getter lets img tags in the body be resolved by
					// this activity, which implements Html.IImageGetter; the other cases use the
					// one-argument FromHtml and do not resolve images through it.
					CajaPreguntas.TextFormatted = Html.FromHtml(bodyText, this, null);
					CajaPreguntas.SetTypeface(RegularFont, TypefaceStyle.Normal);
				}
				break;
			// Ejercicios, Caja and Completa build no content; for them only the exercise menu
			// below is redrawn.
			case BookExercises.ExerciseType.Ejercicios:
				break;
			case BookExercises.ExerciseType.Caja:
				break;
			case BookExercises.ExerciseType.Completa:
				break;
			case BookExercises.ExerciseType.CierroYFalso:
				{
					// Questions go into CuestionarioGrammar and their true/false pickers go into
					// the separate CuestionarioDropDown column, so a question and its picker are
					// paired only by their position in the two columns.
					var GrammarArea = FindViewById<RelativeLayout>(Resource.Id.GrammarInclude);
					GrammarArea.Visibility = ViewStates.Visible ;

					var GrammarCuestionario = FindViewById<LinearLayout> (Resource.Id.CuestionarioGrammar);
					GrammarCuestionario.Visibility = ViewStates.Visible;

					var SpecialDropdowns = FindViewById<LinearLayout> (Resource.Id.CuestionarioDropDown);
					SpecialDropdowns.Visibility = ViewStates.Visible;

					var GrammarTitle = FindViewById<TextView> (Resource.Id.GrammarTitle);
					GrammarTitle.Visibility = ViewStates.Visible;
					GrammarTitle.TextFormatted = Html.FromHtml(parser.ParseForSearch(MyExersize.SpecialContentBox.Title, lstCurrentPageSettings.ElementAt(0).Materia));
					GrammarTitle.SetTypeface(RegularFont, TypefaceStyle.Normal);

					// Both columns are cleared before refilling, so reopening this exercise from
					// the menu does not append a second copy of its rows; any exception here is
					// swallowed.
					try
					{
						GrammarCuestionario.RemoveAllViews ();
						SpecialDropdowns.RemoveAllViews ();
					}
					catch{

					}

					foreach (var elRialEvent in MyExersize.CiertoYFalsoExerciseList)
					{
						int i = 0;
						RelativeLayout linerQuestions = new RelativeLayout(this);
						TextView myLablePreguntas = new TextView(this);
						myLablePreguntas.SetTextIsSelectable (true);
						myLablePreguntas.LongClickable = true;
						myLablePreguntas.Focusable = true;
						EditText myAnswerTe = new EditText(this);
						myAnswerTe.SetTextIsSelectable (true);
						myAnswerTe.LongClickable = true;
						myAnswerTe.Focusable = true;
						myAnswerTe.SetBackgroundColor (Color.ParseColor ("#D1D2D4"));

						// Each item gets its own Spinner and adapter filled from TrueFalseArray,
						// with every entry drawn using the SpinerItem_only layout.
						Spinner myDropDown = new Spinner(this);
						ArrayAdapter<string> valores = new ArrayAdapter<string>(this, Resource.Layout.SpinerItem_only);
						valores.AddAll(TrueFalseArray);
						myDropDown.Adapter = valores;

						// In these LayoutParams -1 is MATCH_PARENT and -2 is WRAP_CONTENT, so
						// layoutParams makes a full-width row 100 px tall and the dropdown wraps
						// its content.
						RelativeLayout.LayoutParams layoutParams = new RelativeLayout.LayoutParams(-1, 100);
						RelativeLayout.LayoutParams layoutParamsquestion = new RelativeLayout.LayoutParams(-1, -2); 
						RelativeLayout.LayoutParams layoutAnswerTxt = new RelativeLayout.LayoutParams(-1, -2);
						RelativeLayout.LayoutParams layoutParamsdropdown = new RelativeLayout.LayoutParams(-2,-2);

						myLablePreguntas.SetTypeface(RegularFont, TypefaceStyle.Normal);
						myLablePreguntas.SetTextSize(Android.Util.ComplexUnitType.Sp, 24);
						myAnswerTe.SetTextSize(Android.Util.ComplexUnitType.Sp, 24);

						// The empty-number branch shows only Question. It also uses the fixed
						// 100 px row height with an
						// indent, while numbered rows wrap their content with 60 px of space
						// above.
						if(elRialEvent.QuestionNumber == string.Empty)
						{
							myLablePreguntas.TextFormatted = Html.FromHtml(parser.ParseForSearch( elRialEvent.Question, lstCurrentPageSettings.ElementAt(0).Materia));
							myLablePreguntas.Id = i;
							layoutParamsquestion.SetMargins(70, 0, 0, 10);
							linerQuestions.AddView(myLablePreguntas, layoutParamsquestion);
							GrammarCuestionario.AddView(linerQuestions, layoutParams);
							SpecialDropdowns.AddView(myDropDown, layoutParamsdropdown);
						}
						else
						{
							myLablePreguntas.TextFormatted = Html.FromHtml(parser.ParseForSearch(elRialEvent.QuestionNumber + " " + elRialEvent.Question, lstCurrentPageSettings.ElementAt(0).Materia));
							layoutParamsquestion.SetMargins(0, 60, 0, 0);
							linerQuestions.AddView(myLablePreguntas, layoutParamsquestion);
							GrammarCuestionario.AddView(linerQuestions, layoutAnswerTxt);
							SpecialDropdowns.AddView(myDropDown, layoutParamsdropdown);
						}

						i++;
					}
				}
				break;
			case BookExercises.ExerciseType.Contesta:
				{
					// Contesta shares DescenIncludeLayout, TituloItem and GenericEnabling with the
					// Instructions case, so each case sets InstruccionHeader's visibility itself:
					// hidden here, shown there.
					var GrammarArea = FindViewById<RelativeLayout>(Resource.Id.DescenIncludeLayout);
					GrammarArea.Visibility = ViewStates.Visible ;


					var GrammarCuestionario = FindViewById<LinearLayout> (Resource.Id.GenericEnabling);
					// Cleared on every load because both Contesta and Instructions append their
					// rows into this same container.
					GrammarCuestionario.RemoveAllViews ();

					var GrammarTitle = FindViewById<TextView> (Resource.Id.TituloItem);
					GrammarTitle.Text = MyExersize.SpecialContentBox.Title;
					GrammarTitle.SetTypeface(RegularFont, TypefaceStyle.Normal);

					var WorkBook = FindViewById<TextView> (Resource.Id.InstruccionHeader);
					WorkBook.Visibility = ViewStates.Gone;

					foreach (var elRialEvent in MyExersize.ContestaExerciseList)
					{
						int i =0;
						RelativeLayout linerQuestions = new RelativeLayout(this);
						TextView myLablePreguntas = new TextView(this);
						myLablePreguntas.SetTextIsSelectable (true);
						myLablePreguntas.LongClickable = true;
						myLablePreguntas.Focusable = true;
						EditText myAnswerTe = new EditText(this);
						myAnswerTe.SetBackgroundColor (Color.ParseColor ("#D1D2D4"));

						myLablePreguntas.SetTypeface(RegularFont, TypefaceStyle.Normal);
						myLablePreguntas.SetTextSize(Android.Util.ComplexUnitType.Sp, 24);
						myAnswerTe.SetTextSize(Android.Util.ComplexUnitType.Sp, 24);

						RelativeLayout.LayoutParams layoutParams = new RelativeLayout.LayoutParams(-1, 80);
						RelativeLayout.LayoutParams layoutParamsquestion = new RelativeLayout.LayoutParams(-1, -2); 
						RelativeLayout.LayoutParams layoutAnswerTxt = new RelativeLayout.LayoutParams(-1, -2);

						// With no question text, the row shows only the exercise number and keeps
						// a fixed 80 px height, with the answer box indented 70 px. Otherwise the
						// number and question are joined by a space, as in "3 Question", and the
						// row wraps its content.
						if(elRialEvent.ContestaQuestion == string.Empty)
						{
							myLablePreguntas.TextFormatted = Html.FromHtml(parser.ParseForSearch(elRialEvent.ExcersiceNumber, lstCurrentPageSettings.ElementAt(0).Materia));
							myLablePreguntas.Id = i;
							layoutParamsquestion.SetMargins(70, 0, 0, 10);
							// The label is added without LayoutParams and the answer box has no
							// placement rules, so both start at the row's top-left. Only the
							// answer box's margins separate them, pushing it 60 px down in
							// numbered rows.
							linerQuestions.AddView (myLablePreguntas);
							linerQuestions.AddView(myAnswerTe, layoutParamsquestion);
							GrammarCuestionario.AddView(linerQuestions, layoutParams);
						}
						else
						{
							myLablePreguntas.TextFormatted = Html.FromHtml(parser.ParseForSearch(elRialEvent.ExcersiceNumber + " " + elRialEvent.ContestaQuestion, lstCurrentPageSettings.ElementAt(0).Materia));
							layoutParamsquestion.SetMargins(0, 60, 0, 0);
							linerQuestions.AddView(myLablePreguntas);
							linerQuestions.AddView(myAnswerTe, layoutParamsquestion);
							GrammarCuestionario.AddView(linerQuestions, layoutAnswerTxt);
						}

						i++;											
					}
				}
				break;
			case BookExercises.ExerciseType.Instructions:
				{
					var CajaInstruccion = FindViewById<RelativeLayout> (Resource.Id.DescenIncludeLayout);
					CajaInstruccion.Visibility = ViewStates.Visible;

					var CajaPrinciapl = FindViewById<TextView> (Resource.Id.InstruccionHeader);
					CajaPrinciapl.Visibility = ViewStates.Visible;
					string bodyText = MyExersize.SpecialContentBox.ParagraphText;
					CajaPrinciapl.TextFormatted = Html.FromHtml(parser.ParseForSearch(bodyText, lstCurrentPageSettings.ElementAt(0).Materia));
					var CajaTituloItem = FindViewById<TextView> (Resource.Id.TituloItem);
					CajaTituloItem.TextFormatted = Html.FromHtml(parser.ParseForSearch(MyExersize.SpecialContentBox.Title, lstCurrentPageSettings.ElementAt(0).Materia));
					CajaTituloItem.SetTypeface(RegularFont, TypefaceStyle.Bold);

					var CajaGeneric = FindViewById<LinearLayout> (Resource.Id.GenericEnabling);
					CajaGeneric.RemoveAllViews ();

					// Each GenericExerciseList item becomes one selectable 24 sp TextView reading
					// number, space, question; this case builds no answer field.
					foreach (var elRialEvent in MyExersize.GenericExerciseList)
					{
						TextView txtGeneric = new TextView (this);
						txtGeneric.SetTextIsSelectable (true);
						txtGeneric.LongClickable = true;
						txtGeneric.Focusable = true;
						txtGeneric.SetTypeface(RegularFont, TypefaceStyle.Normal);
						txtGeneric.TextFormatted = Html.FromHtml(parser.ParseForSearch(elRialEvent.Number + " " + elRialEvent.Question, lstCurrentPageSettings.ElementAt(0).Materia));
						txtGeneric.SetTextSize(Android.Util.ComplexUnitType.Sp, 24);
						CajaGeneric.AddView (txtGeneric);
					}
				}
				break;
			default:

				break;

			}

			// Any exception while rebuilding the menu is caught and only logged to the console,
			// leaving the exercise content shown and the menu holding whatever was added before
			// the failure.
			try
			{
				ExerciseMenu.RemoveAllViews ();

				// Builds one image button and one white number label per exercise on the page.
				// Labels start at 1, so a label's text minus one is that exercise's list index.
				for (int j = 0; j < lstCurrentPageBookExercises.Count(); j++) {

					ImageView btnExercise = new ImageView (this);
					var idevent = btnExercise.Id;
					TextView btnExerText = new TextView (this);
					btnExerText.SetTextIsSelectable (true);
					btnExerText.LongClickable = true;
					btnExerText.Focusable = true;
					if (j == 0) 
					{
						width1 = width;
					} 
					else 
					{
						// Each slot's left offset is width times its 1-based position, and both
						// branches give the same value for j = 0. For width 60 and j = 2, width1
						// is 180, the button's left margin is 190 and the label's is 220.
						width1 = width * (j + 1);
					}

					RelativeLayout.LayoutParams rlp = new RelativeLayout.LayoutParams(width, 80);
					RelativeLayout.LayoutParams tlp = new RelativeLayout.LayoutParams(width, 80);
					rlp.SetMargins(width1+10,10,50,10);
					// Indices 0 to 8 (labels 1 to 9) add 40 to the label's left margin, index 10
					// (label 11) adds 30, and every other index adds 27.
					if (j < 9) 
					{
						tlp.SetMargins (width1 + 40, 17, 50, 10);
					} 
					else if (j == 10) 
					{
						tlp.SetMargins (width1 + 30, 17, 50, 10);
					} 
					else 
					{
						tlp.SetMargins (width1 + 27, 17, 50, 10);
					}
					ExerciseMenu.AddView (btnExercise, rlp);
					ExerciseMenu.AddView (btnExerText, tlp);
					btnExerText.Text = (j + 1).ToString ();
					btnExerText.SetTextColor (Color.ParseColor ("#FFFFFF"));
					btnExerText.TextSize = 25;

					// Every button is drawn off first; only button 1 on the pass where isFirstTime
					// is set gets turned on below.
					CuadernoGrado1a6ButtonOff (btnExercise);

					if (isFirstTime) 
					{
						if (j == 0) 
						{
							// Clears the menu and re-adds the first button and its label, now
							// drawn on. It then clears isFirstTime, so later indices in this loop
							// and later loads skip this step.
							ExerciseMenu.RemoveAllViews ();
							CuadernoGrado1a6ButtonOn (btnExercise);
							ExerciseMenu.AddView (btnExercise, rlp);
							ExerciseMenu.AddView (btnExerText, tlp);
							isFirstTime = false;
						} 
						else 
						{
							CuadernoGrado1a6ButtonOff (btnExercise);
						}
					}

					// The handler captures this button, its label and their LayoutParams. It
					// parses the label back into repasobtnIndex and reloads through this method,
					// which redraws the whole menu.
					btnExercise.Click += (c, d) => {
						ExerciseMenu.RemoveAllViews ();
						repasobtnIndex = int.Parse (btnExerText.Text) - 1;
						LoadRepasoBookExcersices (lstCurrentPageBookExercises.ElementAt (repasobtnIndex));
						// The recursive call has already rebuilt the menu, so the clicked button
						// and label are appended after it, using the margins computed for them
						// when they were built.
						ExerciseMenu.AddView (btnExercise, rlp);
						ExerciseMenu.AddView (btnExerText, tlp);
						// The re-added button is drawn on only while lstRepasoSpecialSection is
						// empty; otherwise it is drawn off.
						if (lstRepasoSpecialSection.Count () == 0) 
						{
							CuadernoGrado1a6ButtonOn (btnExercise);
						}
						else 
						{
							CuadernoGrado1a6ButtonOff (btnExercise);
						}
					};
				}
			}
			catch
			{
				System.Console.WriteLine ("no views have been created to delete");
			}
		}
	}
}
