/*
 * Configures the reading page for the current book page: it shows or hides the accordion buttons
 * based on what the page holds, fills the pop-up layouts with exercise content, and sets the
 * header image, scroll margin and chapter label. BindAccordion reads the page's special sections,
 * images and glossary, and attaches each click handler only once, guarded by a flag, so calling it
 * again on a page change does not stack handlers. The pop-up methods hide the pop-up layouts first
 * and then reveal only the one that matches the exercise style or type. Content and image paths
 * pass through the parser with the first page setting's Materia before they are decoded or
 * rendered. LoadHeaderImage keeps the header bitmap in a field and recycles the previous one
 * before loading the next.
 */
using System;
using System.Dynamic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Android.Webkit;
using Android.Graphics;
using Java.Lang;

using LorraRio.Models;
using LorraRio.Books.BookModels;
using IxveTor.Classes;

namespace IxveTor.Activities
{
    public partial class ReadParaCrecer : Activity, Html.IImageGetter
    {
        //AccordionBotones
        void BindAccordion()
        {
            // Buttons and pop-up layouts are reset before visibility is worked out again from the
            // current page's data, so nothing carries over from the previous page.
            ResetAccordionButtons();
            HidePopUpLayouts();
            RelativeLayout accobtnvisor = FindViewById<RelativeLayout>(Resource.Id.accbtnvisor);
            accobtnvisor.Visibility = ViewStates.Visible;
            RelativeLayout accobtnbellasartes = FindViewById<RelativeLayout>(Resource.Id.accobtnbellasartes);
            // if there is no arts section, hide the button or show otherwise
            if (currentPageActivities.lstCurrentPageSpecialSections.Count() == 0)
            {
                accobtnbellasartes.Visibility = ViewStates.Gone;
            }
            else
            {
                accobtnbellasartes.Visibility = ViewStates.Visible;
                // The handler is attached once, but it reads currentPageActivities when clicked,
                // so it always opens the first special section of whichever page is current at
                // that moment.
                if (!bellasartesbinded)
                {
                    bellasartesbinded = true;
                    accobtnbellasartes.Click += delegate
                    {
                        ChangePopUpFrameColor(this.ARGBPopUpColor(this.currentPageStyleAssets.SpecialBoxColor));
                        MakePopUpvisible();
                        // HidePopUpLayouts runs before PopUpButtonExcersiseAccordion, which makes
                        // layoutpopuparte visible again, so the art layout is the one left
                        // showing.
                        HidePopUpLayouts();
                        PopUpButtonExcersiseAccordion(this.currentPageActivities.lstCurrentPageSpecialSections.ElementAt(0));
                    };
                }
            }
            // The list is expected to have at least one entry, because ElementAt(0) throws on an
            // empty sequence. An empty ImgUri in the first entry is the marker for a page without
            // photos.
            RelativeLayout accobtnfotos = FindViewById<RelativeLayout>(Resource.Id.accobtnfotos);
            // if there is no image, hide the button altogether
            if (lstCurrentPageImages.ElementAt(0).ImgUri == string.Empty)
            {
                accobtnfotos.Visibility = ViewStates.Gone;
            }
            else
            {
                accobtnfotos.Visibility = ViewStates.Visible;
                if (!imagebuttonAccordionBinded)
                {
                    imagebuttonAccordionBinded = true;
                    accobtnfotos.Click += delegate
                    {
                        // The gallery always opens at the first image when started from the
                        // accordion. img2st2index is set first so the gallery and later navigation
                        // share that starting index.
                        img2st2index = 0;
                        openGallery(img2st2index);
                    };
                }
            }
            // The button is hidden only when the glossary holds exactly one entry and that entry
            // has an empty word. An empty list gives Count() == 0, which skips the hide branch, so
            // the button is shown.
            RelativeLayout accobtnvocabulario = FindViewById<RelativeLayout>(Resource.Id.accobtnvocabulario);
            // if there is no phrase, hide the button altogether
            if (lstCurrentPageGlosary.Count() == 1 && lstCurrentPageGlosary.ElementAt(0).GlosaryWord == string.Empty)
            {
                accobtnvocabulario.Visibility = ViewStates.Gone;
            }
            else
            {
                accobtnvocabulario.Visibility = ViewStates.Visible;
                if (!vocabbuttonBinded)
                {
                    vocabbuttonBinded = true;
                    // A named handler is used here instead of an anonymous delegate like the other
                    // buttons.
                    accobtnvocabulario.Click += AccobtnvocabularioClick;
                }
            }
        }

