/*
 * Part of the reading activity that maps numeric font-color codes to opaque colors, keeps a nested
 * container of observable collections for one page column's media and exercises, frees up to four
 * bitmap fields, and builds the vocabulary popup. The popup handler hides one popup control and
 * shows the glossary scroll view. It recolors and reveals the frame, then rebuilds the glossary
 * list from lstCurrentPageGlosary, one HTML-formatted entry per word. When a definition embeds an
 * image tag, the handler also adds an image view below the text. Bitmaps decoded here go into the
 * shared bmp2 field, which RecycleImageBitmaps later releases, so the two methods share that
 * state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Android.Graphics;
using Android.OS;
using Android.Text.Method;
using System.Xml.Linq;
using LorraRio.Books.BookModels;
using LorraRio.Models;
using Android.Views.Animations;

using LorraRio.Helpers;

using Java.IO;
using Java.Util;
using Android.Media;
using Android.Util;



using IxveTor.Classes;
using Android.Text.Style;
using Java.Net;

using Android.Provider;
using Android.Preferences;
using Android.Database;

using Android.Net;
using Newtonsoft.Json;
using System.Net.Http;
using System.Runtime.Serialization.Json;
using FormUrlEncodedContent = System.Net.Http.FormUrlEncodedContent;

using Android.Text;
using Java.Lang;

namespace IxveTor.Activities
{
    public partial class ReadParaCrecer : Android.App.Activity, Android.Text.Html.IImageGetter
    {
        /// <summary>
        /// Plain int auto-property, not assigned in the code shown, so it reads 0 until something
        /// sets it; it is separate from the framework's layout constants of the same name.
        /// </summary>
        public int FILL_PARENT
        {
            get;
            set;
        }

        public int WRAP_CONTENT
        {
            get;
            set;
        }

        /// <summary>
        /// Looks up a FontColorsEnum code and returns a fully opaque color, for example Darkblue
        /// gives Argb(255, 0, 74, 143); Green and LayoutGreen give the same value, and Black and
        /// the default branch both give pure black.
        /// </summary>
        private Android.Graphics.Color SetFontColor(int c)
        {
            switch (c)
            {
                case (int)MyParserEnum.FontColorsEnum.Darkred:
                    return Android.Graphics.Color.Argb(255, 194, 33, 38);
                case (int)MyParserEnum.FontColorsEnum.Darkblue:
                    return Android.Graphics.Color.Argb(255, 0, 74, 143);
                case (int)MyParserEnum.FontColorsEnum.Orange:
                    return Android.Graphics.Color.Argb(255, 247, 143, 30);
                case (int)MyParserEnum.FontColorsEnum.Green:
                    return Android.Graphics.Color.Argb(255, 159, 200, 59);
                case (int)MyParserEnum.FontColorsEnum.Purple:
                    return Android.Graphics.Color.Argb(255, 142, 55, 146);
                case (int)MyParserEnum.FontColorsEnum.Lightblue:
                    return Android.Graphics.Color.Argb(255, 0, 174, 239);
                case (int)MyParserEnum.FontColorsEnum.Black:
                    return Android.Graphics.Color.Argb(255, 0, 0, 0);
                case (int)MyParserEnum.FontColorsEnum.Lightgray:
                    return Android.Graphics.Color.Argb(255, 240, 240, 240);
                case (int)MyParserEnum.FontColorsEnum.Gray:
                    return Android.Graphics.Color.Argb(255, 140, 140, 140);
                case (int)MyParserEnum.FontColorsEnum.White:
                    return Android.Graphics.Color.Argb(255, 255, 255, 255);
                case (int)MyParserEnum.FontColorsEnum.Yellow:
                    return Android.Graphics.Color.Argb(255, 255, 196, 37);
                case (int)MyParserEnum.FontColorsEnum.Fuchsia:
                    return Android.Graphics.Color.Argb(255, 205, 18, 140);
                case (int)MyParserEnum.FontColorsEnum.LightGreen:
                    return Android.Graphics.Color.Argb(255, 136, 193, 82);
                case (int)MyParserEnum.FontColorsEnum.GreenDark:
                    return Android.Graphics.Color.Argb(255, 0, 111, 69);
                case (int)MyParserEnum.FontColorsEnum.LayoutGreen:
                    return Android.Graphics.Color.Argb(255, 159, 200, 59);
                case (int)MyParserEnum.FontColorsEnum.Turquoise:
                    return Android.Graphics.Color.Argb(255, 0, 158, 177);
                case (int)MyParserEnum.FontColorsEnum.LayoutRed:
                    return Android.Graphics.Color.Argb(255, 234, 37, 46);
                case (int)MyParserEnum.FontColorsEnum.UnidadPurple:
                    return Android.Graphics.Color.Argb(255, 106, 74, 154);
                case (int)MyParserEnum.FontColorsEnum.UnidadPurpleDark:
                    return Android.Graphics.Color.Argb(255, 160, 101, 167);
                case (int)MyParserEnum.FontColorsEnum.UnidadOrange:
                    return Android.Graphics.Color.Argb(255, 230, 90, 91);
                case (int)MyParserEnum.FontColorsEnum.UnidadPurpleLight:
                    return Android.Graphics.Color.Argb(255, 141, 59, 144);
                case (int)MyParserEnum.FontColorsEnum.UnidadBlue:
                    return Android.Graphics.Color.Argb(255, 37, 64, 143);
                // Any code that no case matches, including values outside the enum, falls back to
                // opaque black rather than throwing.
                default:
                    return Android.Graphics.Color.Argb(255, 0, 0, 0);
            }
        }


        /// <summary>
        /// Groups the current page's videos, images, links, audio, special sections and accordion
        /// exercises as observable collections so bound views see additions and removals.
        /// </summary>
        public class ActivitiesColumnParaCrecer
        {
            public class AperturaTopicItem
            {
                public string TopicName
                {
                    get;
                    set;
                }

                public string TopicNumber
                {
                    get;
                    set;
                }
            }

            /// <summary>
            /// Creates every collection except lstCurrentPageAccordionItem2Exercises, which stays
            /// null until a caller assigns it, so code reading that list must assign it first.
            /// </summary>
            public ActivitiesColumnParaCrecer()
            {
                lstCurrentPageAudio = new ObservableCollection<LorraRio.Books.BookModels.MultimediaElement>();
                lstCurrentPageImages = new ObservableCollection<LorraRio.Books.BookModels.MultimediaElement>();
                lstCurrentPageLinks = new ObservableCollection<LorraRio.Books.BookModels.MultimediaElement>();
                lstCurrentPageSpecialSections = new ObservableCollection<LorraRio.Books.BookModels.BookExercises>();
                lstCurrentPageVideos = new ObservableCollection<LorraRio.Books.BookModels.MultimediaElement>();
                lstCurrentPageAccordionItem1Excersices = new ObservableCollection<LorraRio.Books.BookModels.BookExercises>();
                lstExcersicesPreviewNumber = new ObservableCollection<string>();
            }

            public ObservableCollection<LorraRio.Books.BookModels.MultimediaElement> lstCurrentPageVideos
            {
                get;
                set;
            }

            public ObservableCollection<LorraRio.Books.BookModels.MultimediaElement> lstCurrentPageImages
            {
                get;
                set;
            }

            public ObservableCollection<LorraRio.Books.BookModels.MultimediaElement> lstCurrentPageLinks
            {
                get;
                set;
            }

            public ObservableCollection<LorraRio.Books.BookModels.MultimediaElement> lstCurrentPageAudio
            {
                get;
                set;
            }

            public ObservableCollection<LorraRio.Books.BookModels.BookExercises> lstCurrentPageAccordionItem1Excersices
            {
                get;
                set;
            }

            public ObservableCollection<LorraRio.Books.BookModels.BookExercises> lstCurrentPageAccordionItem2Exercises
            {
                get;
                set;
            }

            /// <summary>
            /// Holds one-based number labels as strings for the exercises in
            /// lstCurrentPageAccordionItem1Excersices; UpdateExcersicesNumberPreview keeps it
            /// filled.
            /// </summary>
            public ObservableCollection<string> lstExcersicesPreviewNumber
            {
                get;
                set;
            }

            public ObservableCollection<LorraRio.Books.BookModels.BookExercises> lstCurrentPageSpecialSections
            {
                get;
                set;
            }

            /// <summary>
            /// Rebuilds the labels from the current exercise count; clearing first means repeated
            /// calls don't pile up duplicates, and three exercises yield "1", "2", "3" while an
            /// empty list leaves the labels empty.
            /// </summary>
            public void UpdateExcersicesNumberPreview()
            {
                lstExcersicesPreviewNumber.Clear();

                for (int i = 0; i < lstCurrentPageAccordionItem1Excersices.Count(); i++)
                {
                    lstExcersicesPreviewNumber.Add((i + 1).ToString());
                }
            }
        }

        /// <summary>
        /// Releases the native pixel memory of each bitmap field that has been set; the null checks
        /// skip fields never assigned, and the fields keep their references afterwards.
        /// </summary>
        private void RecycleImageBitmaps()
        {
            if (bmp != null)
            {
                bmp.Recycle();
            }

            if (bmp2 != null)
            {
                bmp2.Recycle();
            }

            if (bmp3 != null)
            {
                bmp3.Recycle();
            }

            if (bmp4 != null)
            {
                bmp4.Recycle();
            }
        }


        /// <summary>
        /// Ignores the view it is given and always opens the gallery at index 0.
        /// </summary>
        private void TestViewEventGallery(View v)
        {
            openGallery(0);
        }


        /// <summary>
        /// Click handler for the vocabulary button: it switches the shared popup into glossary mode
        /// and fills it with the current page's terms.
        /// </summary>
        void AccobtnvocabularioClick(object c, EventArgs d)
        {
            // Hides the other popup content so that only the glossary scroll view shows inside the
            // frame.
            RelativeLayout GloosaryPopUpControl = FindViewById<RelativeLayout>(Resource.Id.GloosaryPopUpControl);
            GloosaryPopUpControl.Visibility = ViewStates.Invisible;

            ScrollView GlosaryScrollView = FindViewById<ScrollView>(Resource.Id.GloosaryScrollView);
            GlosaryScrollView.Visibility = ViewStates.Visible;

            // The frame takes the current page style's special box color before the popup becomes
            // visible.
            ChangePopUpFrameColor(ARGBPopUpColor(currentPageStyleAssets.SpecialBoxColor));
            MakePopUpvisible();

            LinearLayout GloosaryList = FindViewById<LinearLayout>(Resource.Id.GloosaryLinearLayout);
            // Clearing the list first means a second click shows the glossary once instead of
            // appending a second copy.
            GloosaryList.RemoveAllViews();


            TextView tvHeaderGlosary = FindViewById<TextView>(Resource.Id.GlosaryHeader);
            tvHeaderGlosary.Text = "Vocabulario"; 

            // Only a word exactly equal to the empty string is skipped; every other entry becomes
            // a text view followed by a spacer.
            foreach (var glossaryItem in lstCurrentPageGlosary)
            {
                if (glossaryItem.GlosaryWord != string.Empty)
                {
                    // Wraps the word in a font tag colored by the book's course and appends the
                    // definition after ParseForSearch processes it with the first page setting's
                    // Materia; ElementAt(0) throws if lstCurrentPageSettings is empty.
                    string texttoShow = "<font color='" + parser.DetermineColorByCourse(MyBookMetadata.Course) + "'>" + glossaryItem.GlosaryWord + "</font> : " + parser.ParseForSearch(glossaryItem.Definition, lstCurrentPageSettings.ElementAt(0).Materia);

                    View v = new View(this);
                    TextView tvGlossaryItem = new TextView(this);
                    tvGlossaryItem.SetTypeface(RegularFont, TypefaceStyle.Normal);
                    // Entries use 24 sp text and are made selectable, long-clickable and focusable
                    // so the reader can select and copy definitions.
                    tvGlossaryItem.SetTextSize(ComplexUnitType.Sp, 24);
                    tvGlossaryItem.SetTextIsSelectable(true);
                    tvGlossaryItem.LongClickable = true;
                    tvGlossaryItem.Focusable = true;
                   
                    // White spacer, full width and 40 pixels tall, placed after each entry to
                    // separate it from the next.
                    v.LayoutParameters = new Android.Views.ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, 40);
                    v.SetBackgroundColor(Color.ParseColor("#FFFFFF"));

                    // A definition may embed an image as "<img src='path'></img>"; only the first
                    // such tag is taken out and shown.
                    if (texttoShow.Contains("<img src='"))
                    {
                        Android.Util.DisplayMetrics displayMetrics = Resources.DisplayMetrics;

                        RelativeLayout relativeLayout = new RelativeLayout(this);

                        // The path runs from just after "<img src='" to the start of "'></img>";
                        // for "a <img src='/x/y.png'></img> b" the start is 12 and the end 20,
                        // giving "/x/y.png"; if the closing marker is missing, IndexOf returns -1
                        // and Substring throws.
                        int imgStartPosition = texttoShow.IndexOf("<img src='") + "<img src='".Length;
                        int imgEndPosition = texttoShow.IndexOf("'></img>");

                        string relPath = texttoShow.Substring(imgStartPosition, imgEndPosition - imgStartPosition); 

                        // The extracted text is used directly as a file path; each image entry
                        // overwrites bmp2, so RecycleImageBitmaps reaches only the last bitmap
                        // decoded.
                        bmp2 = BitmapFactory.DecodeFile(relPath);
                        Drawable drawable = new BitmapDrawable(Resources, bmp2);
                        
                        int imgwidth = drawable.IntrinsicWidth;
                        int imgHeight = drawable.IntrinsicHeight;

                        ImageView MyImageView = new ImageView(this);

                        relativeLayout.AddView(MyImageView);
                        MyImageView.SetImageBitmap(bmp2);
                        
                        // Cuts the whole tag out so Html.FromHtml doesn't render it; in the
                        // example it removes 26 characters from index 2, that is (20 + 8) − 2,
                        // leaving "a  b".
                        texttoShow = texttoShow.Remove(imgStartPosition - "<img src='".Length, (imgEndPosition + "'></img>".Length) - (imgStartPosition - "<img src='".Length));
                        tvGlossaryItem.TextFormatted = Android.Text.Html.FromHtml(texttoShow);
                        // The order is text, spacer, then image, so the picture appears below its
                        // definition's separator.
                        GloosaryList.AddView(tvGlossaryItem);
                        GloosaryList.AddView(v);
                        GloosaryList.AddView(relativeLayout);
                    }
                    else
                    {
                        // Without an image tag the entry is just the formatted text and its
                        // spacer.
                        tvGlossaryItem.TextFormatted = Android.Text.Html.FromHtml(texttoShow);
                        GloosaryList.AddView(tvGlossaryItem);
                        GloosaryList.AddView(v);
                    }

                }
            }
        }
    }
}
