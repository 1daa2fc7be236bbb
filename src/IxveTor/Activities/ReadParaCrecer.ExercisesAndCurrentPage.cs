/*
 * Reads each page's exercise definitions from the loaded XML into one collection per page, then
 * switches the activity to the page at currentPageNumber. LoadBookExcersicesFromXML appends to
 * lstFileBookExcersises in document order, and the position in that list is the page index that
 * UpdateCurrentPage later reads, so loading must finish before any page is shown.
 * UpdateCurrentPage copies the current page's entries out of several parallel per-page lists,
 * resets the shared UI state left by the previous page, and binds the close button only once. It
 * then hands rendering to a page-specific method chosen by the page's style string, and finally
 * layers teacher material on top when the teacher condition holds.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

using Android.App;
using Android.Util;
using Android.Views;
using Android.Widget;

using LorraRio.Models;
using LorraRio.Books.BookModels;

namespace IxveTor.Activities
{
    /// <summary>
    /// ParaCrecer Activity.
    /// </summary>
    public partial class ReadParaCrecer
    {

        #region Member Methods

        /// <summary>
        /// Loads file information for all the activities.
        /// </summary>
        private void LoadBookExcersicesFromXML() {

            // Each ParaCrecerElements element becomes exactly one entry of lstFileBookExcersises,
            // even when it has no exercises, so the list stays index-aligned with pages: the third
            // such element in the document is page 2.
            foreach (var item in this.xdoc.Descendants("ParaCrecerElements")) {

                var lstPageExercises = new   ObservableCollection<BookExercises>();

                // Descendants searches the whole subtree, so ParaCrecerExercises elements nested
                // at any depth below the page element are picked up, not only direct children.
                foreach (var subitem in item.Descendants("ParaCrecerExercises")){

                    var bookExercises = new   BookExercises();

                    //Type property of BookExercises tell us what kind of activities we are working with



                    //General information of any activities of the book.
                    bookExercises.Type = Int32.Parse(subitem.Element("Type").Value);
                    // Element returns null when the child is missing, so .Value then throws
                    // NullReferenceException; Int32.Parse throws FormatException on text such as
                    // "abc". Either one aborts the whole load, not just this exercise.
                    bookExercises.SubType = Int32.Parse(subitem.Element("SubType").Value);
                    bookExercises.Title = subitem.Element("title").Value;
                    bookExercises.iconUri = subitem.Element("IconUri").Value;
                    bookExercises.exerciseSkill = subitem.Element("ExerciseSkill").Value;
                    bookExercises.exerciseImageURL = subitem.Element("ExerciseImage").Value;
                    bookExercises.AssignmentCode = Int32.Parse(subitem.Element("AssignmentCode").Value);
                    bookExercises.Id = Int32.Parse(subitem.Element("Id").Value);
                    //Special Activities section.
                    bookExercises.SpecialContentBox.Calce1 = subitem.Descendants("SpecialContentBox").Elements("Calce1").First().Value;
                    // Each box field takes the first matching child of any SpecialContentBox under
                    // this exercise; First throws InvalidOperationException when none exists, so
                    // every exercise needs a complete box whatever its Type.
                    bookExercises.SpecialContentBox.Id = subitem.Descendants("SpecialContentBox").Elements("Id").First().Value;
                    bookExercises.SpecialContentBox.Title = subitem.Descendants("SpecialContentBox").Elements("Title").First().Value;
                    bookExercises.SpecialContentBox.LetraTitulo = subitem.Descendants("SpecialContentBox").Elements("TitleLetter").First().Value;
                    bookExercises.SpecialContentBox.Subtitle = subitem.Descendants("SpecialContentBox").Elements("Subtitle").First().Value;
                    bookExercises.SpecialContentBox.ParagraphText = subitem.Descendants("SpecialContentBox").Elements("ParagraphText").First().Value;
                    bookExercises.SpecialContentBox.Style = subitem.Descendants("SpecialContentBox").Elements("Style").First().Value;
                    bookExercises.SpecialContentBox.ImgUri1 = subitem.Descendants("SpecialContentBox").Elements("ImgUri1").First().Value;
                    bookExercises.SpecialContentBox.ImgUri2 = subitem.Descendants("SpecialContentBox").Elements("ImgUri2").First().Value;
                    bookExercises.SpecialContentBox.Calce2 = subitem.Descendants("SpecialContentBox").Elements("Calce2").First().Value;
                    // Boolean.Parse accepts only "true" or "false" in any letter case, with
                    // surrounding whitespace allowed; "1", "0" or an empty value throw
                    // FormatException.
                    bookExercises.SpecialContentBox.SpecialBoolA = Boolean.Parse(subitem.Descendants("SpecialContentBox").Elements("SpecialBoolA").First().Value);
                    bookExercises.SpecialContentBox.SpecialBoolB = Boolean.Parse(subitem.Descendants("SpecialContentBox").Elements("SpecialBoolB").First().Value);
                    bookExercises.SpecialContentBox.SpecialStringA = subitem.Descendants("SpecialContentBox").Elements("SpecialStringA").First().Value;
                    bookExercises.SpecialContentBox.SpecialStringB = subitem.Descendants("SpecialContentBox").Elements("SpecialStringB").First().Value;
                    bookExercises.SpecialContentBox.SpecialValueA = Int32.Parse(subitem.Descendants("SpecialContentBox").Elements("SpecialValueA").First().Value);
                    bookExercises.SpecialContentBox.SpecialValueB = Int32.Parse(subitem.Descendants("SpecialContentBox").Elements("SpecialValueB").First().Value);
                    bookExercises.SpecialContentBox.TemplateOrientation = Boolean.Parse(subitem.Descendants("SpecialContentBox").Elements("TemplateOrientation").First().Value);


                        // The switch compares the raw Type text, not the integer parsed above, so
                        // the text "01" sets Type to 1 but matches no case here and loads no
                        // exercise list.
                        switch (subitem.Element("Type").Value)
                        {

                    // Type -1 carries only the general and special box fields read above.
                    case "-1":

                        break;

                    case "0":

                        // Each PareoExercise element becomes one PareoExercise whose items are
                        // appended to its lstPareoItem in document order.
                        foreach (var exercise in subitem.Descendants("PareoExercise"))
                        {
                            var pareoExercise = new PareoExercise();

                            pareoExercise.PareoType =
                                       Int32.Parse(exercise.Element("PareoType").Value);

                            // lstPareoItem must be present under each PareoExercise, or Element
                            // returns null and the Descendants call throws NullReferenceException.
                            foreach (var questions in exercise.Element("lstPareoItem").Descendants("PareoItem"))
                            {
                                var pareoItem = new PareoItem();
                                pareoItem.Question =
                                        questions.Element("Question").Value;
                                pareoItem.QuestionNumber =
                                        questions.Element("QuestionNumber").Value;
                                // StudentAnwers and AnswerTo are parsed as integers, while
                                // QuestionNumber and AnswerNumber are kept as text.
                                pareoItem.StudentAnwers =
                                        Int32.Parse(questions.Element("StudentAnwers").Value);
                                pareoItem.IsQuestionCorrect =
                                        Boolean.Parse(questions.Element("IsQuestionCorrect").Value);
                                pareoItem.IsQuestionUsed =
                                        Boolean.Parse(questions.Element("IsQuestionUsed").Value);
                                pareoItem.AnswerOption =
                                        questions.Element("AnswerOption").Value;
                                pareoItem.AnswerNumber =
                                        questions.Element("AnswerNumber").Value;
                                pareoItem.AnswerTo =
                                        Int32.Parse(questions.Element("AnswerTo").Value);
                                pareoItem.IsAnswerUsed =
                                        Boolean.Parse(questions.Element("IsAnswerUsed").Value);


                                pareoExercise.lstPareoItem.Add(pareoItem);
                            }



                            bookExercises.PareoExerciseList.Add(pareoExercise);
                        }


                        break;


                    case "1":
                        // The list is assigned as a deferred LINQ query rather than a materialized
                        // collection: each enumeration re-reads the XML and builds new
                        // EscojeExersice and Option objects, so state set on items from one pass
                        // is not visible in the next unless the consumer copies them. All
                        // arguments, including isCorrect, are passed as raw strings.
                        bookExercises.EscojeExersiceList =
                            subitem.Descendants("EscojeExersice")
                            .Select(
                                escojeExercise =>
                                new EscojeExersice(escojeExercise.Element("question").Value, escojeExercise.Element("EscogeType").Value, escojeExercise.Element("number").Value,

                                    escojeExercise.Descendants("lstEscojeOptions").Descendants("Option")
                                        .Select
                                        (
                                            customValues =>
                                            new
                                                Option(customValues.Element("letter").Value, customValues.Element("option").Value, customValues.Element("isCorrect").Value,customValues.Element("imageURI").Value)
                                        )
                                )
                            );

                        break;


                    case "2":

                        // Each LlenaBlancoExercise element becomes one LlenaBlancoExercise added
                        // to this exercise's list.
                        foreach (var exercise in subitem.Descendants("LlenaBlancoExercise"))
                        {
                            var llenaBlancoExercise = new LlenaBlancoExercise();

                            llenaBlancoExercise.LlenaBlancoType =
                                Int32.Parse(exercise.Element("LlenaBlancoType").Value);

                            llenaBlancoExercise.ExcersiceNumber =
                                exercise.Element("ExcersiceNumber").Value;

                            llenaBlancoExercise.ExerciseText =
                                        exercise.Element("ExerciseText").Value;
                             
                            // Every string element under CorrectAnswers adds its text in document
                            // order; for example, two string children give CorrectAnswers two
                            // entries.
                            foreach (var answer in exercise.Element("CorrectAnswers").Descendants("string")) {

                                llenaBlancoExercise.CorrectAnswers.Add(answer.Value);
                            }



                            bookExercises.LlenaBlancoExcersiceList.Add(llenaBlancoExercise);
                        }


                        break;

                    case "3":
                        // As with type 1, this is a deferred query that builds fresh objects on
                        // each enumeration. All values, including StudentAnwers and
                        // IsAnswerCorrect, go to the constructors as strings.
                        bookExercises.CiertoYFalsoExerciseList =
                          subitem.Descendants("CiertoYFalsoExercise")
                          .Select(
                              ciertoFalsoExercise =>
                              new CiertoYFalsoExercise(ciertoFalsoExercise.Element("Question").Value,
                                                         ciertoFalsoExercise.Element("QuestionNumber").Value,
                                                           ciertoFalsoExercise.Element("StudentAnwers").Value,
                                                              ciertoFalsoExercise.Element("CorrectAnswer").Value,
                                                                 ciertoFalsoExercise.Element("IsAnswerCorrect").Value,

                                                                      ciertoFalsoExercise.Descendants("CustomValueList").Descendants("CustomValue")
                                                                         .Select
                                                                         (
                                                                             customValues =>
                                                                             new
                                                                                 CiertoYFalsoExercise.CustomValue(customValues.Element("CustomOption").Value, customValues.Element("IsTrue").Value)
                                                                         )
                              )
                          );

                        break;



                    case "4":
                        // Contesta entries carry only a number and a question text, both as
                        // strings, again in a deferred query.
                        bookExercises.ContestaExerciseList =
                          subitem.Descendants("ContestaExercise")
                          .Select(
                              contestaExercise =>
                              new ContestaExercise(

                                                    contestaExercise.Element("ExcersiceNumber").Value,
                                                    contestaExercise.Element("ContestaQuestion").Value)
                          );

                        break;

                    case "5":
                        // Only genericExercise elements beneath a GenericExerciseList element are
                        // taken; genericExercise elements elsewhere under this exercise are
                        // ignored.
                        bookExercises.GenericExerciseList =
                          subitem.Descendants("GenericExerciseList").Descendants("genericExercise")
                          .Select(
                              genericExcersice =>
                              new GenericExercise(genericExcersice.Element("number").Value,
                                                     genericExcersice.Element("question").Value
                                                 )
                                 );

                        break;



                    // Any other Type value leaves only the general and special box fields filled
                    // in.
                    default:
                        break;
                }
   


                    // The exercise is added whatever its Type, so unrecognized types still occupy
                    // a slot in the page's collection.
                    lstPageExercises.Add(bookExercises);
                }

                this.lstFileBookExcersises.Add(lstPageExercises);

            }
        }

        /// <summary>
        /// Points every current-page field at the entry for currentPageNumber in the per-page
        /// lists, resets the UI, and renders the page by its style. ElementAt throws
        /// ArgumentOutOfRangeException for a negative index or one past any list's end, so every
        /// per-page list needs at least currentPageNumber + 1 entries.
        /// </summary>
        private void UpdateCurrentPage()
        {


            // Indices are zero-based: when currentPageNumber is 0, each field takes the first
            // entry of its list.
            this.lstCurrentPageContentText = this.lstFileContentText.ElementAt(this.currentPageNumber);
            this.currentPageSettings = this.lstCurrentPageSettings.ElementAt(this.currentPageNumber);
            this.lstCurrentPageImages = this.lstFileImages.ElementAt(this.currentPageNumber);
            this.lstCurrentPageGlosary = this.lstFileGlosary.ElementAt(this.currentPageNumber);
            this.lstCurrentPageMultimedia = this.lstFileMultimediaElements.ElementAt(this.currentPageNumber);
            this.currentPageStyleAssets = this.lstFilePageStyleAssets.ElementAt(this.currentPageNumber);
            this.lstCurrentPageBookExercises = this.lstFileBookExcersises.ElementAt(this.currentPageNumber);
            this.lstCurrentPageMultimedia = this.lstFileMultimediaElements.ElementAt(this.currentPageNumber);
      

            // Clears state left by the previous page, such as the open menu, enabled exercise
            // buttons and the special button id, before UpdateCurrentPageActivities sets up this
            // page's activities.
            CloseMenu();
            EnableDisableExcersiseBUttons(false);
            specialbtnId = 0;
            UpdateCurrentPageActivities();

            this.lstCurrentPageBookExercises = this.lstFileBookExcersises.ElementAt(this.currentPageNumber);

            this.ResetScrollView();



            this.ChangeAccordionButtonStyle();
            LoadHeaderImage(this.currentPageStyleAssets.HeaderUri+1);
            
            HideAllStackPanels();
            EnableDisableBorderRepaso(false);
            EnableDisableRepasoIcon(false);


            // buttonclosedbinded keeps the click handler from being attached again on later page
            // changes; without it, each visit would add another delegate and one click would run
            // them all.
            if (!buttonclosedbinded)
            {
                // EventHandler for CloseButton click , this event make the lecture windows dissapear
                buttonclosedbinded = true;

                ImageView imgLibroClose = 
                    this.FindViewById<ImageView>(Resource.Id.paracrecer_buttonclose);
                // The handler reads this.currentPageSettings when the click happens, not when it
                // was bound, so it always sees the page current at that moment.
                // Contains("Apertura") matches all four Apertura styles.
                imgLibroClose.Click +=   delegate {

                    //Change the main layout visibility
                    RelativeLayout relativeLayoutForLibro =
                        this.FindViewById<RelativeLayout>(Resource.Id.POPUPContainer);

                    relativeLayoutForLibro.Visibility = ViewStates.Gone;

                    if (this.currentPageSettings.PageStyle.Contains("Apertura")) {

                        EnableDisableApertura(true);

                    }



                };


            }


            // specialbtnIndex starts from 0 on every page, so indexing does not carry over from
            // the previous page.
            this.specialbtnIndex = 0;

            this.EnableDisableRepasoBackground(false);
            this.ShutoffMainScrollView(true);
            this.EnableDisableExersizeArrow(false);


            //Setting the title and inner title
            var tvTitle = this.FindViewById<TextView>(Resource.Id.paracrecer_TextViewTitle);
            // The title comes from PageTitle and is then recoloured by ChangeFontColorTitle; the
            // inner title below shows PedagogicFundament.
            tvTitle.Text = this.currentPageSettings.PageTitle;
            this.ChangeFontColorTitle(tvTitle);


            var tvInnerTitle = this.FindViewById<TextView>(Resource.Id.paracrecer_TextViewInnerTitle);
            tvInnerTitle.Text = this.currentPageSettings.PedagogicFundament;

            DisplayMetrics metrics = this.Resources.DisplayMetrics;
            //Set the visibility of the titles
            tvInnerTitle.Visibility = ViewStates.Visible;
            tvTitle.Visibility = ViewStates.Visible;
            this.ChangeScrollViewMargin();

            // The previous page's bitmaps are recycled and a collection is forced before the style
            // renderer loads this page's images, so their memory is released first.
            RecycleImageBitmaps();
            System.GC.Collect();

            BindAccordion();

            Console.WriteLine(this.currentPageSettings.PageStyle.ToString());
            // Matching is exact and case-sensitive. A style not listed here, for example
            // "Contenido 21" or "contenido 1", falls to default, and the page gets only the common
            // setup done above.
            switch (this.currentPageSettings.PageStyle)
            {
                case "Apertura":
                case "Apertura 1":
                case "Apertura 2":
                    UpdateAperturaPages();
                    break;
                case "Apertura 3":
                    UpdateApertura3Pages();
                    break;
                case "Contenido 1":
                    UpdateContenido1Page();
                    break;

                case "Contenido 2":
                    UpdateContenido2Page();
                    break;

                case "Contenido 3":
                    UpdateContenido3Page();
                    break;

                case "Contenido 4":
                    UpdateContenido4Page();
                    break;

                case "Contenido 5":
                    UpdateContenido5Page();
                    break;

                case "Contenido 6":
                    UpdateContenido6Page();
                    break;

                case "Contenido 7":
                    UpdateContenido7Page();
                    break;

                case "Contenido 8":
                    UpdateContenido8Page();
                    break;

                case "Contenido 9":
                    UpdateContenido9Page();
                    break;

                case "Contenido 10":
                    UpdateContenido10Page();
                    break;

                case "Contenido 11":
                    UpdateContenido11Page();
                    break;

                case "Contenido 12":
                    UpdateContenido12Page();
                    break;

                case "Contenido 13":
                    UpdateContenido13Page();
                    break;

                case "Contenido 14":
                    UpdateContenido14Page();
                    break;

                case "Contenido 15":
                    UpdateContenido15Page();
                    break;

                case "Contenido 16":
                    UpdateContenido16Page();
                    break;

                case "Contenido 17":
                    UpdateContenido17Page();
                    break;

                case "Contenido 18":
                    UpdateContenido18Page();
                    break;

                case "Contenido 19":
                    UpdateContenido19Page();
                    break;

                case "Contenido 20":
                    UpdateContenido20Page();
                    break;
                case "Contenido 22":
                    UpdateContenido22Page();
                    break;

                case "Contenido 23":
                    UpdateContenido23Page();
                    break;

                case "Contenido 24":
                    UpdateContenido24Page();
                    break;
				case "Especiales 1":
                    UpdateEspeciales1Page();
                    break;

                case "Especiales 2":
                    // Especiales 2 reuses the Especiales 1 renderer with isSpecial2 set. This
                    // method never sets the flag back to false, so it stays true on later pages.
                    isSpecial2 = true;
                    UpdateEspeciales1Page();
                    break;


                case "Especiales 3":
                    UpdateEspeciales3Page();
                    break;

                case "Especiales 4":
                    UpdateEspeciales4Page();
                    break;

                case "Especiales 5":
                    UpdateEspeciales5Page();
                    break;


                case "Especiales 6":
                    UpdateEspeciales6Page();
                    break;


                case "Especiales 7":
                    UpdateEspeciales7Page();
                    break;

                case "Especiales 10":
                    UpdateEspeciales10Page();
                    break;

                case "Especiales 9":
                    // Especiales 9 also reuses the Especiales 1 renderer, setting both isSpecial2
                    // and isFirstTime beforehand; neither flag is cleared in this method.
                    isSpecial2 = true;
                    isFirstTime = true;
                    UpdateEspeciales1Page();
                    break;


                default:
                    break;
            }




            //If this is the material for the teacher
            if (MyBookMetadata.BookLocation.Contains("/Recursos para el docente/") && Activity1.ActiveProfile.UserType == "1") {

                // Runs after the style renderer, so teacher material is added on top of the normal
                // page. It runs only when the book path contains the teacher resources folder and
                // the active profile's UserType is the string "1".
                UpdateTeacherMaterial();

            }


        }
        #endregion
    }
}