        /// <summary>
        /// Fills the art pop-up for a special section. For SpecialContentBox.Style "0", "1" or "4"
        /// it shows layoutpopuparte with the HTML paragraph, two images and the box title. Any
        /// other style only sets the dialog title.
        /// </summary>
        void PopUpButtonExcersiseAccordion(BookExercises myExercise)
        {
            TextView title = FindViewById<TextView>(Resource.Id.dialogtitle02);
            title.Text = myExercise.Title;
            switch (myExercise.SpecialContentBox.Style)
            {
                case "1":
                case "0":
                case "4":
                    RelativeLayout optionLayout1 = FindViewById<RelativeLayout>(Resource.Id.layoutpopuparte);
                    optionLayout1.Visibility = ViewStates.Visible;
                    TextView dialogparagraph = FindViewById<TextView>(Resource.Id.dialogparagraph01);
                    // Passing this as the image getter lets img tags in the paragraph be resolved
                    // through the activity's Html.IImageGetter implementation.
                    dialogparagraph.TextFormatted = Html.FromHtml(parser.ParseForSearch(myExercise.SpecialContentBox.ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia), this, null);
                    ImageView specImage1 = FindViewById<ImageView>(Resource.Id.specialContentImage01);
                    ImageView specImage2 = FindViewById<ImageView>(Resource.Id.sectionImageVew);
                    // BitmapFactory.DecodeFile returns null when the file cannot be decoded, and
                    // SetImageBitmap(null) then leaves the image view empty.
                    Bitmap specBitmap1 = BitmapFactory.DecodeFile(parser.ParseForSearch(myExercise.SpecialContentBox.ImgUri1, lstCurrentPageSettings.ElementAt(0).Materia));
                    Bitmap specBitmap2 = BitmapFactory.DecodeFile(parser.ParseForSearch(myExercise.exerciseImageURL, lstCurrentPageSettings.ElementAt(0).Materia));
                    specImage1.SetImageBitmap(specBitmap1);
                    specImage2.SetImageBitmap(specBitmap2);
                    TextView imagetitle = FindViewById<TextView>(Resource.Id.dialogimagetitle02);
                    imagetitle.Text = myExercise.SpecialContentBox.Title;
                    ChangePopUpFrameColor(this.ARGBPopUpColor(this.currentPageStyleAssets.SpecialBoxColor));
                    break;
            }
        }

        void SetChapterNumber()
        {
            TextView chapterNumber = FindViewById<TextView>(Resource.Id.chapterNumberLabel);
            chapterNumber.Text = currentPageSettings.ChapterNumber;
        }

