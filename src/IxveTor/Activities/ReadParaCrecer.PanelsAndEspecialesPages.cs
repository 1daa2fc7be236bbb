/*
 * Shows and hides the panels of a reading activity's special pages, exercise tables, review
 * (Repaso) section and pop-ups, and fills special pages 1, 3 and 5 from the current page's
 * exercise, image and text lists. The hide helpers set views to Gone, so a page update can start
 * blank and then turn on only its own panels. The update methods share activity fields: the four
 * per-topic exercise lists, the selected topic in specialbtnId, and boolean flags that attach each
 * click handler once, although the update methods run for every page. Imagery that depends on
 * grade is chosen by VerifyGrade from the book's location path.
 */
namespace IxveTor.Activities
{
    using System;
    using System.IO;
    using System.Linq;
    using Android.App;
    using Android.Content.PM;
    using Android.Graphics;
    using Android.Graphics.Drawables;
    using Android.OS;
    using Android.Text;
    using Android.Text.Style;
    using Android.Views;
    using Android.Widget;
    using Java.Lang;
    using LorraRio.Books.BookModels;
    using LorraRio.Models;
    using IxveTor.Classes;
    using String = Java.Lang.String;
    using Path = System.IO.Path;
    using Uri = System.Uri;

    public partial class ReadParaCrecer : Activity, Android.Text.Html.IImageGetter
    {
        /// <summary>
        ///     Hides all of the special page panels.
        /// </summary>
        private void HideAllStackPanels()
        {
            // Special Pages.

            // Special page UE1
            var UE1Links = FindViewById<RelativeLayout>(Resource.Id.ItemsUE1Links);
            // FindViewById returns null when the id is not in the current content view, so each
            // assignment here throws if the layout lacks that panel; every panel listed must exist
            // in the layout.
            UE1Links.Visibility = ViewStates.Gone;

            var UE1MiniImages = FindViewById<RelativeLayout>(Resource.Id.MiniImagesUE1);
            UE1MiniImages.Visibility = ViewStates.Gone;

            // Special page UE3.
            var Ue3Links = FindViewById<RelativeLayout>(Resource.Id.ItemsUE3Links);
            // Gone removes the panel from layout as well as hiding it, so the panels that stay
            // visible take over its space.
            Ue3Links.Visibility = ViewStates.Gone;
            var UE3Images = FindViewById<RelativeLayout>(Resource.Id.ImagesUE3Special);
            UE3Images.Visibility = ViewStates.Gone;
            var UE3MiniImages = FindViewById<RelativeLayout>(Resource.Id.MiniImagesUE3);
            UE3MiniImages.Visibility = ViewStates.Gone;

            // The UE3 title, extra header text and paragraph holder are hidden along with the UE3
            // link and image panels, so no UE3 text stays on screen for another page.
            var UE3TitleObj = FindViewById<RelativeLayout>(Resource.Id.UE3Title);
            UE3TitleObj.Visibility = ViewStates.Gone;
            var UE3HeaderContent = FindViewById<RelativeLayout>(Resource.Id.UE3TextExtra);
            UE3HeaderContent.Visibility = ViewStates.Gone;
            var UE3ParagraphTextOBJ = FindViewById<RelativeLayout>(Resource.Id.UE3ParagraphTextHolder);
            UE3ParagraphTextOBJ.Visibility = ViewStates.Gone;

            var UE2Links = FindViewById<RelativeLayout>(Resource.Id.ItemsUE2Links);
            UE2Links.Visibility = ViewStates.Gone;

            var UE2SpecialImages = FindViewById<RelativeLayout>(Resource.Id.ImagesUE2Special);
            UE2SpecialImages.Visibility = ViewStates.Gone;

            var UE1SpecialImages = FindViewById<RelativeLayout>(Resource.Id.ImagesUE1Special);
            UE1SpecialImages.Visibility = ViewStates.Gone;

            var UE5ParagraphImageOBJ = FindViewById<RelativeLayout>(Resource.Id.ImagesUE5Special);
            UE5ParagraphImageOBJ.Visibility = ViewStates.Gone;

            var UE4Links = FindViewById<RelativeLayout>(Resource.Id.ItemsUE4Links);
            UE4Links.Visibility = ViewStates.Gone;

            var UE4SpecialImages = FindViewById<RelativeLayout>(Resource.Id.ImagesUE4Special);
            UE4SpecialImages.Visibility = ViewStates.Gone;

            // UE5 and UE7 have only image panels here, so no link panel of theirs is hidden.
            var UE7SpecialImageNObjUE7 = FindViewById<RelativeLayout>(Resource.Id.ImagesUE7Special);
            UE7SpecialImageNObjUE7.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Used to Make the Popup visible.
        /// </summary>
        public void MakePopUpvisible()
        {
            // Only the outer container is made visible; the inner layouts that HidePopUpLayouts
            // sets to Gone stay hidden until they are shown separately.
            var PopupContainer = FindViewById<RelativeLayout>(Resource.Id.POPUPContainer);
            PopupContainer.Visibility = ViewStates.Visible;
        }
        /// <summary>
        ///     Hides all of the LinearLayouts that correspond
        ///     to each of a book exersize tables in the Book.
        /// </summary>
        private void HideBookExcersizeLayouts()
        {
            // Hides all four exercise tables; UpdateEspeciales3Page calls this before it selects a
            // topic, so no table from an earlier page stays on screen.
            var topic1 = FindViewById<RelativeLayout>(Resource.Id.pareoView);
            topic1.Visibility = ViewStates.Gone;

            var topic2 = FindViewById<RelativeLayout>(Resource.Id.CajaEspecialLayout);
            topic2.Visibility = ViewStates.Gone;

            var topic3 = FindViewById<RelativeLayout>(Resource.Id.Escoje);
            topic3.Visibility = ViewStates.Gone;

            var topic4 = FindViewById<RelativeLayout>(Resource.Id.CiertoFals);
            topic4.Visibility = ViewStates.Gone;
        }

        /// <summary>
        ///     Hides the Repaso Excersize Layouts
        /// </summary>
        private void HideRepasoExcersizeLayouts()
        {
            // The Repaso content, grammar and DescenInclude layouts are hidden as one group.
            var Repaso = FindViewById<RelativeLayout>(Resource.Id.ContenidosLayout);
            Repaso.Visibility = ViewStates.Gone;

            var Special1 = FindViewById<RelativeLayout>(Resource.Id.GrammarInclude);
            Special1.Visibility = ViewStates.Gone;

            var Special2 = FindViewById<RelativeLayout>(Resource.Id.DescenIncludeLayout);
            Special2.Visibility = ViewStates.Gone;
        }

        /// <summary>
        ///     Sets the original color of all the Buttons in the
        ///     horizontal bar in an Excersize section.
        /// </summary>
        private void SetOriginalColor()
        {
            // Clear if a change of color has been done.
            var ButtonTopic1 = FindViewById<Button>(Resource.Id.ButtonTopic1);
            var ButtonTopic2 = FindViewById<Button>(Resource.Id.ButtonTopic2);
            var ButtonTopic3 = FindViewById<Button>(Resource.Id.ButtonTopic3);
            var ButtonTopic4 = FindViewById<Button>(Resource.Id.ButtonTopic4);

            // All four topic buttons share one unselected pair, background #F9EAEC with text
            // #C22126. The callers in this class run this first and then paint the chosen button
            // #009EB1 with white text, so only that button looks selected.
            ButtonTopic1.SetBackgroundColor(Color.ParseColor("#F9EAEC"));
            ButtonTopic1.SetTextColor(Color.ParseColor("#C22126"));

            ButtonTopic2.SetBackgroundColor(Color.ParseColor("#F9EAEC"));
            ButtonTopic2.SetTextColor(Color.ParseColor("#C22126"));

            ButtonTopic3.SetBackgroundColor(Color.ParseColor("#F9EAEC"));
            ButtonTopic3.SetTextColor(Color.ParseColor("#C22126"));

            ButtonTopic4.SetBackgroundColor(Color.ParseColor("#F9EAEC"));
            ButtonTopic4.SetTextColor(Color.ParseColor("#C22126"));
        }

        /// <summary>
        /// Picks the accordion bar image from the course name and the grade test. Espanol, Ingles
        /// and Estudios Sociales share the compozer/compoth pair, while Ciencias and Matematicas
        /// each have their own pair; the first image of each pair is used when VerifyGrade is true.
        /// The match is exact and case-sensitive, so any other course string leaves the image
        /// unchanged.
        /// </summary>
        private void ChangeImageBarButtonFromAccordion(ImageView ButtonBar)
        {
            switch (MyBookMetadata.Course)
            {
                case "Espanol":
                    if (VerifyGrade(MyBookMetadata.BookLocation))
                    {
                        ButtonBar.SetImageResource(Resource.Drawable.compozer);
                    }
                    else
                    {
                        ButtonBar.SetImageResource(Resource.Drawable.compoth);
                    }
                    break;
                case "Ciencias":
                    if (VerifyGrade(MyBookMetadata.BookLocation))
                    {
                        ButtonBar.SetImageResource(Resource.Drawable.comcizer);
                    }
                    else
                    {
                        ButtonBar.SetImageResource(Resource.Drawable.comcith);
                    }
                    break;
                case "Matematicas":
                    if (VerifyGrade(MyBookMetadata.BookLocation))
                    {
                        ButtonBar.SetImageResource(Resource.Drawable.commatizer);
                    }
                    else
                    {
                        ButtonBar.SetImageResource(Resource.Drawable.commatth);
                    }
                    break;
                case "Ingles":
                    if (VerifyGrade(MyBookMetadata.BookLocation))
                    {
                        ButtonBar.SetImageResource(Resource.Drawable.compozer);
                    }
                    else
                    {
                        ButtonBar.SetImageResource(Resource.Drawable.compoth);
                    }
                    break;
                case "Estudios Sociales":
                    if (VerifyGrade(MyBookMetadata.BookLocation))
                    {
                        ButtonBar.SetImageResource(Resource.Drawable.compozer);
                    }
                    else
                    {
                        ButtonBar.SetImageResource(Resource.Drawable.compoth);
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns true when the location string contains the character '4', '5' or '6' anywhere in
        /// it, not only in a grade folder. For example "/Libros/Grado5/" gives true and
        /// "/Libros/Grado2/" gives false. A null location throws NullReferenceException.
        /// </summary>
        private bool VerifyGrade(string booklocation)
        {
            if (booklocation.Contains('4') || booklocation.Contains('5') || booklocation.Contains('6'))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Resets the three accordion arrows to the right-pointing image, green when VerifyGrade is
        /// true and red otherwise.
        /// </summary>
        private void ResetAccordionButtons()
        {
            var ImgBtn1 = FindViewById<ImageView>(Resource.Id.BookAccordionButtonContent1);
            var ImgBtn2 = FindViewById<ImageView>(Resource.Id.BookAccordionButtonContent2);
            var ImgBtn3 = FindViewById<ImageView>(Resource.Id.BookAccordionButtonContent3);
            if (VerifyGrade(MyBookMetadata.BookLocation))
            {
                ImgBtn1.SetImageResource(Resource.Drawable.CompoGreenFlechaDer);
                ImgBtn2.SetImageResource(Resource.Drawable.CompoGreenFlechaDer);
                ImgBtn3.SetImageResource(Resource.Drawable.CompoGreenFlechaDer);

            }
            else
            {
                ImgBtn1.SetImageResource(Resource.Drawable.CompoRedFlechaDer);
                ImgBtn2.SetImageResource(Resource.Drawable.CompoRedFlechaDer);
                ImgBtn3.SetImageResource(Resource.Drawable.CompoRedFlechaDer);

            }
        }

        /// <summary>
        /// Hides the popups in the exersize selection.
        /// </summary>
        private void HidePopUpLayouts()
        {
            // Every part is set to Gone rather than Invisible, so hidden pop-up pieces take no
            // space when the container is shown again.
            var PopupContainer = FindViewById<RelativeLayout>(Resource.Id.POPUPInnerContainer);
            PopupContainer.Visibility = ViewStates.Gone;

            var PopupContainerScroll1 = FindViewById<ScrollView>(Resource.Id.OpctionScroll);
            PopupContainerScroll1.Visibility = ViewStates.Gone;

            var PopupContainer1a = FindViewById<RelativeLayout>(Resource.Id.POPUPBackgroundContainer);
            PopupContainer1a.Visibility = ViewStates.Gone;

            var PopupContainer2 = FindViewById<RelativeLayout>(Resource.Id.POPUPBackgroundContainer2);
            PopupContainer2.Visibility = ViewStates.Gone;

            var PopupContainer3 = FindViewById<RelativeLayout>(Resource.Id.POPUPBackgroundContainer3);
            PopupContainer3.Visibility = ViewStates.Gone;

            // The layouts the pop-ups fill, each shown again by the pop-up that fills it.
            foreach (int layout in new[] { Resource.Id.layoutpopupespecial, Resource.Id.layoutpopupcontesta, Resource.Id.layoutpopuparte, Resource.Id.GloosaryScrollView })
                FindViewById(layout).Visibility = ViewStates.Gone;
        }

        /// <summary>
        ///     Changes the color of the Pop up Frame.
        /// </summary>
        private void ChangePopUpFrameColor(Color color)
        {
            // The frame is four separate edge views, so all four must receive the color to keep
            // the border even.
            var topframe = FindViewById<Android.Views.View>(Resource.Id.TopFrame);
            var bottomframe = FindViewById<Android.Views.View>(Resource.Id.BottomFrame);
            var leftframe = FindViewById<Android.Views.View>(Resource.Id.LeftFrame);
            var rightframe = FindViewById<Android.Views.View>(Resource.Id.RightFrame);

            topframe.SetBackgroundColor(color);
            bottomframe.SetBackgroundColor(color);
            leftframe.SetBackgroundColor(color);
            rightframe.SetBackgroundColor(color);
        }

        /// <summary>
        ///     Enables the arrows in the exersize section.
        /// </summary>
        private void EnableDisableExersizeArrow(bool onoff)
        {
            // true makes both the next and previous arrows Visible; false sets both to Gone, so
            // they also leave the layout.
            var NextExcersise = FindViewById<ImageView>(Resource.Id.NextExcersiseArrow);
            var PreviousExcersise = FindViewById<ImageView>(Resource.Id.PreviousExcersiesArrow);

            if (onoff)
            {
                NextExcersise.Visibility = ViewStates.Visible;
                PreviousExcersise.Visibility = ViewStates.Visible;
            }
            else
            {
                NextExcersise.Visibility = ViewStates.Gone;
                PreviousExcersise.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        ///     hides and shows app bar buttons in excersize pages
        ///     depending on the content shown.
        /// </summary>
        private void btnExerciseButtonsHide()
        {
            // Arrows are shown for the selected topic unless its list has exactly one exercise. An
            // empty list still shows them, and a specialbtnId outside 0 to 3 leaves them as they
            // were. Example: specialbtnId 2 with three items in the third list shows both arrows;
            // with one item it hides them.
            switch (specialbtnId)
            {
                case 0:
                    if (lstCurrentPageLeftButton1Excersices.Count() == 1)
                    {
                        EnableDisableExersizeArrow(false);
                    }
                    else
                    {
                        EnableDisableExersizeArrow(true);
                    }

                    break;
                case 1:
                    if (lstCurrentPageLeftButton2Excersices.Count() == 1)
                    {
                        EnableDisableExersizeArrow(false);
                    }
                    else
                    {
                        EnableDisableExersizeArrow(true);
                    }

                    break;
                case 2:
                    if (lstCurrentPageLeftButton3Excersices.Count() == 1)
                    {
                        EnableDisableExersizeArrow(false);
                    }
                    else
                    {
                        EnableDisableExersizeArrow(true);
                    }

                    break;
                case 3:
                    if (lstCurrentPageLeftButton4Excersices.Count() == 1)
                    {
                        EnableDisableExersizeArrow(false);
                    }
                    else
                    {
                        EnableDisableExersizeArrow(true);
                    }

                    break;
            }
        }

        /// <summary>
        ///     Used to change the color of the Layout that contains the
        ///     excersize Web Views.
        /// </summary>
        private void ChangeExersiseContainerBackgroundColor(Color color)
        {
            // UpdateEspeciales1Page paints this container white and UpdateEspeciales3Page makes it
            // transparent.
            var exercIndiv1 =
                FindViewById<RelativeLayout>(Resource.Id.ContainerBackgroundExercises);

            exercIndiv1.SetBackgroundColor(color);
        }

        /// <summary>
        /// Used to Enable Disable Repaso Background
        /// </summary>
        private void EnableDisableRepasoBackground(bool offOn)
        {
            // true shows the Repaso background image; false sets it to Gone.
            var ImgRepasoBck = FindViewById<ImageView>(Resource.Id.ImgRepasoBackground);

            if (offOn)
            {
                ImgRepasoBck.Visibility = ViewStates.Visible;
            }
            else
            {
                ImgRepasoBck.Visibility = ViewStates.Gone;
            }

        }

        /// <summary>
        ///     Update the left buttons of the book in the Special Pages
        ///     section
        /// </summary>
        private void UpdateEspeciales1Page()
        {
            // Make Special images and links visible.
            var LinksUE1 = FindViewById<RelativeLayout>(Resource.Id.ItemsUE1Links);
            // Special page 1 turns on its own link and image panels, plus the exercise menu and
            // both arrow blockers. ExerciseMenu, ArrowBlocker1 and ArrowBlocker2 are activity
            // fields, so other methods work on these same views.
            LinksUE1.Visibility = ViewStates.Visible;

            var SpecialImagesUE1 = FindViewById<RelativeLayout>(Resource.Id.ImagesUE1Special);
            SpecialImagesUE1.Visibility = ViewStates.Visible;

            // Excersice Menu
            ExerciseMenu = FindViewById<RelativeLayout>(Resource.Id.ExerciseMenu);
            ExerciseMenu.Visibility = ViewStates.Visible;

            // Arrow Blockers
            ArrowBlocker1 = FindViewById<RelativeLayout>(Resource.Id.ArrowBlocker1);
            ArrowBlocker1.Visibility = ViewStates.Visible;
            ArrowBlocker2 = FindViewById<RelativeLayout>(Resource.Id.ArrowBlocker2);
            ArrowBlocker2.Visibility = ViewStates.Visible;

            // Next/Previous arrows
            PreviousExcersise = FindViewById<ImageView>(Resource.Id.PreviousRepasoArrow);
            // Both Repaso arrows start Gone here. Only HideRepasoExcersiseArrows(true) makes them
            // visible again, because its false branch only disables them.
            PreviousExcersise.Visibility = ViewStates.Gone;
            NextExcersise = FindViewById<ImageView>(Resource.Id.NextRepasoArrow);
            NextExcersise.Visibility = ViewStates.Gone;

            // The Repaso background is shown only when isSpecial2 is false.
            if (!isSpecial2)
            {
                EnableDisableRepasoBackground(true);
                isSpecial2 = false;
            }

            ShutoffMainScrollView(false);

            // Both Repaso lists are cleared before the split below, so exercises from an earlier
            // page do not pile up.
            lstRepasoExercises.Clear();
            lstRepasoSpecialSection.Clear();

            // Books whose location contains "/Cuadernos/" get the Repaso buttons and arrow
            // blockers without the Repaso border and icon; all other books get the reverse.
            if (MyBookMetadata.BookLocation.Contains("/Cuadernos/"))
            {
                EnableDisableBorderRepaso(false);
                EnableDisableRepasoIcon(false);
                EnableDisableRepasoButtons(true);
                EnableDisableArrowblockers(true);
                // The arrow state set in either branch is overwritten further down by the check on
                // the exercise count.
                HideRepasoExcersiseArrows(false);
            }
            else
            {
                EnableDisableBorderRepaso(true);
                EnableDisableRepasoIcon(true);
                EnableDisableRepasoButtons(false);
                EnableDisableArrowblockers(false);
                HideRepasoExcersiseArrows(true);
            }

            // Exercises with AssignmentCode 0 go to the Repaso list and those with 1 go to the
            // special section; any other code ends up in neither list.
            foreach (BookExercises lstData in lstCurrentPageBookExercises)
            {
                if (lstData.AssignmentCode == 0)
                {
                    lstRepasoExercises.Add(lstData);
                }
                else if (lstData.AssignmentCode == 1)
                {
                    lstRepasoSpecialSection.Add(lstData);
                }
            }

            ChangeExersiseContainerBackgroundColor(Color.ParseColor("#ffffff"));

            // The index is reset so that navigation starts at the first exercise, which is the one
            // loaded next.
            repasobtnIndex = 0;

            // The first exercise comes from the full page list, not from lstRepasoExercises, so it
            // is shown whatever its AssignmentCode. ElementAt(0) throws
            // ArgumentOutOfRangeException when the page has no exercises.
            LoadRepasoBookExcersices(
                    lstCurrentPageBookExercises.ElementAt(0));

            // Register methods for Next/Previous arrows
            PreviousExcersise = FindViewById<ImageView>(Resource.Id.PreviousRepasoArrow);
            NextExcersise = FindViewById<ImageView>(Resource.Id.NextRepasoArrow);

            if (!PreviousRepasoArrowBinded)
            {
                // These arrows run the Repaso click methods; the exercise arrows bound in
                // UpdateEspeciales3Page are different views with their own handlers.
                PreviousExcersise.Click += (c, d) => { btnRepasoExerciseBack_Click(); };
                PreviousRepasoArrowBinded = true;
            }
            if (!NextRepasoArrowBinded)
            {
                NextExcersise.Click += (c, d) => { btnRepasoxerciseNext_Click(); };
                NextRepasoArrowBinded = true;
            }

            // With more than one exercise, the arrows are made visible and enabled, and then
            // HidePreviousButton(false) runs. With one exercise they are only disabled, so they
            // stay Gone from the earlier step. Example: three exercises show both arrows, and one
            // exercise shows none.
            if (lstCurrentPageBookExercises.Count() > 1)
            {
                HideRepasoExcersiseArrows(true);
                HidePreviousButton(false);

            }
            else
            {
                HideRepasoExcersiseArrows(false);
            }

            LoadHeaderImage(currentPageStyleAssets.HeaderUri + 1);

        }
        /// <summary>
        /// true makes both Repaso arrows visible and enabled. false only disables them and leaves
        /// their visibility as it is, so an arrow that is already visible stays on screen but
        /// ignores taps.
        /// </summary>
        private void HideRepasoExcersiseArrows(bool onoff)
        {
            var NextExcersise = FindViewById<ImageView>(Resource.Id.NextRepasoArrow);
            var PreviousExcersise = FindViewById<ImageView>(Resource.Id.PreviousRepasoArrow);

            if (onoff)
            {
                NextExcersise.Visibility = ViewStates.Visible;
                PreviousExcersise.Visibility = ViewStates.Visible;
                NextExcersise.Enabled = true;
                PreviousExcersise.Enabled = true;
            }
            else
            {
                NextExcersise.Enabled = false;
                PreviousExcersise.Enabled = false;
            }
        }
        /// <summary>
        ///     Update the left buttons of the book in the Special Pages
        ///     section for 3
        /// </summary>
        private void UpdateEspeciales3Page()
        {

            // custom colors for UE3
            ChangeExersiseContainerBackgroundColor(Color.Transparent);

            // clean and reset the book buttons in the iles.
            HideBookExcersizeLayouts();
            // The tables and topic button colors are reset before any topic is chosen, so the
            // highlight applied below is the only one.
            SetOriginalColor();

            // Make the special images visible.
            var LinksUE3 = FindViewById<RelativeLayout>(Resource.Id.ImagesUE1Special);
            // The panel made visible is ImagesUE1Special, the same image panel that special page 1
            // shows.
            LinksUE3.Visibility = ViewStates.Visible;

            // Clear Journal and Left stackpanel
            UpdateLeftButtonContent();

            // get the main buttons of the page
            var ButtonTopic1 = FindViewById<Button>(Resource.Id.ButtonTopic1);
            var ButtonTopic2 = FindViewById<Button>(Resource.Id.ButtonTopic2);
            var ButtonTopic3 = FindViewById<Button>(Resource.Id.ButtonTopic3);
            var ButtonTopic4 = FindViewById<Button>(Resource.Id.ButtonTopic4);

            // Topic 1 is highlighted from the start to match the specialbtnId of 0 set next.
            ButtonTopic1.SetBackgroundColor(Color.ParseColor("#009EB1"));
            ButtonTopic1.SetTextColor(Color.ParseColor("#ffffff"));
            // specialbtnId must be set to 0 before btnExerciseButtonsHide and
            // DisplayBookExcersize, so that the arrows and the first exercise both come from the
            // first topic list. The first exercise is shown only when that list has items, as the
            // code below hides the button for an empty list.
            specialbtnId = 0;
            btnExerciseButtonsHide();
            // This display runs before the visibility checks below and is skipped when the first
            // topic list is empty.
            if (lstCurrentPageLeftButton1Excersices.Count() > 0)
            {
                DisplayBookExcersize(lstCurrentPageLeftButton1Excersices.ElementAt(0));
            }

            // The next and back handlers are attached only once for the life of the activity. The
            // flags stay set through later page updates, so these lines add nothing after the
            // first call.
            var btnExerciseNext = FindViewById<ImageView>(Resource.Id.NextExcersiseArrow);
            if (!nextExerciseBinded)
            {
                nextExerciseBinded = true;
                btnExerciseNext.Click += (c, d) => { btnSpecialPagesExerciseNext_Click(); };
            }

            var btnExerciseBack = FindViewById<ImageView>(Resource.Id.PreviousExcersiesArrow);
            if (!previousExersiseBinded)
            {
                previousExersiseBinded = true;
                btnExerciseBack.Click += (c, d) => { btnSpecialPagesExerciseBack_Click(); };
            }


            // all buttons are visible and can be hidden later.
            ButtonTopic1.Visibility = ViewStates.Visible;
            ButtonTopic2.Visibility = ViewStates.Visible;
            ButtonTopic3.Visibility = ViewStates.Visible;
            ButtonTopic4.Visibility = ViewStates.Visible;

            // Are there elements in the collection for the first table ?
            if (lstCurrentPageLeftButton1Excersices.Count() == 0)
            {
                // An empty list hides the button, so its handler, which calls ElementAt(0), cannot
                // be tapped on this page.
                ButtonTopic1.Visibility = ViewStates.Gone;
            }
            else
            {
                // The caption is the Title of the first exercise in that topic's list.
                ButtonTopic1.Text = lstCurrentPageLeftButton1Excersices.ElementAt(0).Title;

                if (!Button1Binded)
                {
                    Button1Binded = true;

                    // The handler is attached once, but it reads
                    // lstCurrentPageLeftButton1Excersices at tap time, so on a later page it shows
                    // that page's first exercise. ButtonTopic1 inside it is the view found on the
                    // first call.
                    ButtonTopic1.Click += (c, d) =>
                        {
                            CloseMenu();
                            // A tap selects the topic, resets specialbtnIndex to 0 and sets the
                            // arrows from that topic's count before it shows the topic's first
                            // exercise.
                            specialbtnId = 0;
                            specialbtnIndex = 0;
                            btnExerciseButtonsHide();
                            SetOriginalColor();
                            ButtonTopic1.SetBackgroundColor(Color.ParseColor("#009EB1"));
                            ButtonTopic1.SetTextColor(Color.ParseColor("#ffffff"));
                            DisplayBookExcersize(lstCurrentPageLeftButton1Excersices.ElementAt(0));
                        };
                }
            }

            // Are there elements in the collection for the second table ?
            if (lstCurrentPageLeftButton2Excersices.Count() == 0)
            {
                ButtonTopic2.Visibility = ViewStates.Gone;
            }
            else
            {
                ButtonTopic2.Text = lstCurrentPageLeftButton2Excersices.ElementAt(0).Title;
                if (!Button2Binded)
                {
                    Button2Binded = true;

                    // Same pattern as topic 1, with specialbtnId 1 and the second list.
                    ButtonTopic2.Click += (c, d) =>
                        {
                            CloseMenu();
                            specialbtnId = 1;
                            specialbtnIndex = 0;
                            SetOriginalColor();
                            btnExerciseButtonsHide();
                            ButtonTopic2.SetBackgroundColor(Color.ParseColor("#009EB1"));
                            ButtonTopic2.SetTextColor(Color.ParseColor("#ffffff"));
                            DisplayBookExcersize(lstCurrentPageLeftButton2Excersices.ElementAt(0));
                        };
                }
            }

            // Are there elements in the collection for the third table ?
            if (lstCurrentPageLeftButton3Excersices.Count() == 0)
            {
                ButtonTopic3.Visibility = ViewStates.Gone;
            }
            else
            {
                ButtonTopic3.Text = lstCurrentPageLeftButton3Excersices.ElementAt(0).Title;

                if (!Button3Binded)
                {
                    Button3Binded = true;

                    // Same pattern, with specialbtnId 2 and the third list.
                    ButtonTopic3.Click += (c, d) =>
                        {
                            CloseMenu();
                            specialbtnId = 2;
                            specialbtnIndex = 0;
                            btnExerciseButtonsHide();
                            SetOriginalColor();
                            ButtonTopic3.SetBackgroundColor(Color.ParseColor("#009EB1"));
                            ButtonTopic3.SetTextColor(Color.ParseColor("#ffffff"));
                            DisplayBookExcersize(lstCurrentPageLeftButton3Excersices.ElementAt(0));
                        };
                }

            }

            // Are there elements in the collection for the fourth table ?
            if (lstCurrentPageLeftButton4Excersices.Count() == 0)
            {
                ButtonTopic4.Visibility = ViewStates.Gone;
            }
            else
            {
                ButtonTopic4.Text = lstCurrentPageLeftButton4Excersices.ElementAt(0).Title;

                if (!Button4Binded)
                {
                    Button4Binded = true;

                    // Same pattern, with specialbtnId 3 and the fourth list.
                    ButtonTopic4.Click += (c, d) =>
                        {
                            CloseMenu();
                            specialbtnId = 3;
                            specialbtnIndex = 0;
                            btnExerciseButtonsHide();
                            SetOriginalColor();
                            ButtonTopic4.SetBackgroundColor(Color.ParseColor("#009EB1"));
                            ButtonTopic4.SetTextColor(Color.ParseColor("#ffffff"));
                            DisplayBookExcersize(lstCurrentPageLeftButton4Excersices.ElementAt(0));
                        };
                }

            }

            BindAccordion();
            EnableDisableExcersiseBUttons(true);

        }

        /// <summary>
        ///     Update the left buttons of the book in the Special Pages
        ///     section for 5
        /// </summary>
        private void UpdateEspeciales5Page()
        {
            // Make the UE5 Stackpanel visible
            var LinksUE5 = FindViewById<RelativeLayout>(Resource.Id.ImagesUE5Special);
            // Special page 5 shows one image from the page's first image entry, together with the
            // title and paragraph of the first content text.
            LinksUE5.Visibility = ViewStates.Visible;

            var Img = FindViewById<ImageView>(Resource.Id.UE5columnImg1);
            // The image view is made visible on every call, including later calls where the rest
            // of the setup is skipped.
            Img.Visibility = ViewStates.Visible;

            try
            {
                // ImgUri is resolved against the current page's Materia before it is decoded. Any
                // exception, including one from an empty image list, leaves bmp1 null, and
                // SetImageBitmap(null) then clears the image instead of failing.
                this.bmp1 = BitmapFactory.DecodeFile(this.parser.ParseForSearch(
                    this.lstCurrentPageImages.ElementAt(0).ImgUri,
                    this.currentPageSettings.Materia));
            }
            catch
            {
                this.bmp1 = null;
            }

            Img.SetImageBitmap(this.bmp1);

            // add the click event for the Image and load the gallery images.
            this.img1S5index = 0;

            // The UE5 flag lets the tap handler, title and text run on the first call only; later
            // calls refresh only the bitmap and reset img1S5index to 0. The handler reads
            // img1S5index when tapped, so the gallery opens at whatever index is current at that
            // moment.
            if (!this.UE5)
            {
                this.UE5 = true;

                Img.Click += (c, d) => { this.openGallery(this.img1S5index); };

                var Tittle = FindViewById<TextView>(Resource.Id.UE5Title);
                Tittle.Visibility = ViewStates.Visible;
                // The title and paragraph are resolved against the Materia of the first settings
                // entry and rendered as HTML. Unlike the image, these ElementAt(0) calls are
                // outside the try block, so an empty content or settings list throws.
                Tittle.TextFormatted = Android.Text.Html.FromHtml(
                    this.parser.ParseForSearch(
                        this.lstCurrentPageContentText.ElementAt(0).Title,
                        this.lstCurrentPageSettings.ElementAt(0).Materia));

                ChangeFontColorTitle(Tittle);

                var Extra = FindViewById<TextView>(Resource.Id.UE5TextExtra);
                Extra.Visibility = ViewStates.Visible;
                var text = this.parser.ParseForSearch(
                                this.lstCurrentPageContentText.ElementAt(0).ParagraphText,
                                this.lstCurrentPageSettings.ElementAt(0).Materia);
                Extra.TextFormatted = Android.Text.Html.FromHtml(text);
            }
        }
    }
}
