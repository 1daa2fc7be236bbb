/*
 * Shows and moves through a reading page's exercises, multimedia, pages and chapters, and toggles
 * the review ("repaso") views. UpdateLeftButtonContent and UpdateCurrentPageActivities sort
 * lstCurrentPageBookExercises and the page media into per-button and per-section lists. The
 * back/next handlers then step through those lists: specialbtnId and specialbtnIndex pick a
 * position in one of four left-button lists, and repasobtnIndex indexes the page's full exercise
 * list. LoadNextPage and LoadPreviousPage change currentPageNumber and, at a chapter edge, reload
 * a whole chapter file before redrawing. The Cuaderno methods pick notebook button images by
 * course and grade, and GetDrawable sizes inline HTML images.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;
using LorraRio;
using LorraRio.Books;
using LorraRio.Books.BookModels;
using System.Xml.Serialization;
using Java.Interop;
using System.Threading;
using Android.Graphics;
using Newtonsoft.Json;
using FlyOutMenu;
using ICSharpCode.SharpZipLib.Zip;
using Android.Text.Method;
using Android.Webkit;
using Android.Media;
using System.Timers;
using System.Threading.Tasks;
using System.Net.Http;
using System.Net.NetworkInformation;
using Android.Text;
using Android.Text.Style;
using Android.Graphics.Drawables;
using System.Xml.XPath;
using Android.Content.PM;
using Java.IO;

namespace IxveTor.Activities
{
    using FlyOutMenu;
    using String = System.String;
    using Task = System.Threading.Tasks.Task;
    using Thread = System.Threading.Thread;

    public partial class ReadParaCrecer : Activity, Html.IImageGetter
    {
        /// <summary>
        /// Fills the four left-button lists used on special pages, so it must run before the
        /// special back/next handlers read them.
        /// </summary>
        private void UpdateLeftButtonContent()
        {

            // The test is a substring match, so "Especiales 1" also passes; on any other page
            // style the four lists are left exactly as they were, old entries included.
            if (this.currentPageSettings.PageStyle.Contains("Especiales"))
            {
                // Clearing is skipped for a null list, but the Add calls below assume that any
                // list that gets a matching exercise already exists.
                if (this.lstCurrentPageLeftButton1Excersices != null)
                {
                    this.lstCurrentPageLeftButton1Excersices.Clear();
                }
                if (this.lstCurrentPageLeftButton2Excersices != null)
                {
                    this.lstCurrentPageLeftButton2Excersices.Clear();
                }
                if (this.lstCurrentPageLeftButton3Excersices != null)
                {
                    this.lstCurrentPageLeftButton3Excersices.Clear();
                }
                if (this.lstCurrentPageLeftButton4Excersices != null)
                {
                    this.lstCurrentPageLeftButton4Excersices.Clear();
                }

                // An AssignmentCode of 0 marks a left-button exercise, and Id 0 to 3 picks button
                // 1 to 4; for example, AssignmentCode 0 with Id 2 goes to the button 3 list. Other
                // codes or Ids are not added, and page order is kept, which is the order the
                // back/next handlers step in.
                foreach (var e in this.lstCurrentPageBookExercises)
                {
                    if (e.AssignmentCode == 0 && e.Id == 0)
                    {
                        this.lstCurrentPageLeftButton1Excersices.Add(e);

                    }
                    if (e.AssignmentCode == 0 && e.Id == 1)
                    {
                        this.lstCurrentPageLeftButton2Excersices.Add(e);

                    }
                    if (e.AssignmentCode == 0 && e.Id == 2)
                    {
                        this.lstCurrentPageLeftButton3Excersices.Add(e);

                    }
                    if (e.AssignmentCode == 0 && e.Id == 3)
                    {
                        this.lstCurrentPageLeftButton4Excersices.Add(e);

                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds every list in currentPageActivities from the current page's data, then
        /// refreshes its exercise counts.
        /// </summary>
        private void UpdateCurrentPageActivities()
        {
            // All target lists are cleared first, so entries from the previous page never carry
            // over.
            this.currentPageActivities.lstCurrentPageAudio.Clear();
            this.currentPageActivities.lstCurrentPageImages.Clear();
            this.currentPageActivities.lstCurrentPageLinks.Clear();
            this.currentPageActivities.lstCurrentPageSpecialSections.Clear();
            this.currentPageActivities.lstCurrentPageVideos.Clear();
            this.currentPageActivities.lstCurrentPageAccordionItem1Excersices.Clear();
            // Each page image is wrapped in a new MultimediaElement whose image, URL and preview
            // all take the same ImgUri. These wrapped images land ahead of any Image-type
            // multimedia added in the next loop.
            for (int i = 0; i < lstCurrentPageImages.Count(); i++)
            {

                MultimediaElement newMultimedia = new MultimediaElement()
                {
                    ImgUri = lstCurrentPageImages.ElementAt(i).ImgUri,
                    Type = (int)MultimediaType.Audio,
                    URL = lstCurrentPageImages.ElementAt(i).ImgUri,
                    UriPreview = lstCurrentPageImages.ElementAt(i).ImgUri,
                };

                this.currentPageActivities.lstCurrentPageImages.Add(newMultimedia);
            }
            for (int i = 0; i < lstCurrentPageMultimedia.Count(); i++)
            {
                // Routes each element by its integer Type; a Type that matches none of the four
                // cases is dropped.
                switch (lstCurrentPageMultimedia.ElementAt(i).Type)
                {
                    case (int)MultimediaType.Audio:
                        this.currentPageActivities.lstCurrentPageAudio.Add(lstCurrentPageMultimedia.ElementAt(i));
                        break;
                    case (int)MultimediaType.Video:
                        this.currentPageActivities.lstCurrentPageVideos.Add(lstCurrentPageMultimedia.ElementAt(i));
                        break;
                    case (int)MultimediaType.Image:
                        this.currentPageActivities.lstCurrentPageImages.Add(lstCurrentPageMultimedia.ElementAt(i));
                        break;
                    case (int)MultimediaType.Link:
                        this.currentPageActivities.lstCurrentPageLinks.Add(lstCurrentPageMultimedia.ElementAt(i));
                        break;
                    default:
                        break;

                }
            }
            // Only AssignmentCode 1 exercises are used here: Id 0 goes to accordion item 1 and Id
            // 1 to special sections, and any other Id is ignored.
            for (int i = 0; i < lstCurrentPageBookExercises.Count(); i++)
            {
                if (lstCurrentPageBookExercises.ElementAt(i).AssignmentCode == 1 && lstCurrentPageBookExercises.ElementAt(i).Id == 0)
                {
                    this.currentPageActivities.lstCurrentPageAccordionItem1Excersices.Add(lstCurrentPageBookExercises.ElementAt(i));
                }
                else if (lstCurrentPageBookExercises.ElementAt(i).AssignmentCode == 1 && lstCurrentPageBookExercises.ElementAt(i).Id == 1)
                {
                    this.currentPageActivities.lstCurrentPageSpecialSections.Add(lstCurrentPageBookExercises.ElementAt(i));
                }
            }

            // Runs after all lists are filled, so the preview counts match the new page.
            this.currentPageActivities.UpdateExcersicesNumberPreview();

        }
        /// <summary>
        /// True shows the review-done icon; false sets Gone, so the icon also gives up its layout
        /// space.
        /// </summary>
        private void EnableDisableRepasoIcon(bool onoff)
        {
            ImageView ivreload = FindViewById<ImageView>(Resource.Id.repasoDone);

            if (onoff)
            {
                ivreload.Visibility = ViewStates.Visible;
            }
            else
            {
                ivreload.Visibility = ViewStates.Gone;
            }
        }
        /// <summary>
        /// specialbtnId picks which of the four lists is being stepped, and any other value does
        /// nothing. The index only goes down while it is above 0, so the first exercise is a hard
        /// stop. For example, index 2 becomes 1, and the second exercise in that list is shown.
        /// </summary>
        private void btnSpecialPagesExerciseBack_Click()
        {
            switch (this.specialbtnId)
            {
                case 0:
                    if (this.specialbtnIndex > 0)
                    {
                        this.specialbtnIndex--;
                        DisplayBookExcersize(this.lstCurrentPageLeftButton1Excersices.ElementAt(this.specialbtnIndex));
                    }
                    break;
                case 1:
                    if (this.specialbtnIndex > 0)
                    {
                        this.specialbtnIndex--;
                        DisplayBookExcersize(this.lstCurrentPageLeftButton2Excersices.ElementAt(this.specialbtnIndex));
                    }
                    break;

                case 2:
                    if (this.specialbtnIndex > 0)
                    {
                        this.specialbtnIndex--;
                        DisplayBookExcersize(this.lstCurrentPageLeftButton3Excersices.ElementAt(this.specialbtnIndex));
                    }
                    break;

                case 3:
                    if (this.specialbtnIndex > 0)
                    {
                        this.specialbtnIndex--;
                        DisplayBookExcersize(this.lstCurrentPageLeftButton4Excersices.ElementAt(this.specialbtnIndex));
                    }
                    break;
            }
        }

        /// <summary>
        /// The index only goes up while it is below Count - 1. With 3 exercises, index 2 stays at
        /// 2. With an empty list, Count - 1 is -1, so nothing is shown.
        /// </summary>
        private void btnSpecialPagesExerciseNext_Click()
        {
            switch (this.specialbtnId)
            {
                case 0:
                    if (this.specialbtnIndex < this.lstCurrentPageLeftButton1Excersices.Count() - 1)
                    {
                        this.specialbtnIndex++;
                        DisplayBookExcersize(this.lstCurrentPageLeftButton1Excersices.ElementAt(this.specialbtnIndex));
                    }
                    break;
                case 1:
                    if (this.specialbtnIndex < this.lstCurrentPageLeftButton2Excersices.Count() - 1)
                    {
                        this.specialbtnIndex++;
                        DisplayBookExcersize(this.lstCurrentPageLeftButton2Excersices.ElementAt(this.specialbtnIndex));
                    }
                    break;
                case 2:
                    if (this.specialbtnIndex < this.lstCurrentPageLeftButton3Excersices.Count() - 1)
                    {
                        this.specialbtnIndex++;
                        DisplayBookExcersize(this.lstCurrentPageLeftButton3Excersices.ElementAt(this.specialbtnIndex));
                    }
                    break;
                case 3:
                    if (this.specialbtnIndex < this.lstCurrentPageLeftButton4Excersices.Count() - 1)
                    {
                        this.specialbtnIndex++;
                        DisplayBookExcersize(this.lstCurrentPageLeftButton4Excersices.ElementAt(this.specialbtnIndex));
                    }
                    break;
            }
        }

        /// <summary>
        /// Going back always leaves a later exercise, so Next is shown first. The index drops
        /// before the check, so from 0 it becomes -1 and nothing loads; a later Next then brings it
        /// back to 0 and loads the first exercise.
        /// </summary>
        private void btnRepasoExerciseBack_Click()
        {
            this.HideNextRepasoButton(true);
            this.repasobtnIndex = this.repasobtnIndex - 1;

            if (0 <= this.repasobtnIndex)
            {
                LoadRepasoBookExcersices(this.lstCurrentPageBookExercises.ElementAt(this.repasobtnIndex));
                // Previous is hidden once the first exercise is on screen.
                if (this.repasobtnIndex == 0)
                {
                    this.HidePreviousButton(false);
                }

            }
        }


        /// <summary>
        /// Stepping moves through all exercises on the page, not only repaso ones. When the last
        /// one is reached, Next is hidden.
        /// </summary>
        private void btnRepasoxerciseNext_Click()
        {
            // After moving forward there is always an earlier exercise, so Previous is shown.
            repasobtnIndex = repasobtnIndex + 1;
            this.HidePreviousButton(true);
            // Loads only while the new index is still inside the list, so an index past the end
            // loads nothing.
            if (this.lstCurrentPageBookExercises.Count() > this.repasobtnIndex)
            {
                LoadRepasoBookExcersices(this.lstCurrentPageBookExercises.ElementAt(this.repasobtnIndex));
            }

            // With 4 exercises, reaching index 3 hides Next. The check is for equality, so an
            // index already past the end does not change Next.
            if (this.lstCurrentPageBookExercises.Count() - 1 == this.repasobtnIndex)
            {
                this.HideNextRepasoButton(false);
            }


        }
        /// <summary>
        /// Despite the name, true makes the Next arrow visible and false hides it (Gone).
        /// </summary>
        private void HideNextRepasoButton(bool onoff)
        {
            ImageView btnRepasoExerciseNext = FindViewById<ImageView>(Resource.Id.NextRepasoArrow);

            if (onoff)
            {
                btnRepasoExerciseNext.Visibility = ViewStates.Visible;

            }
            else
            {
                btnRepasoExerciseNext.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Same inverted sense as HideNextRepasoButton: true shows the Previous arrow, false hides
        /// it.
        /// </summary>
        private void HidePreviousButton(bool onoff)
        {
            ImageView btnRepasoExerciseBack = FindViewById<ImageView>(Resource.Id.PreviousRepasoArrow);

            if (onoff)
            {
                btnRepasoExerciseBack.Visibility = ViewStates.Visible;
            }
            else
            {
                btnRepasoExerciseBack.Visibility = ViewStates.Gone;
            }
        }
        /// <summary>
        /// Copies each answer view's text into the exercise at the same index, so
        /// lstContestaAnswers must have at least as many entries as currentContestaExercise, in the
        /// same order.
        /// </summary>
        private void TransferAnswers()
        {
            for (int i = 0; i <= this.currentContestaExercise.Count() - 1; i++)
            {
                this.currentContestaExercise.ElementAt(i).ContestaParagraph = this.lstContestaAnswers.ElementAt(i).Text;

            }
        }

        /// <summary>
        /// Html.IImageGetter callback that treats source as a file path. InSampleSize 3 decodes the
        /// bitmap at about one third of each dimension, and the drawable's intrinsic size is then
        /// doubled before the width picks a scaling branch.
        /// </summary>
        public Drawable GetDrawable(string source)
        {

            var display = this.Resources.DisplayMetrics;
            var options = new BitmapFactory.Options();
            options.InSampleSize = 3;
            var drawable = new LevelListDrawable();
            var bitmap = BitmapFactory.DecodeFile(source, options);
            var drawablebm = new BitmapDrawable(Resources, bitmap);
            int imgWidth = drawablebm.IntrinsicWidth * 2;
            int imgHight = drawablebm.IntrinsicHeight * 2;
            // The bitmap is added only at level 0, which is a LevelListDrawable's default level,
            // so it is the image drawn.
            drawable.AddLevel(0, 0, drawablebm);
            // Small images keep the doubled size; for example, imgWidth 600 gives bounds 600 wide.
            if (imgWidth < 700)
            {
                drawable.SetBounds(0, 0, imgWidth, imgHight);
            }
            else if (imgWidth > 1366)
            {
                // Wide images are halved back; for example, imgWidth 2000 gives bounds 1000 wide.
                drawable.SetBounds(0, 0, imgWidth / 2, imgHight / 2);
            }
            else if (imgWidth == 1366 && (this.currentPageSettings.PageStyle == "Especiales 1"))
            {
                // Only exactly 1366 on an "Especiales 1" page lands here: 1366 / 1.7 = 803.53,
                // rounded to 804. Width 1366 on any other page style falls through to the last
                // branch.
                int tempWidth = (int)System.Math.Round((double)(imgWidth / 1.7));
                int tempHight = (int)System.Math.Round((double)(imgHight / 1.7));
                drawable.SetBounds(0, 0, tempWidth, tempHight);
            }
            else
            {
                // The remaining widths (700 to 1366) scale by screen density over 1.3; for
                // example, 1000 at density 2.0 gives 1000 * 2 / 1.3 = 1538.46, rounded to 1538.
                int tempWidth = (int)System.Math.Round((double)(imgWidth * display.Density / 1.3));
                int tempHight = (int)System.Math.Round((double)(imgHight * display.Density / 1.3));


                drawable.SetBounds(0, 0, tempWidth, tempHight);
            }

            // Html lays out the image at these bounds, not at the bitmap's pixel size.
            return drawable;
        }

        /// <summary>
        /// Shows or hides (Gone) all four border views together, so they can never be partly drawn.
        /// </summary>
        private void EnableDisableBorderRepaso(bool onoff)
        {
            View topBorder = FindViewById<View>(Resource.Id.topBorder);
            View bottomBorder = FindViewById<View>(Resource.Id.bottomBorder);
            View leftBorder = FindViewById<View>(Resource.Id.leftBorder);
            View rightBorder = FindViewById<View>(Resource.Id.rightBorder);
            if (onoff)
            {
                topBorder.Visibility = ViewStates.Visible;
                bottomBorder.Visibility = ViewStates.Visible;
                rightBorder.Visibility = ViewStates.Visible;
                leftBorder.Visibility = ViewStates.Visible;

            }
            else
            {
                topBorder.Visibility = ViewStates.Gone;
                bottomBorder.Visibility = ViewStates.Gone;
                rightBorder.Visibility = ViewStates.Gone;
                leftBorder.Visibility = ViewStates.Gone;
            }

        }

        /// <summary>
        /// Toggles the whole exercise menu container rather than each button.
        /// </summary>
        private void EnableDisableRepasoButtons(bool onoff)
        {
            if (onoff)
            {
                this.ExerciseMenu.Visibility = ViewStates.Visible;
            }
            else
            {
                this.ExerciseMenu.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// The blockers are looked up again on every call and stored in the fields, so after any
        /// call the fields point at the views in the current layout.
        /// </summary>
        private void EnableDisableArrowblockers(bool onoff)
        {
            ArrowBlocker1 = FindViewById<RelativeLayout>(Resource.Id.ArrowBlocker1);
            ArrowBlocker2 = FindViewById<RelativeLayout>(Resource.Id.ArrowBlocker2);
            if (onoff)
            {
                this.ArrowBlocker1.Visibility = ViewStates.Visible;
                this.ArrowBlocker2.Visibility = ViewStates.Visible;
            }
            else
            {
                this.ArrowBlocker1.Visibility = ViewStates.Gone;
                this.ArrowBlocker2.Visibility = ViewStates.Gone;
            }
        }
        /// <summary>
        /// Within a chapter this only moves one page ahead. On the last page it loads the next
        /// chapter, unless the page style is one of the listed standalone sections or this is
        /// already the last chapter; in those cases nothing happens.
        /// </summary>
        void LoadNextPage()
        {


            if (currentPageNumber < pageCount - 1)
            {
                currentPageNumber++;

                UpdateCurrentPage();
            }
            else
            {
                if (currentChapterNumber < NumberBookChapters && this.currentPageSettings.PageStyle != "Conjugacion de verbos" && this.currentPageSettings.PageStyle != "Al dia con la RAE" && this.currentPageSettings.PageStyle != "RAE" && this.currentPageSettings.PageStyle != "Mas lecturas" && this.currentPageSettings.PageStyle != "Mas lecturas (SUPERIOR)" && this.currentPageSettings.PageStyle != "Tecnica de estudio" && this.currentPageSettings.PageStyle != "T?cnicas de estudio")
                {
                    currentChapterNumber++;
                    // Chapter files are found by plain concatenation; for chapter 3 the path is
                    // BookLocation followed by "3.xml".
                    LoadXMLFile(MyBookMetadata.BookLocation + currentChapterNumber.ToString() + ".xml");
                    // The file-level lists are cleared after the new file is loaded and before the
                    // loaders below refill them, so no entries from the old chapter are mixed in.
                    lstFileContentText.Clear();
                    lstFileGlosary.Clear();
                    lstFileImages.Clear();
                    lstFilePageSettings.Clear();
                    lstFileBookExcersises.Clear();
                    lstFileRegContentBoxes.Clear();
                    lstFileSpContentBoxes.Clear();
                    lstFileMultimediaElements.Clear();

                    // The page is reset to 0 before the loaders run, so any per-page selection
                    // they make uses the new chapter's first page.
                    currentPageNumber = 0;
                    LoadPageSettingsFromXML();
                    LoadContentTextFromXML();
                    LoadRegularContentBoxesFromXML();
                    LoadSpecialContextBoxesFromXML();
                    LoadImagesFromXML();
                    LoadGlossaryFromXML();
                    LoadMultimediaElementsFromXML();
                    LoadTeacherFromXML();
                    LoadPageStyleAssetsFromXML();
                    LoadBookExcersicesFromXML();
                    // The page count is taken from the newly loaded page settings before the
                    // redraw.
                    this.pageCount = this.lstCurrentPageSettings.Count();
                    UpdateCurrentPage();
                }
            }

        }
        /// <summary>
        /// Moves back one page when the current page is inside the chapter and not the first. On
        /// the first page it loads the previous chapter, with no page-style check, and stops at
        /// chapter 1.
        /// </summary>
        void LoadPreviousPage()
        {
            if (currentPageNumber < pageCount && currentPageNumber > 0)
            {
                currentPageNumber--;

                UpdateCurrentPage();
            }
            else
            {
                if (currentChapterNumber > 1)
                {
                    currentChapterNumber--;
                    LoadXMLFile(MyBookMetadata.BookLocation + currentChapterNumber.ToString() + ".xml");
                    lstFileContentText.Clear();
                    lstFileGlosary.Clear();
                    lstFileImages.Clear();
                    lstFilePageSettings.Clear();
                    lstFileRegContentBoxes.Clear();
                    lstFileSpContentBoxes.Clear();
                    lstFileBookExcersises.Clear();
                    lstFileMultimediaElements.Clear();
                    LoadPageSettingsFromXML();
                    LoadContentTextFromXML();
                    LoadRegularContentBoxesFromXML();
                    LoadSpecialContextBoxesFromXML();
                    LoadImagesFromXML();
                    LoadGlossaryFromXML();
                    LoadMultimediaElementsFromXML();
                    LoadTeacherFromXML();
                    LoadPageStyleAssetsFromXML();
                    LoadBookExcersicesFromXML();
                    // pageCount has to be set before currentPageNumber, because the last page is
                    // pageCount - 1; for a 12-page chapter, that is page 11.
                    this.pageCount = this.lstCurrentPageSettings.Count();
                    currentPageNumber = pageCount - 1;

                    UpdateCurrentPage();
                }
            }

        }


        /// <summary>
        /// For these three courses, a VerifyGrade pass picks the kindergarten "on" image; otherwise
        /// it hands off to CuadernoGrado1a6ButtonOn, which calls VerifyGrade again. Other courses
        /// leave the image unchanged here.
        /// </summary>
        private void CuadernoKinderButtonOn(ImageView btnExercise)
        {
            switch (MyBookMetadata.Course)
            {
                case "Espanol":
                    if (VerifyGrade(MyBookMetadata.BookLocation))
                    {
                        btnExercise.SetImageResource(Resource.Drawable.cuaderno_kinder_quiere);

                    }
                    else
                    {
                        this.CuadernoGrado1a6ButtonOn(btnExercise);
                    }
                    break;
                case "Matematicas":
                    if (VerifyGrade(MyBookMetadata.BookLocation))
                    {
                        btnExercise.SetImageResource(Resource.Drawable.cuaderno_kinder_puedo);

                    }
                    else
                    {
                        this.CuadernoGrado1a6ButtonOn(btnExercise);
                    }
                    break;
                case "Ingles":
                    if (VerifyGrade(MyBookMetadata.BookLocation))
                    {
                        btnExercise.SetImageResource(Resource.Drawable.cuaderno_kinder_lindo);

                    }
                    else
                    {
                        this.CuadernoGrado1a6ButtonOn(btnExercise);
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// All three courses share the same kindergarten "off" image; when VerifyGrade fails, the
        /// choice is left to CuadernoGrado1a6ButtonOff.
        /// </summary>
        private void CuadernoKinderButtonOff(ImageView btnExercise)
        {
            switch (MyBookMetadata.Course)
            {
                case "Espanol":
                    if (VerifyGrade(MyBookMetadata.BookLocation))
                    {
                        btnExercise.SetImageResource(Resource.Drawable.cuaderno_kinder_1_off);

                    }
                    else
                    {
                        this.CuadernoGrado1a6ButtonOff(btnExercise);
                    }
                    break;
                case "Matematicas":
                    if (VerifyGrade(MyBookMetadata.BookLocation))
                    {
                        btnExercise.SetImageResource(Resource.Drawable.cuaderno_kinder_1_off);

                    }
                    else
                    {
                        this.CuadernoGrado1a6ButtonOff(btnExercise);
                    }
                    break;
                case "Ingles":
                    if (VerifyGrade(MyBookMetadata.BookLocation))
                    {
                        btnExercise.SetImageResource(Resource.Drawable.cuaderno_kinder_1_off);

                    }
                    else
                    {
                        this.CuadernoGrado1a6ButtonOff(btnExercise);
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Each of the five courses has two "on" images: the _2 image when VerifyGrade passes and
        /// the _1 image otherwise. An unlisted course leaves the image as it was.
        /// </summary>
        private void CuadernoGrado1a6ButtonOn(ImageView btnExercise)
        {
            switch (MyBookMetadata.Course)
            {
                case "Espanol":
                    if (VerifyGrade(MyBookMetadata.BookLocation))
                    {
                        btnExercise.SetImageResource(Resource.Drawable.cuaderno_grado1a6_palabras_2);
                    }
                    else
                    {
                        btnExercise.SetImageResource(Resource.Drawable.cuaderno_grado1a6_palabras_1);

                    }
                    break;
                case "Ciencias":
                    if (VerifyGrade(MyBookMetadata.BookLocation))
                    {
                        btnExercise.SetImageResource(Resource.Drawable.cuaderno_exprecso_ciencia_2);
                    }
                    else
                    {
                        btnExercise.SetImageResource(Resource.Drawable.cuaderno_exprecso_ciencia_1);

                    }
                    break;
                case "Matematicas":
                    if (VerifyGrade(MyBookMetadata.BookLocation))
                    {
                        btnExercise.SetImageResource(Resource.Drawable.cuaderno_grado1a6_numeros_2);
                    }
                    else
                    {
                        btnExercise.SetImageResource(Resource.Drawable.cuaderno_grado1a6_numeros_1);

                    }
                    break;
                case "Ingles":
                    if (VerifyGrade(MyBookMetadata.BookLocation))
                    {
                        btnExercise.SetImageResource(Resource.Drawable.cuaderno_exprecso_english_2);
                    }
                    else
                    {
                        btnExercise.SetImageResource(Resource.Drawable.cuaderno_exprecso_english_1);
                    }
                    break;
                case "Estudios Sociales":
                    if (VerifyGrade(MyBookMetadata.BookLocation))
                    {
                        btnExercise.SetImageResource(Resource.Drawable.cuaderno_exprecso_estudios_sociales_2);
                    }
                    else
                    {
                        btnExercise.SetImageResource(Resource.Drawable.cuaderno_exprecso_estudios_sociales_1);
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Every listed course uses the same pair of "off" images, and only VerifyGrade chooses
        /// between _2 and _1.
        /// </summary>
        private void CuadernoGrado1a6ButtonOff(ImageView btnExercise)
        {
            switch (MyBookMetadata.Course)
            {
                case "Espanol":
                    if (VerifyGrade(MyBookMetadata.BookLocation))
                    {
                        btnExercise.SetImageResource(Resource.Drawable.cuaderno_exprecso_espanol_off_2);
                    }
                    else
                    {
                        btnExercise.SetImageResource(Resource.Drawable.cuaderno_exprecso_espanol_off_1);
                    }
                    break;
                case "Ciencias":
                    if (VerifyGrade(MyBookMetadata.BookLocation))
                    {
                        btnExercise.SetImageResource(Resource.Drawable.cuaderno_exprecso_espanol_off_2);
                    }
                    else
                    {
                        btnExercise.SetImageResource(Resource.Drawable.cuaderno_exprecso_espanol_off_1);
                    }
                    break;
                case "Matematicas":
                    if (VerifyGrade(MyBookMetadata.BookLocation))
                    {
                        btnExercise.SetImageResource(Resource.Drawable.cuaderno_exprecso_espanol_off_2);
                    }
                    else
                    {
                        btnExercise.SetImageResource(Resource.Drawable.cuaderno_exprecso_espanol_off_1);
                    }
                    break;
                case "Ingles":
                    if (VerifyGrade(MyBookMetadata.BookLocation))
                    {
                        btnExercise.SetImageResource(Resource.Drawable.cuaderno_exprecso_espanol_off_2);
                    }
                    else
                    {
                        btnExercise.SetImageResource(Resource.Drawable.cuaderno_exprecso_espanol_off_1);
                    }
                    break;
                case "Estudios Sociales":
                    if (VerifyGrade(MyBookMetadata.BookLocation))
                    {
                        btnExercise.SetImageResource(Resource.Drawable.cuaderno_exprecso_espanol_off_2);
                    }
                    else
                    {
                        btnExercise.SetImageResource(Resource.Drawable.cuaderno_exprecso_espanol_off_1);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Closes the fly-out menu by setting Opened to false, whatever its current state.
        /// </summary>
        private void CloseMenu()
        {
            FlyOutContainer flyOut = FindViewById<FlyOutContainer>(Resource.Id.FlyOut);
            bool isOpen = flyOut.Opened;
            flyOut.Opened = false;
        }

        /// <summary>
        /// The size is set in scaled pixels (Sp), so the user's system font scale also applies. It
        /// reads currentPageStyleAssets, which must be loaded before this is called.
        /// </summary>
        private void ChangeFontSize(TextView text){

            text.SetTextSize(global::Android.Util.ComplexUnitType.Sp, (float)this.currentPageStyleAssets.DefaultFontSize); 
        }

        /// <summary>
        /// The title color comes from the page style's ColorT1, turned into a color value by
        /// SetFontColor.
        /// </summary>
        private void ChangeFontColorTitle(TextView myTextView) {
            myTextView.SetTextColor(SetFontColor(this.currentPageStyleAssets.ColorT1));
        }
    }
}