        /// <summary>
        /// Passing false uses Gone rather than Invisible, so the exercise selector takes no layout
        /// space.
        /// </summary>
        void EnableDisableExcersiseBUttons(bool onoff)
        {
            LinearLayout excersiseLayout = FindViewById<LinearLayout>(Resource.Id.SelectLayout);
            if (onoff) excersiseLayout.Visibility = ViewStates.Visible;
            else excersiseLayout.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Sets the scroll view to fill its parent, with a top offset in pixels chosen by page
        /// style: 210 for "Especiales 3", 0 for the opening styles, and 140 otherwise.
        /// </summary>
        void ChangeScrollViewMargin()
        {
            ScrollView myScrollview = FindViewById<ScrollView>(Resource.Id.myScrollview);
            RelativeLayout.LayoutParams scrollviewMarginParams = new RelativeLayout.LayoutParams(-1, -1);
            TextView globalNumber = FindViewById<TextView>(Resource.Id.globalnumberlabel);
            TextView globalLabel = FindViewById<TextView>(Resource.Id.globallabel);
            // Opening pages, cover pages and backcover oages (para crecer)
            if (currentPageSettings.PageStyle == "Especiales 3")
            {
                scrollviewMarginParams.SetMargins(0, 210, 0, 0);
                myScrollview.LayoutParameters = scrollviewMarginParams;
            }
            else if (currentPageSettings.PageStyle == "Apertura" || currentPageSettings.PageStyle == "Apertura 1" || currentPageSettings.PageStyle == "Apertura 2" || currentPageSettings.PageStyle == "Apertura 3")
            {
                scrollviewMarginParams.SetMargins(0, 0, 0, 0);
                myScrollview.LayoutParameters = scrollviewMarginParams;
                globalNumber.Visibility = ViewStates.Gone;
                globalLabel.Visibility = ViewStates.Gone;
            }
            else
            {
                scrollviewMarginParams.SetMargins(0, 140, 0, 0);
                myScrollview.LayoutParameters = scrollviewMarginParams;
            }
        }

        void ResetScrollView()
        {
            ScrollView myScrollview = FindViewById<ScrollView>(Resource.Id.myScrollview);
            myScrollview.ScrollTo(0, 0);
        }

        /// <summary>
        /// The header path is derived from the book location. For example, with i = 3 and
        /// BookLocation ".../XML/", the path becomes ".../Assets/1/Headers/3.png" before it is
        /// parsed with the current Materia.
        /// </summary>
        void LoadHeaderImage(int i)
        {

            BitmapFactory.Options options = new BitmapFactory.Options();
            options.InSampleSize = 2;
            ImageView myImage = FindViewById<ImageView>(Resource.Id.mypicture);
            string path = MyBookMetadata.BookLocation.Replace("/XML/", "/Assets/") + "1/Headers/" + i.ToString() + ".png";
            path = parser.ParseForSearch(path, lstCurrentPageSettings.ElementAt(0).Materia);
            if(bmpHeader != null)
            {
                // The previous header bitmap is recycled to release its pixel memory before the
                // field is replaced.
                bmpHeader.Recycle();
            }
            try
            {
                // If decoding throws, bmpHeader becomes null, and the chosen image view is cleared
                // below.
                bmpHeader = BitmapFactory.DecodeFile(path);
            }
            catch
            {
                bmpHeader = null;
            }
            // Any style containing "Apertura" sends the header to the full cover image and hides
            // the regular header view.
            if (currentPageSettings.PageStyle.Contains("Apertura"))
            {
                ImageView coverImage = FindViewById<ImageView>(Resource.Id.imageviewcover);
                coverImage.SetImageBitmap(bmpHeader);
                myImage.Visibility = ViewStates.Gone;
            }
            else
            {
                myImage.Visibility = ViewStates.Visible;
                myImage.SetImageBitmap(bmpHeader);
            }

        }

        /// <summary>
        /// Builds the exercise pop-up according to myExercise.Type. Type -1 shows the special
        /// layout, and type 4 builds the Para crecer answer layout. The other listed types only set
        /// the title.
        /// </summary>
        void LoadPopUpExercise(BookExercises myExercise)
        {
            HidePopUpLayouts();

            TextView titleTv = FindViewById<TextView>(Resource.Id.dialogtitle02);
            titleTv.Text = myExercise.Title;
            titleTv.SetTypeface(RegularFont, 0);

            switch (myExercise.Type)
            {
                case -1:
                    RelativeLayout especialLayout = FindViewById<RelativeLayout>(Resource.Id.layoutpopupespecial);
                    especialLayout.Visibility = ViewStates.Visible;
                    string especialParagraph = parser.ParseForSearch(myExercise.SpecialContentBox.ParagraphText, lstCurrentPageSettings.ElementAt(0).Materia);
                    // The one-argument FromHtml overload is used here, so the activity's image
                    // getter is not consulted for this paragraph.
                    especialLayout.FindViewById<TextView>(Resource.Id.especialparagraph).TextFormatted = Html.FromHtml(especialParagraph);
                    ImageView especialImage = FindViewById<ImageView>(Resource.Id.especialimage);
                    string especialImagePath = parser.ParseForSearch(myExercise.SpecialContentBox.ImgUri2, lstCurrentPageSettings.ElementAt(0).Materia);
                    Bitmap especialBitmap = BitmapFactory.DecodeFile(especialImagePath);
                    especialImage.SetImageBitmap(especialBitmap);
                    break;
                case 0:
                    break;
                case 1:
                    break;
                case 2:
                    break;
                case 3:
                    break;
                case 4:
                    // Para crecer layout has an image and a mini activity
                    string imagePath = parser.ParseForParaCrecer(myExercise.SpecialContentBox.ImgUri1, null);
                    // The image path is parsed with ParseForParaCrecer rather than ParseForSearch,
                    // and accents are then stripped from the path before it is decoded.
                    imagePath = myParser.RemoveAccents(imagePath);
                    BitmapFactory.Options options = new BitmapFactory.Options();
                    options.InSampleSize = 2;
                    Bitmap specialBitmap = BitmapFactory.DecodeFile(imagePath);
                    ImageView specialImage = FindViewById<ImageView>(Resource.Id.parctrecimage);
                    specialImage.SetImageBitmap(specialBitmap);

                    TextView paraCrecerTitle = FindViewById<TextView>(Resource.Id.dialogtitle);
                    paraCrecerTitle.Text = myExercise.Title;
                    paraCrecerTitle.SetTypeface(RegularFont, 0);

                    RelativeLayout paraCrecerLayout = FindViewById<RelativeLayout>(Resource.Id.layoutpopupcontesta);
                    paraCrecerLayout.Visibility = ViewStates.Visible;
                    LinearLayout paraCrerLayout = FindViewById<LinearLayout>(Resource.Id.contestalayout);
                    // The dynamic question views and the answer list are cleared together, so they
                    // only reflect the exercise being loaded.
                    paraCrerLayout.RemoveAllViews();
                    lstContestaAnswers.Clear();
                    currentContestaExercise = myExercise.ContestaExerciseList;

                    TextView paraCrecerParagraph = FindViewById<TextView>(Resource.Id.paracrecetextview);
                    paraCrecerParagraph.SetTypeface(RegularFont, 0);
                    string richParagraph = myExercise.SpecialContentBox.ParagraphText;
                    richParagraph = parser.ParseForSearch(richParagraph, lstCurrentPageSettings.ElementAt(0).Materia);
                    paraCrecerParagraph.TextFormatted = Html.FromHtml(richParagraph, this, null);

                    // Each question adds a TextView and then an EditText in the same pass. Because
                    // of this, lstContestaAnswers[i] corresponds to the i-th entry of
                    // currentContestaExercise.
                    foreach (ContestaExercise oc in myExercise.ContestaExerciseList)
                    {
                        TextView myTextView = new TextView(this);
                        EditText myEdittext = new EditText(this);
                        // Answer fields get a light gray background so they stand out from the
                        // question text.
                        myEdittext.SetBackgroundColor(Android.Graphics.Color.ParseColor("#D1D2D4"));
                        myTextView.SetTypeface(RegularFont, 0);
                        myTextView.Text = oc.ExcersiceNumber + " " + oc.ContestaQuestion;
                        myTextView.SetTextSize(ComplexUnitType.Sp, 24);
                        myTextView.SetTextIsSelectable(true);
                        myTextView.LongClickable = true;
                        myTextView.Focusable = true;
                        myEdittext.SetTextSize(ComplexUnitType.Sp, 24);
                        // Each answer field is prefilled with the exercise's ContestaParagraph
                        // text, which the user can edit or select.
                        myEdittext.Text = oc.ContestaParagraph;
                        myEdittext.SetTextIsSelectable(true);
                        myEdittext.LongClickable = true;
                        myEdittext.Focusable = true;
                        paraCrerLayout.AddView(myTextView);
                        paraCrerLayout.AddView(myEdittext);
                        lstContestaAnswers.Add(myEdittext);
                    }
                    break;
                case 5:
                    break;
            }
        }

    }
}
