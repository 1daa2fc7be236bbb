/*
 * Drives the reader screen's teacher-guide panels, its flyout menu and the loading of per-page
 * settings from XML. maestroBtncontrol gives each section button a click handler that shows or
 * hides its matching text view, and btnMaestrogone hides every button, text and divider line at
 * once. AddMenuFunctionality wires the flyout buttons so that each acts only while the flyout is
 * open, and OnOptionsItemSelected opens or closes that flyout. LoadXMLFile stores a page document
 * in xdoc, and LoadPageSettingsFromXML builds lstCurrentPageSettings from it, so the load must
 * come first.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.IO;
using System.Xml.Linq;
using LorraRio.Books.BookModels;
using IxveTor.Classes;

namespace IxveTor.Activities
{
    public partial class ReadParaCrecer : Activity, global::Android.Text.Html.IImageGetter
    {
        /// <summary>
        /// Subscribes one toggle handler to each of the twelve section buttons, from StandardBtn to
        /// AnswerBtn, each paired with the text view of the same prefix. No flag is stored: each
        /// click decides from the text view's current Visibility. Call this once per set of views,
        /// because a second call adds a second handler to every button. Each click would then show
        /// and immediately hide the text, so nothing would appear to change.
        /// </summary>
        public void maestroBtncontrol() {
            StandardBtn.Click += delegate 
            {
                // Only Gone counts as hidden here. A text view left Invisible goes to the else
                // branch, so the first click makes it Gone instead of showing it.
                if (StandardTxt.Visibility == ViewStates.Gone)
                {
                    // The highlighted look is a Rgb(194, 33, 38) background with white text, and
                    // it is paired with the text being shown. The else branch restores a
                    // transparent background and black text.
                    StandardBtn.SetBackgroundColor(Android.Graphics.Color.Rgb(194, 33, 38));
                    StandardBtn.SetTextColor(Android.Graphics.Color.White);
                    StandardTxt.Visibility = ViewStates.Visible;
                }
                else
                {
                    StandardBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
                    StandardBtn.SetTextColor(Android.Graphics.Color.Black);
                    StandardTxt.Visibility = ViewStates.Gone;
                }
            };

            ConceptBtn.Click += delegate {
                if (ConceptTxt.Visibility == ViewStates.Gone)
                {
                    ConceptBtn.SetBackgroundColor(Android.Graphics.Color.Rgb(194, 33, 38));
                    ConceptBtn.SetTextColor(Android.Graphics.Color.White);
                    ConceptTxt.Visibility = ViewStates.Visible;
                }
                else
                {
                    ConceptBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
                    ConceptBtn.SetTextColor(Android.Graphics.Color.Black);
                    ConceptTxt.Visibility = ViewStates.Gone;
                }
            };

            InitialBtn.Click += delegate {
                if (InitialTxt.Visibility == ViewStates.Gone)
                {
                    InitialBtn.SetBackgroundColor(Android.Graphics.Color.Rgb(194, 33, 38));
                    InitialBtn.SetTextColor(Android.Graphics.Color.White);
                    InitialTxt.Visibility = ViewStates.Visible;
                }
                else
                {
                    InitialBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
                    InitialBtn.SetTextColor(Android.Graphics.Color.Black);
                    InitialTxt.Visibility = ViewStates.Gone;
                }
            };

            DevelopBtn.Click += delegate {
                if (DevelopTxt.Visibility == ViewStates.Gone)
                {
                    DevelopBtn.SetBackgroundColor(Android.Graphics.Color.Rgb(194, 33, 38));
                    DevelopBtn.SetTextColor(Android.Graphics.Color.White);
                    DevelopTxt.Visibility = ViewStates.Visible;
                }
                else
                {
                    DevelopBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
                    DevelopBtn.SetTextColor(Android.Graphics.Color.Black);
                    DevelopTxt.Visibility = ViewStates.Gone;
                }
            };

            FinalBtn.Click += delegate {
                if (FinalTxt.Visibility == ViewStates.Gone)
                {
                    FinalBtn.SetBackgroundColor(Android.Graphics.Color.Rgb(194, 33, 38));
                    FinalBtn.SetTextColor(Android.Graphics.Color.White);
                    FinalTxt.Visibility = ViewStates.Visible;
                }
                else
                {
                    FinalBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
                    FinalBtn.SetTextColor(Android.Graphics.Color.Black);
                    FinalTxt.Visibility = ViewStates.Gone;
                }
            };

            // The objectivesBtn, ThinkBtn, TeacherInfoBtn and ErrorsBtn handlers set the text
            // colour before the background when hiding. Both values are set within the same click,
            // so the result is the same as in the other handlers.
            objectivesBtn.Click += delegate {
                if (objectivesTxt.Visibility == ViewStates.Gone)
                {
                    objectivesBtn.SetBackgroundColor(Android.Graphics.Color.Rgb(194, 33, 38));
                    objectivesBtn.SetTextColor(Android.Graphics.Color.White);
                    objectivesTxt.Visibility = ViewStates.Visible;
                }
                else
                {
                    objectivesBtn.SetTextColor(Android.Graphics.Color.Black);
                    objectivesBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
                    objectivesTxt.Visibility = ViewStates.Gone;
                }
            };

            ThinkBtn.Click += delegate {
                if (ThinkTxt.Visibility == ViewStates.Gone)
                {
                    ThinkBtn.SetBackgroundColor(Android.Graphics.Color.Rgb(194, 33, 38));
                    ThinkBtn.SetTextColor(Android.Graphics.Color.White);
                    ThinkTxt.Visibility = ViewStates.Visible;
                }
                else
                {
                    ThinkBtn.SetTextColor(Android.Graphics.Color.Black);
                    ThinkBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
                    ThinkTxt.Visibility = ViewStates.Gone;
                }
            };

            TeacherInfoBtn.Click += delegate {
                if (TeacherInfoTxt.Visibility == ViewStates.Gone)
                {
                    TeacherInfoBtn.SetBackgroundColor(Android.Graphics.Color.Rgb(194, 33, 38));
                    TeacherInfoBtn.SetTextColor(Android.Graphics.Color.White);
                    TeacherInfoTxt.Visibility = ViewStates.Visible;
                }
                else
                {
                    TeacherInfoBtn.SetTextColor(Android.Graphics.Color.Black);
                    TeacherInfoBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
                    TeacherInfoTxt.Visibility = ViewStates.Gone;
                }
            };
            // ErrorsBtn follows the same Gone-based toggle as every other pair, so highlighting
            // and text visibility stay in step as long as only these handlers change them.
            ErrorsBtn.Click += delegate
            {
                if (ErrorsTxt.Visibility == ViewStates.Gone)
                {
                    ErrorsBtn.SetBackgroundColor(Android.Graphics.Color.Rgb(194, 33, 38));
                    ErrorsBtn.SetTextColor(Android.Graphics.Color.White);
                    ErrorsTxt.Visibility = ViewStates.Visible;
                }
                else
                {
                    ErrorsBtn.SetTextColor(Android.Graphics.Color.Black);
                    ErrorsBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
                    ErrorsTxt.Visibility = ViewStates.Gone;
                }
            };

            DiversityBtn.Click += delegate {
                if (DiversityTxt.Visibility == ViewStates.Gone)
                {
                    DiversityBtn.SetBackgroundColor(Android.Graphics.Color.Rgb(194, 33, 38));
                    DiversityBtn.SetTextColor(Android.Graphics.Color.White);
                    DiversityTxt.Visibility = ViewStates.Visible;
                }
                else
                {
                    DiversityBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
                    DiversityBtn.SetTextColor(Android.Graphics.Color.Black);
                    DiversityTxt.Visibility = ViewStates.Gone;
                }
            };

            ResSecBtn.Click += delegate {
                if (ResSecTxt.Visibility == ViewStates.Gone)
                {
                    ResSecBtn.SetBackgroundColor(Android.Graphics.Color.Rgb(194, 33, 38));
                    ResSecBtn.SetTextColor(Android.Graphics.Color.White);
                    ResSecTxt.Visibility = ViewStates.Visible;
                }
                else
                {
                    ResSecBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
                    ResSecBtn.SetTextColor(Android.Graphics.Color.Black);
                    ResSecTxt.Visibility = ViewStates.Gone;
                }
            };

            // AnswerBtn is the last of the twelve pairs that btnMaestrogone also hides, so a new
            // pair needs a handler here and a line there.
            AnswerBtn.Click += delegate {
                if (AnswerTxt.Visibility == ViewStates.Gone)
                {
                    AnswerBtn.SetBackgroundColor(Android.Graphics.Color.Rgb(194, 33, 38));
                    AnswerBtn.SetTextColor(Android.Graphics.Color.White);
                    AnswerTxt.Visibility = ViewStates.Visible;
                }
                else
                {
                    AnswerBtn.SetBackgroundColor(Android.Graphics.Color.Transparent);
                    AnswerBtn.SetTextColor(Android.Graphics.Color.Black);
                    AnswerTxt.Visibility = ViewStates.Gone;
                }
            };
        }

        /// <summary>
        /// Collapses the whole teacher-guide area by setting Gone, which frees the layout space, on
        /// the twelve buttons, their twelve text views and the eleven Linea dividers. Button
        /// colours are not reset. A button that was highlighted keeps its red background if it is
        /// made visible again. Because its text is now Gone, its next click shows the text and
        /// keeps the highlight, so the toggle logic still works.
        /// </summary>
        public void btnMaestrogone() {

            StandardBtn.Visibility = ViewStates.Gone;
            ConceptBtn.Visibility = ViewStates.Gone;
            InitialBtn.Visibility = ViewStates.Gone;
            DevelopBtn.Visibility = ViewStates.Gone;
            FinalBtn.Visibility = ViewStates.Gone;
            objectivesBtn.Visibility = ViewStates.Gone;
            ThinkBtn.Visibility = ViewStates.Gone;
            TeacherInfoBtn.Visibility = ViewStates.Gone;
            ErrorsBtn.Visibility = ViewStates.Gone;
            DiversityBtn.Visibility = ViewStates.Gone;
            ResSecBtn.Visibility = ViewStates.Gone;
            AnswerBtn.Visibility = ViewStates.Gone;

            StandardTxt.Visibility = ViewStates.Gone;
            ConceptTxt.Visibility = ViewStates.Gone;
            InitialTxt.Visibility = ViewStates.Gone;
            DevelopTxt.Visibility = ViewStates.Gone;
            FinalTxt.Visibility = ViewStates.Gone;
            objectivesTxt.Visibility = ViewStates.Gone;
            ThinkTxt.Visibility = ViewStates.Gone;
            TeacherInfoTxt.Visibility = ViewStates.Gone;
            ErrorsTxt.Visibility = ViewStates.Gone;
            DiversityTxt.Visibility = ViewStates.Gone;
            ResSecTxt.Visibility = ViewStates.Gone;
            AnswerTxt.Visibility = ViewStates.Gone;

            Linea1.Visibility = ViewStates.Gone;
            Linea2.Visibility = ViewStates.Gone;
            Linea3.Visibility = ViewStates.Gone;
            Linea4.Visibility = ViewStates.Gone;
            Linea5.Visibility = ViewStates.Gone;
            Linea6.Visibility = ViewStates.Gone;
            Linea7.Visibility = ViewStates.Gone;
            Linea8.Visibility = ViewStates.Gone;
            Linea9.Visibility = ViewStates.Gone;
            Linea10.Visibility = ViewStates.Gone;
            Linea11.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Shows both the main scroll view and the individual bottom bar when onoff is true, and
        /// hides both with Gone when it is false. The views are looked up on every call, so no
        /// field has to be kept in sync. If either id is missing from the current layout,
        /// FindViewById returns null and the assignment throws.
        /// </summary>
        void ShutoffMainScrollView(Boolean onoff) {
            ScrollView ScrollDisplay = FindViewById<ScrollView>(Resource.Id.Mainscroll);
            RelativeLayout RelativeBottonBar = FindViewById<RelativeLayout>(Resource.Id.RelativeBottonBarIndividual);
            if (onoff)
            {
                ScrollDisplay.Visibility = ViewStates.Visible;
                RelativeBottonBar.Visibility = ViewStates.Visible;
            }
            else
            {
                ScrollDisplay.Visibility = ViewStates.Gone;
                RelativeBottonBar.Visibility = ViewStates.Gone;
            }
        }
        /// <summary>
        /// Sets up the flyout menu buttons. Each handler looks up the FlyOut container at click
        /// time and does nothing unless it is Opened, so taps on the menu while it is closed are
        /// ignored. The default background drawable of each button is removed so that the buttons
        /// draw flat over the menu.
        /// </summary>
        void AddMenuFunctionality()
        {
            Button btnCancelar = FindViewById<Button>(Resource.Id.btnCancelar);
            btnCancelar.Click += delegate
            {
                FlyOutMenu.FlyOutContainer flyOut = this.FindViewById<FlyOutMenu.FlyOutContainer>(Resource.Id.FlyOut);
                if (flyOut.Opened)
                {
                    // Finish ends this activity, and control returns to whichever activity is
                    // beneath it in the back stack.
                    Finish();
                }

            };

            btnCancelar.SetBackgroundDrawable(null);
            Button btnMail = FindViewById<Button>(Resource.Id.btnMail);
            btnMail.Click += delegate
            {
                FlyOutMenu.FlyOutContainer flyOut = this.FindViewById<FlyOutMenu.FlyOutContainer>(Resource.Id.FlyOut);
                if (flyOut.Opened)
                {
                    // Builds a bare SEND intent with the message/rfc822 type and no recipient,
                    // subject or body extras. Finish only schedules this activity to close, so
                    // both StartActivity calls below still run.
                    Intent cancelar = new Intent();
                    cancelar.SetAction("android.intent.action.SEND");
                    cancelar.SetType("message/rfc822");
                    Finish();
                    // Intent here is the activity's own launching intent, so the reader is started
                    // again with the same data. The send intent is then started on top of it.
                    StartActivity(Intent);
                    StartActivity(cancelar);
                }
            };

            btnMail.SetBackgroundDrawable(null);
            Button btnPreferences = FindViewById<Button>(Resource.Id.btnPreferences);
            btnPreferences.Click += delegate {
                FlyOutMenu.FlyOutContainer flyOut = this.FindViewById<FlyOutMenu.FlyOutContainer>(Resource.Id.FlyOut);
                if (flyOut.Opened)
                {
                    // The Preferences, Info, Correo and search buttons all show the same short
                    // toast and have no other effect.
                    Toast.MakeText(this, "Coming Soon", ToastLength.Short).Show();
                }

            };

            btnPreferences.SetBackgroundDrawable(null);
            Button btnInfo = FindViewById<Button>(Resource.Id.btnInfo);
            btnInfo.Click += delegate {
                FlyOutMenu.FlyOutContainer flyOut = this.FindViewById<FlyOutMenu.FlyOutContainer>(Resource.Id.FlyOut);
                if (flyOut.Opened)
                {
                    Toast.MakeText(this, "Coming Soon", ToastLength.Short).Show();
                }
            };

            btnInfo.SetBackgroundDrawable(null);
            Button btnCorreo = FindViewById<Button>(Resource.Id.btnCorreo);
            btnCorreo.SetBackgroundDrawable(null);
            btnCorreo.Click += delegate {
                FlyOutMenu.FlyOutContainer flyOut = this.FindViewById<FlyOutMenu.FlyOutContainer>(Resource.Id.FlyOut);
                if (flyOut.Opened)
                {
                    Toast.MakeText(this, "Coming Soon", ToastLength.Short).Show();
                }


            };
            Button btnFloatSearch = FindViewById<Button>(Resource.Id.Btnsearch);
            btnFloatSearch.SetBackgroundDrawable(null);
            btnFloatSearch.Click += delegate
            {
                FlyOutMenu.FlyOutContainer flyOut = this.FindViewById<FlyOutMenu.FlyOutContainer>(Resource.Id.FlyOut);
                if (flyOut.Opened)
                {
                    Toast.MakeText(this, "Coming Soon", ToastLength.Short).Show();
                }
            };
            Button btnLogout = FindViewById<Button>(Resource.Id.Btnlogout);
            // Logout and the bottom shadow are not used on this screen, so they are hidden with
            // Gone rather than given handlers.
            btnLogout.Visibility = ViewStates.Gone;
            ImageView bottomshadow = FindViewById<ImageView>(Resource.Id.bottomshadow);
            bottomshadow.Visibility = ViewStates.Gone;
        }
        
        /// <summary>
        /// Any options item, whatever its id, flips the flyout's AnimatedOpened state, so the same
        /// item both opens and closes the menu. The base result is returned unchanged.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            FlyOutMenu.FlyOutContainer flyOut = this.FindViewById<FlyOutMenu.FlyOutContainer>(Resource.Id.FlyOut);
            flyOut.AnimatedOpened = !flyOut.AnimatedOpened;
            return base.OnOptionsItemSelected(item);
        }
        /// <summary>
        /// Resolves a page file path and loads it into xdoc, replacing any earlier document only if
        /// the load succeeds. The file name, minus ".xml", must parse as an integer, or int.Parse
        /// throws a FormatException. For ".../Esp/7.xml", f is "7.xml" and the index is 7, so the
        /// path becomes ".../Para Crecer/Esp/07.xml". For ".../Esp/12.xml", no padding is added.
        /// </summary>
        void LoadXMLFile(String uri) {
            // The uri is first passed through parser.ParseForSearch with an empty second argument,
            // and every step below works on the value it returns.
            uri = parser.ParseForSearch(uri, string.Empty);
            string f = Path.GetFileName(uri);
            // Replace removes every ".xml" in the name, not only the trailing one. For plain
            // numeric names such as "12.xml", the result is just the number.
            string fileWithoutExtension = f.Replace(".xml", string.Empty);
            int indexNumberPage = int.Parse(fileWithoutExtension);
            string path = string.Empty;
            // Indexes 0 to 9 get one leading zero. A name that is already padded, such as
            // "07.xml", parses as 7 and becomes "007.xml", so callers are expected to pass
            // unpadded names.
            if (indexNumberPage <= 9)
            {
                string newName = "0" + f;
                // uri.Replace swaps every occurrence of f in the whole path, not just the final
                // segment.
                path = uri.Replace(f, newName);
            }
            else {
                path = uri;
            }
            // Inserts the "Para Crecer" folder in front of every "/Esp/" segment unless the path
            // already contains "/Para Crecer/". A path with neither segment is loaded as it is.
            if (!path.Contains("/Para Crecer/")){
                path = path.Replace("/Esp/", "/Para Crecer/Esp/");
            }
            // XDocument.Load throws if the file is missing or the XML is malformed. In that case
            // xdoc keeps its previous document.
            xdoc = XDocument.Load(path);
        }
        /// <summary>
        /// Maps every PageSettings element anywhere in xdoc to one BookSettings, passing sixteen
        /// child values in a fixed order that must match the BookSettings constructor. A document
        /// with no PageSettings gives an empty sequence. The query is deferred: Descendants is
        /// bound to the document held in xdoc now, but the objects are built only when
        /// lstCurrentPageSettings is enumerated, and new ones are built on each enumeration. If any
        /// named child element is absent, Element returns null and reading Value throws at
        /// enumeration time, not here.
        /// </summary>
        void LoadPageSettingsFromXML()
        {
            lstCurrentPageSettings = from Pages in xdoc.Descendants("PageSettings")
                                     select new BookSettings(Pages.Element("BookName").Value,
                                                            Pages.Element("PageTitle").Value,
                                                            Pages.Element("TitleLetter").Value,
                                                            Pages.Element("Epigraph").Value,
                                                            Pages.Element("FundamentoPedagogico").Value,
                                                            Pages.Element("DigitalPageNumber").Value,
                                                            Pages.Element("TextbookPageStart").Value,
                                                            Pages.Element("TextbookPageEnd").Value,
                                                            Pages.Element("Chapter").Value,
                                                            Pages.Element("Grado").Value,
                                                            Pages.Element("Materia").Value,
                                                            Pages.Element("ContentType").Value,
                                                            Pages.Element("PageStyle").Value,
                                                            Pages.Element("NumberImages").Value,
                                                            Pages.Element("NumberTitles").Value,
                                                            Pages.Element("NumberGlosaryWords").Value);
        }
    }
}
