/*
 * Keeps a list of user profiles, lets the user pick one to open the book list, and can add one by
 * signing in online through a dialog. OnCreate reads Profiles.xml into the static lstProfiles, and
 * BindSpinner shows the list in a spinner whose reported position is kept in selectedProfile,
 * which the enter and delete actions use. The dialog's search button calls GetServer, which awaits
 * webServiceRequest. That method builds a Profile from the JSON reply and its base64 XML book
 * metadata, appends it to lstProfiles, and pairs each reachable cover URL with a local folder.
 * DownloadCover then blocks the buttons, downloads those covers, saves the profiles and rebinds
 * the spinner. Static fields are shared between activity instances and survive reloadActivity;
 * instance fields do not.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Http;
using System.IO;
using System.Text;
using System.Dynamic;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;
using System.Xml.Serialization;
using System.Xml.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.OS;

using Newtonsoft.Json.Linq;

using ICSharpCode.SharpZipLib.Zip;
using LorraRio.Models;
using LorraRio.Books.BookModels;
using IxveTor.Classes;
using Appracatappra.ActionComponents.DownloadManager;

namespace IxveTor
{
	/// <summary>
	/// Registered as the launcher activity and held in landscape, turning either way up as the
	/// sensor reports.
	/// </summary>
	[Activity(Label = "ValreTra", MainLauncher = true, Icon = "@drawable/ic192", Theme="@style/myTheme", ScreenOrientation=ScreenOrientation.SensorLandscape) ]
	public class Activity1 : Activity
	{
		/// <summary>
		/// Replaced with a newly inflated layout on every abrirPopUp call; the dialog's button
		/// handlers read the user and password fields from it at click time, so they always see the
		/// latest dialog.
		/// </summary>
		private View PopUp;
		private Button btnListView;
		private Button btnCrearPerfil;
		private Button btnAcceder;
		private Button btnBuscarPerfil;
		private Button btnBorrarPerfil;
		private Button btnEntrar;
		public static IEnumerable<ImageContent> lstGalleryImages = null;
        /// <summary>
        /// Static, so it keeps its contents across activity restarts. LoadProfile replaces it with
        /// the file's contents, webServiceRequest appends to it and DeleteProfile removes from it;
        /// BindSpinner lists it in order, so spinner position i is lstProfiles[i].
        /// </summary>
        public static List<Profile> lstProfiles = new List<Profile>();
        /// <summary>
        /// Stays -1 until the spinner reports a selection; the enter button checks it against the
        /// list bounds before using it.
        /// </summary>
        private int selectedProfile = -1;
        private ImageView btnTwitter;
        private ImageView btnYoutube;
        private ImageView btnFacebook;
        private ImageView btnLinkin;
        public List<String> Profiles = new List<String>();
        /// <summary>
        /// Shared with btnListView, which looks this exact object up in lstProfiles before opening
        /// the book list.
        /// </summary>
        public static Profile ActiveProfile = new Profile();
        private AlertDialog buscarPerfilMessage;
        /// <summary>
        /// These lists are instance fields, so a reloadActivity starts them empty again.
        /// </summary>
        private List<String> BookUriList = new List<string>();
        /// <summary>
        /// ValidBookUriList and CoverPathList are parallel: entry y of one is a cover URL and entry
        /// y of the other is the folder it downloads to. DownloadCover pairs them by index, so both
        /// must always be appended together.
        /// </summary>
        private List<String> ValidBookUriList = new List<string>();
        private List<String> CoverPathList = new List<string>();
        private RelativeLayout cover;
        /// <summary>
        /// Id passed to ShowDialog and matched in OnCreateDialog.
        /// </summary>
        public const int DialogLongMessage = 1;
        /// <summary>
        /// Set just before ShowDialog(DialogLongMessage) so that OnCreateDialog has the text to
        /// show.
        /// </summary>
        private string dialogMessage = string.Empty;
        private Appracatappra.ActionComponents.DownloadManager.DownloadManager downloadManager;


		
		/// <summary>
		/// Local cover folders under the hidden data folder on external storage; one book series
		/// gets its own subfolder beneath each of them.
		/// </summary>
		private String CuadernoCoverPath = Android.OS.Environment.ExternalStorageDirectory + "/.ValreTra/Book Cover/Cuadernos";
		private String LibroCoverPath = Android.OS.Environment.ExternalStorageDirectory + "/.ValreTra/Book Cover/Libros de Texto";
		public Activity1() { }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.Principal);
			Spinner spinner = FindViewById<Spinner>(Resource.Id.spinner1);
			// The handler is attached before BindSpinner sets an adapter, so any selection the
			// spinner reports afterwards reaches selectedProfile.
			spinner.ItemSelected += new EventHandler<Android.Widget.AdapterView.ItemSelectedEventArgs>(spinner_ItemSelected);
            
            cover = FindViewById<RelativeLayout>(Resource.Id.cover);
			btnBuscarPerfil = FindViewById<Button>(Resource.Id.button4);
			btnBuscarPerfil.Click += delegate {
                abrirPopUp();
            };

			  //load profile 
			string dir = Android.OS.Environment.ExternalStorageDirectory + "/.ValreTra";
              // The older, unhidden folder name is only checked for; nothing here reads from it.
              string dirOld = Android.OS.Environment.ExternalStorageDirectory + "/ValreTra";
            // The inner if is the whole body of this one: the hidden folder is created only when
            // neither folder exists, so when only the old folder is present nothing is created.
            if (!Directory.Exists(dir))
                 
                if (!Directory.Exists(dirOld))
                {
                    Directory.CreateDirectory(dir);

                }

              // LoadProfile throws when Profiles.xml is absent, as on a first run, or cannot be
              // read; the empty catch then leaves lstProfiles as it was, which on a first launch
              // is the empty list from its initializer.
              try{
                LoadProfile();
              }catch{
               
              }
             // Runs after the load, so the spinner's positions line up with the indices of the
             // freshly loaded lstProfiles.
             BindSpinner();
            ActionBar actionBar;
            actionBar = ActionBar;
			// Reopens the book list for the profile that was entered earlier through btnEntrar or
			// a restored session.
			btnListView = FindViewById<Button>(Resource.Id.button2);
			btnListView.Click += delegate {
				// Before any profile was entered, or once it was deleted, there is none to show.
				if (!lstProfiles.Contains(ActiveProfile))
					return;
				// The profile list is reloaded from disk before the book list opens. As in
				// OnCreate, a missing file is ignored and lstProfiles keeps what it held.
				try{
					LoadProfile();
				}catch{
				}
				// The reloaded list holds new objects, so the profile last entered is found again in it.
				Datamanager.ActiveProfile = ActiveProfile = lstProfiles.First(p => p.Id == ActiveProfile.Id && p.UserName == ActiveProfile.UserName);
				Intent newAct = new Intent(this, typeof(Activities.MyCustomListViewActivity));
				StartActivity(newAct);
			};

            // Each of the four social icons opens a fixed web page with an ActionView intent,
            // which the system passes to whichever app handles the link.
            btnTwitter = FindViewById<ImageView>(Resource.Id.btn_twitter);
            btnTwitter.Click += delegate {
                var uri = Android.Net.Uri.Parse("https://twitter.com/ExamplePublisher");
                var intent = new Intent(Intent.ActionView, uri);
                StartActivity(intent);
            };
            btnFacebook = FindViewById<ImageView>(Resource.Id.btn_facebook);
            btnFacebook.Click += delegate {
                var uri = Android.Net.Uri.Parse("https://www.facebook.com/ExamplePublisher");
                var intent = new Intent(Intent.ActionView, uri);
                StartActivity(intent);
            };
            btnYoutube = FindViewById<ImageView>(Resource.Id.btn_yotube);
            btnYoutube.Click += delegate {
                var uri = Android.Net.Uri.Parse("https://www.youtube.com/user/ExamplePublisher");
                var intent = new Intent(Intent.ActionView, uri);
                StartActivity(intent);
            };
            btnLinkin = FindViewById<ImageView>(Resource.Id.btn_linkedin);
            btnLinkin.Click += delegate {
                var uri = Android.Net.Uri.Parse("http://www.linkedin.com/company/0000000");
                var intent = new Intent(Intent.ActionView, uri);
                StartActivity(intent);
            };


			btnEntrar = FindViewById<Button>(Resource.Id.button3);
			btnEntrar.Click += delegate {
				// Guards against -1 before any selection and against a position that no longer
				// exists after a profile was removed.
				if (selectedProfile < 0 || selectedProfile >= lstProfiles.Count)
					return;
				// Both references are set to the same object, which btnListView later finds again
				// in lstProfiles by reference.
				Datamanager.ActiveProfile = lstProfiles[selectedProfile];
                ActiveProfile = Datamanager.ActiveProfile;
				Intent newAct = new Intent(this, typeof(IxveTor.Activities.MyCustomListViewActivity));
				StartActivity(newAct);
             
			};

            // DeleteProfile runs only when the user confirms with the first button; the second
            // button just closes the alert.
            btnBorrarPerfil = FindViewById<Button>(Resource.Id.btnDeletePfl);
            btnBorrarPerfil.Click += delegate
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                AlertDialog alertPrivacy = alert.Create();
                alertPrivacy.SetTitle("¡Alerta!");
                alertPrivacy.SetIcon(Android.Resource.Drawable.IcDialogAlert);
                alertPrivacy.SetMessage("¿Seguro que desea borrar el perfil?");

                alertPrivacy.SetButton("Si", (s, ev) =>
                {
                    DeleteProfile();
                    Toast.MakeText(this, "Perfil Borrado", ToastLength.Short).Show();
                });
                alertPrivacy.SetButton2("No", (s, ev) =>
                {

                });

                alertPrivacy.Show();
            };

		}
        private void abrirPopUp()
        {
            // A new dialog and layout are built on every open, so fields typed in an earlier
            // dialog are not carried over.
            PopUp = LayoutInflater.Inflate(Resource.Layout.PopUp, null);

            btnCrearPerfil = PopUp.FindViewById<Button>(Resource.Id.btnNuevoPerfil);
            // Both buttons inside the layout are hidden; the dialog's own Registrarte and Buscar
            // buttons below offer the same actions.
            btnCrearPerfil.Visibility = Android.Views.ViewStates.Gone;
            btnAcceder = PopUp.FindViewById<Button>(Resource.Id.btnerggr);
            btnAcceder.Visibility = Android.Views.ViewStates.Gone;

            btnCrearPerfil.Click += delegate {
                var uri = Android.Net.Uri.Parse("https://portal.publisher.example/store/ocu/?module=register");
                var intent = new Intent(Intent.ActionView, uri);
                StartActivity(intent);
            };

            btnAcceder.Click += delegate {
                // ActiveNetworkInfo is null when no network is available, which the check below
                // handles as being offline.
                ConnectivityManager connectivityManager = (ConnectivityManager)this.GetSystemService("connectivity");
                NetworkInfo activeConnection = connectivityManager.ActiveNetworkInfo;

                if (activeConnection != null && activeConnection.IsConnected)
                {
                    string us = PopUp.FindViewById<EditText>(Resource.Id.editTxtUser).Text.Trim();
                    string passw = PopUp.FindViewById<EditText>(Resource.Id.editTxtPssw).Text.Trim();
                    GetServer(us, passw);

                }
                else
                {
                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                    AlertDialog alertPrivacy = alert.Create();
                    alertPrivacy.SetTitle("¡Alerta!");
                    alertPrivacy.SetIcon(Android.Resource.Drawable.IcDialogAlert);
                    alertPrivacy.SetMessage("No hay conexión de Internet");

                    alertPrivacy.SetButton("Ok", (s, p) =>
                    {

                    });
                    alertPrivacy.Show();
                }

            };
            EditText pswd = PopUp.FindViewById<EditText>(Resource.Id.editTxtPssw);
            // ClassText combined with TextVariationPassword masks the typed characters.
            pswd.InputType = Android.Text.InputTypes.TextVariationPassword | Android.Text.InputTypes.ClassText;

            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            // Kept in a field so that GetServer can dismiss it once a profile has been found.
            this.buscarPerfilMessage = builder.Create();
            this.buscarPerfilMessage.SetView(PopUp);

            // Cancel Button Action
            this.buscarPerfilMessage.SetButton("Cancelar", (s, e) =>
           {

               // Cancel finishes and restarts this activity, so instance state such as
               // selectedProfile and the cover lists starts over while the static lstProfiles
               // stays.
               reloadActivity();

           });

            // Create Accoubnt Button Action
            this.buscarPerfilMessage.SetButton2("Registrarte", (s1, e1) =>
           {

               var uri = Android.Net.Uri.Parse("https://portal.publisher.example/store/ocu/?module=register");
               var intent = new Intent(Intent.ActionView, uri);
               StartActivity(intent);

           });

            // Scaece button Action
            this.buscarPerfilMessage.SetButton3("Buscar", (s2, e2) =>
           {
               // Same flow as btnAcceder: with a connection, the trimmed user name and password go
               // to GetServer; without one, only an alert is shown.
               ConnectivityManager connectivityManager = (ConnectivityManager)this.GetSystemService("connectivity");
               NetworkInfo activeConnection = connectivityManager.ActiveNetworkInfo;

               if (activeConnection != null && activeConnection.IsConnected)
               {
                   string us = PopUp.FindViewById<EditText>(Resource.Id.editTxtUser).Text.Trim();
                   string passw = PopUp.FindViewById<EditText>(Resource.Id.editTxtPssw).Text.Trim();
                   GetServer(us, passw);

               }
               else
               {
                   AlertDialog.Builder alert = new AlertDialog.Builder(this);
                   AlertDialog alertPrivacy = alert.Create();
                   alertPrivacy.SetTitle("¡Alerta!");
                   alertPrivacy.SetIcon(Android.Resource.Drawable.IcDialogAlert);
                   alertPrivacy.SetMessage("No hay conexión de Internet");

                   alertPrivacy.SetButton("Ok", (s, p) =>
                   {

                   });
                   alertPrivacy.Show();
               }

           });

            this.buscarPerfilMessage.Show();
        }

        /// <summary>
        /// Being async void, it returns to the click handler at the first await and shows its alert
        /// later. It maps webServiceRequest's result to a message: -1 found, 1 wrong credentials, 2
        /// device limit reached, and anything else, including the 404 returned for every exception,
        /// a connection error.
        /// </summary>
        private async void GetServer(String username, String password)
           {
               // webServiceRequest returns after DownloadCover has queued the downloads but before
               // they finish, since downloading runs on a thread-pool thread, so this alert can
               // appear while the cover overlay is still showing.
               int Response = await webServiceRequest(username, password);

               AlertDialog.Builder alert = new AlertDialog.Builder(this);
               AlertDialog alertPrivacy = alert.Create();
               alertPrivacy.SetTitle("¡Alerta!");
               alertPrivacy.SetIcon(Android.Resource.Drawable.IcDialogAlert);


               if (Response == -1)
               {
                   alertPrivacy.SetMessage("Perfil encontrado, preparando para primer uso ");

                   // Saves the profiles that include the new one right away; DownloadCover saves
                   // them again once the covers are in place.
                   Datamanager.SaveProfilesToIsolatedStorage();


                   alertPrivacy.SetButton("Ok", (s, p) =>
                   {
                       ((Dialog)this.buscarPerfilMessage).Dismiss();
                   });
                   alertPrivacy.Show();
               }
               else if (Response == 1)
               {
                   alertPrivacy.SetMessage("Credenciales Incorrectos");
                   alertPrivacy.SetButton("Ok", (s, p) =>
                   {

                   });
                   alertPrivacy.Show();
               }
               else if (Response == 2)
               {
                   alertPrivacy.SetMessage("ha alcanzado el numero de dispositivos maximo");
                   alertPrivacy.SetButton("Ok", (s, p) =>
                   {

                   });
                   alertPrivacy.Show();
               }
               else
               {
                   alertPrivacy.SetMessage("Error de Connecion");
                   alertPrivacy.SetButton("Ok", (s, p) =>
                   {

                   });
                   alertPrivacy.Show();
               }
           }


           /// <summary>
           /// Posts a login request and turns a successful reply into a Profile with its book
           /// metadata. It returns -1 on success, 1 or 2 for the two known error codes, and 404
           /// otherwise. The reply is parsed twice: once into StatusResponse for the status fields
           /// and once as a JObject for the profile data.
           /// </summary>
           public async Task<int> webServiceRequest(String _username, String _password)
           {
               try
               {
                   HttpClient httpClient = new HttpClient();

                   JObject JsonProfile = new JObject();
                   JsonProfile.Add("action", JValue.CreateString("login"));
                   JsonProfile.Add("username", JValue.CreateString(_username));
                   JsonProfile.Add("password", JValue.CreateString(_password));
                   JsonProfile.Add("device_id", JValue.CreateString("8797665"));


                   // The JSON text is URL-encoded and sent as the single form field q_json; for
                   // example, an opening brace becomes %7B and a double quote becomes %22.
                   StringContent profilecontent = new StringContent("q_json=" + WebUtility.UrlEncode(JsonProfile.ToString()), System.Text.Encoding.UTF8, "application/x-www-form-urlencoded");
                   var request = new HttpRequestMessage(HttpMethod.Post, AppWebServices.Service);
                   request.Content = profilecontent;
                   // With chunking turned off, the body goes out with a Content-Length taken from
                   // the string content.
                   request.Headers.TransferEncodingChunked = false;
                   HttpResponseMessage responseHttpProfile = await httpClient.SendAsync(request);

                   String profileJson = await responseHttpProfile.Content.ReadAsStringAsync();
                   // The reply text is re-encoded as UTF-16 (Encoding.Unicode); the JSON reader of
                   // DataContractJsonSerializer detects that encoding from the bytes.
                   byte[] bytePro = System.Text.Encoding.Unicode.GetBytes(profileJson);

                   MemoryStream msp = new MemoryStream(bytePro);
                   DataContractJsonSerializer serp = new DataContractJsonSerializer(typeof(StatusResponse));
                   StatusResponse Status = serp.ReadObject(msp) as StatusResponse;
                   JObject jo = JObject.Parse(profileJson);


                   // Only success 1 with errorcode 0 builds a profile. Any other combination that
                   // doesn't match the errorcode 1 or 2 branches below falls through to 404.
                   if (Status.success == 1 && Status.errorcode == 0)
                   {

                       Profile perf = new Profile();
                       // The JObject indexer gives null for a key that is absent, so a missing
                       // field throws here and the whole call ends in the outer catch with 404.
                       perf.FullName = jo["FullName"].ToString();
                       perf.UserName = jo["UserName"].ToString();
                       perf.Email = jo["Email"].ToString();
                       perf.Id = (int)jo["Id"];
                       perf.session_id = jo["session_id"].ToString();

                       perf.FirstName = jo["FirstName"].ToString();
                       // Empty strings are given defaults. For example, "Grade": "" gives 0, while
                       // "Grade": "5" becomes 5, because the explicit int conversion also parses
                       // numeric strings. LastName, Gender, SchoolName and Avatar fall back to
                       // fixed text in the same way.
                       perf.LastName = jo["LastName"].ToString() == string.Empty ? "Apellido" : jo["LastName"].ToString();
                       perf.Gender = jo["Gender"].ToString() == string.Empty ? "0" : jo["Gender"].ToString();
                       perf.Grade = jo["Grade"].ToString() == string.Empty ? 0 : (int)jo["Grade"];
                       perf.ParentEmail = jo["ParentEmail"].ToString();
                       perf.ParentName = jo["ParentNameFirst"].ToString();
                       perf.ParentNameLast = jo["ParentNameLast"].ToString();
                       perf.ParentType = (int)jo["ParentType"];
                       perf.SchoolCity = jo["City"].ToString() == string.Empty ? 0 : (int)jo["City"];
                       perf.SchoolId = jo["SchoolId"].ToString() == string.Empty ? 0 : (int)jo["SchoolId"];
                       perf.SchoolName = jo["SchoolName"].ToString() == string.Empty ? "Escuela" : jo["SchoolName"].ToString();
                       perf.Teacher = jo["Teacher"].ToString();
                       perf.UserType = jo["UserType"].ToString();
                       perf.Avatar = jo["Avatar"].ToString() == string.Empty  ? "0" : jo["Avatar"].ToString();
                       perf.Age = jo["Age"].ToString() == string.Empty ? 0 : (int)jo["Age"];

                       // Stamped with the device's local time at the moment the reply is read.
                       perf.LastSync = DateTime.Now;




                       // Each array entry carries an ID, an optional Index and an XML_base64
                       // document, which is decoded with Base64Decode and parsed as XML; a missing
                       // array or invalid base64 ends in the outer catch.
                       JArray jmbd = (JArray)jo["lstMyBookMetadata"];
                       ObservableCollection<BookMetadata> lstbmd = new ObservableCollection<BookMetadata>();
                       foreach (JToken jbmd in jmbd)
                       {
                           int getBookId = (int)jbmd["ID"];
                           string BK = Base64Decode((string)jbmd["XML_base64"]);
                           XDocument d = XDocument.Parse(BK);
                           BookMetadata bmd = new BookMetadata();
                           // A single BookMetadata object is made per array entry. If the XML held
                           // several BookMetadata elements, later ones would overwrite its fields
                           // while their chapters keep accumulating in the same list.
                           foreach (XElement node in d.Descendants("BookMetadata"))
                           {
                               bmd.BookLocation = ReplaceJsonString(node.Element("BookLocation").Value);
                               bmd.Course = ReplaceJsonString(node.Element("Course").Value);
                               bmd.CoverPicture = ReplaceJsonString(node.Element("CoverPicture").Value);
                               bmd.DeviceIDLinkedToBook = "858757489587";
                               bmd.ISBN = ReplaceJsonString(node.Element("ISBN").Value);
                               // The explicit XElement-to-int conversion parses the element's
                               // text; text that isn't a number throws to the outer catch.
                               bmd.NumberOfChapters = (int)node.Element("NumberOfChapters");
                               bmd.Title = ReplaceJsonString(node.Element("Title").Value);
                               // When the entry has no Index, the index is 0.
                               bmd.BookCoursePackIndex = jbmd["Index"] == null ? 0 : (int)jbmd["Index"];
                               bmd.ID = getBookId;

                               // Series, Type and Year are optional: a missing element gives null
                               // from Element, the Value access throws, and the empty catch keeps
                               // the field's previous value. A missing required element instead
                               // aborts the whole request.
                               try
                               {
                                   bmd.Series = ReplaceJsonString(node.Element("Series").Value);
                               }
                               catch { }
                               try
                               {
                                   bmd.Type = ReplaceJsonString(node.Element("Type").Value);
                               }
                               catch { }
                               try
                               {
                                   bmd.Year = ReplaceJsonString(node.Element("Year").Value);
                               }
                               catch { }

                               //get chapters
                               XElement xchaps = node.Element("Chapters");
                               // For each ChapterInfo, the text of every descendant string element
                               // is collected in document order, together with that chapter's
                               // ChapterName.
                               foreach (XElement nchap in xchaps.Descendants("ChapterInfo"))
                               {
                                   List<String> strList = new List<String>();
                                   String chapName = nchap.Element("ChapterName").Value;
                                   foreach (XElement sn in nchap.Descendants("string"))
                                   {
                                       strList.Add(sn.Value);
                                   }
                                   bmd.Chapters.Add(new ChapterInfo(chapName, strList));

                               }
                           }


                           lstbmd.Add(bmd);

                       }
                       perf.lstMyBookMetadata = lstbmd;
                       // The new profile becomes Datamanager's active profile, and its annotation
                       // list is what Datamanager.lstAnnotationItems now refers to.
                       Datamanager.ActiveProfile = perf;
                       Datamanager.lstAnnotationItems = Datamanager.ActiveProfile.lstMyAnnotations;
                       // No check is made for an existing entry, so looking up the same account
                       // twice leaves two entries in the list.
                       lstProfiles.Add(perf);

                       if (perf.Id == Datamanager.ActiveProfile.Id) {
                            foreach (var bmd in lstbmd)
                               {
                                   bool isMyPRofile = Datamanager.ActiveProfile.lstMyBookMetadata.Any(p => p.ID == bmd.ID);
                                   if (!isMyPRofile)
                                       Datamanager.ActiveProfile.lstMyBookMetadata.Add(bmd);

                                   BookUriList.Add(bmd.CoverPicture);

                               }

                            // Each cover gets a HEAD check. When it answers, CoverPicture is
                            // rewritten to a local path: books whose BookLocation contains
                            // "/Cuadernos/" go under CuadernoCoverPath and others under
                            // LibroCoverPath, with one series in its own subfolder. A URL–folder
                            // pair is queued only when that file is not on disk yet. When the
                            // check throws, CoverPicture keeps the remote URL and only the message
                            // is logged.
                            foreach (BookMetadata bk in lstbmd)
                               {
                                   string BookUri = bk.CoverPicture;
                                   // Takes the text after the last slash; a URL ending in
                                   // /img/abc.jpg gives abc.jpg, which becomes the local file
                                   // name.
                                   string BookFileName = System.IO.Path.GetFileName(BookUri);

                                   try
                                   {
                                       HttpWebRequest headRequest = WebRequest.Create(BookUri) as HttpWebRequest;
                                       // Each HEAD request waits up to 5000 ms off the UI thread,
                                       // and covers are checked one after another.
                                       headRequest.Timeout = 5000;
                                       headRequest.Method = "HEAD";
                                       // GetResponse blocks, so it runs through Task.Run. A status
                                       // of 4xx or 5xx makes it throw a WebException, which lands
                                       // in the catch below.
                                       HttpWebResponse resp = await Task.Run(() => headRequest.GetResponse()) as HttpWebResponse;
                                       int statuscode = (int)resp.StatusCode;
                                       if (statuscode >= 100 && statuscode < 400)
                                       {
                                           // For example, a book with BookLocation
                                           // ".../Cuadernos/x.zip", another series and cover
                                           // abc.jpg gets CuadernoCoverPath/abc.jpg. If that file
                                           // is missing, CuadernoCoverPath and the URL are queued
                                           // as one pair.
                                           if (bk.BookLocation.Contains("/Cuadernos/"))
                                           {

                                               if (bk.Series == "Para Crecer")
                                               {
                                                   bk.CoverPicture = System.IO.Path.Combine(CuadernoCoverPath, "Para Crecer", BookFileName);
                                                   if (!File.Exists(bk.CoverPicture))
                                                   {
                                                       CoverPathList.Add(System.IO.Path.Combine(CuadernoCoverPath, "Para Crecer"));
                                                       ValidBookUriList.Add(BookUri);

                                                   }

                                               }
                                               else {
                                                   bk.CoverPicture = System.IO.Path.Combine(CuadernoCoverPath, BookFileName);
                                                   if (!File.Exists(bk.CoverPicture))
                                                   {
                                                       CoverPathList.Add(CuadernoCoverPath);
                                                       ValidBookUriList.Add(BookUri);
                                                   }
                                               }

                                           }
                                           else
                                           {

                                               if (bk.Series == "Para Crecer") 
                                               {
                                                   bk.CoverPicture = System.IO.Path.Combine(LibroCoverPath, "Para Crecer", BookFileName);
                                                   if (!File.Exists(bk.CoverPicture))
                                                   {
                                                       CoverPathList.Add(System.IO.Path.Combine(LibroCoverPath, "Para Crecer"));
                                                       ValidBookUriList.Add(BookUri);

                                                   }

                                               }
                                               else {

                                                   bk.CoverPicture = System.IO.Path.Combine(LibroCoverPath, BookFileName);
                                                   if (!File.Exists(bk.CoverPicture))
                                                   {
                                                       CoverPathList.Add(LibroCoverPath);
                                                       ValidBookUriList.Add(BookUri);
                                                   }
                                               }



                                           }
                                       }
                                   }
                                   catch (Exception e)
                                   {
                                       Console.WriteLine(e.Message);
                                   }


                               }
                            // Called even when nothing was queued; DownloadCover then finishes at
                            // once without downloading.
                            DownloadCover();
                       }

                       // The -1 tells GetServer that a profile was found.
                       return -1;


                   }
                   else if (Status.success != 1 && Status.errorcode == 1)
                   {


                       return 1;
                   }
                   else if (Status.success != 1 && Status.errorcode == 2)
                   {


                       return 2;
                   }

               }
               catch (Exception  ex)  {
                   // Every exception, whether from the network, a missing JSON field or unparsable
                   // book XML, is shown as a short toast before the method returns 404.
                   Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
               }
               return 404;
           }

           /// <summary>
           /// Disables the buttons and icons, shows the cover overlay and creates a new download
           /// manager for this batch. It then queues every URL–folder pair and starts downloading
           /// on a thread-pool thread. The event handlers go through RunOnUiThread because the
           /// download manager raises them from that background work.
           /// </summary>
           public void DownloadCover() {
               ProgressBar progressProfile = FindViewById<ProgressBar>(Resource.Id.progressBar1);
            this.btnBuscarPerfil.Clickable = false;
            this.btnEntrar.Clickable = false;
            this.btnBorrarPerfil.Clickable = false;
            this.btnFacebook.Clickable = false;
            this.btnTwitter.Clickable = false;
            this.btnYoutube.Clickable = false;
            this.btnLinkin.Clickable = false;
            this.cover.Visibility = ViewStates.Visible;
            downloadManager = new Appracatappra.ActionComponents.DownloadManager.DownloadManager();
            

               downloadManager.OverallDownloadProgressPercent += (float percentage) =>
               {
                   

                   RunOnUiThread(() =>
                   {
                       // The fraction is scaled to a percent, and the bar shows the remainder: for
                       // example, 0.25 becomes 25 and Progress becomes 75.
                       percentage = percentage * 100;
                       progressProfile.Progress = 100 - (int)percentage;
                   });
               };
            // Completion re-enables the controls, hides the overlay and saves profiles whose
            // CoverPicture values now point to local files. It then rebinds the spinner so the new
            // profile appears.
            downloadManager.AllDownloadsCompleted += () =>
               {
                  
                   RunOnUiThread(() =>
                   {
                       Toast.MakeText(this, "preparacion completada",ToastLength.Short).Show();
                       
                       this.btnBuscarPerfil.Clickable = true;
                       this.btnEntrar.Clickable = true;
                       this.btnBorrarPerfil.Clickable = true;
                       this.btnFacebook.Clickable = true;
                       this.btnTwitter.Clickable = true;
                       this.btnYoutube.Clickable = true;
                       this.btnLinkin.Clickable = true;
                       this.cover.Visibility = ViewStates.Gone;
                       Datamanager.SaveProfilesToIsolatedStorage();
                       BindSpinner();
                   });
               };

               //Attach the "Failure" event handler to notify us when an error occurs...
               downloadManager.DownloadError += (string message) =>
               {
                   // On a download error the activity is restarted from the error dialog's OK, which resets all instance
                   // fields. Static fields such as lstProfiles survive the restart.
                   RunOnUiThread(() =>
                   {
                       
                       //Inform the user that something unexpectected happened...
                       dialogMessage = message;
                       // OnCreateDialog builds this dialog only on the first ShowDialog for this
                       // id in an activity instance; later calls reuse it, so the message it shows
                       // comes from the first error.
                       this.ShowDialog(DialogLongMessage);
                       
                    this.cover.Visibility = ViewStates.Gone;
                    this.btnBuscarPerfil.Clickable = true;
                    this.btnEntrar.Clickable = true;
                    this.btnBorrarPerfil.Clickable = true;
                    this.btnFacebook.Clickable = true;
                    this.btnTwitter.Clickable = true;
                    this.btnYoutube.Clickable = true;
                    this.btnLinkin.Clickable = true;
                      
                   });
               };
               // Index y of both lists forms one pair. Each folder is created if it is missing
               // before its file is queued.
               for (int y = 0; y < ValidBookUriList.Count(); y++)
               {
                   string url = ValidBookUriList[y];
                   string downloadFolder = CoverPathList[y];
                   if (!Directory.Exists(downloadFolder)) { Directory.CreateDirectory(downloadFolder); }
                   downloadManager.QueueFile(url, downloadFolder);

               }

               // The queue is empty when every reachable cover is already on disk or none could be
               // reached. The completion steps then run right here on the UI thread instead of in
               // AllDownloadsCompleted.
               if (downloadManager.filesInQueue != 0)
               {
                   System.Threading.ThreadPool.QueueUserWorkItem((Object Callback) =>
                   {
                       //Start downloading the queued files...
                       downloadManager.StartDownloading();
                   });

               }
               else {
                Toast.MakeText(this, "preparacion completada",ToastLength.Short).Show();
                this.btnBuscarPerfil.Clickable = true;
                this.btnEntrar.Clickable = true;
                this.btnBorrarPerfil.Clickable = true;
                this.btnFacebook.Clickable = true;
                this.btnTwitter.Clickable = true;
                this.btnYoutube.Clickable = true;
                this.btnLinkin.Clickable = true;
                this.cover.Visibility = ViewStates.Gone;
                Datamanager.SaveProfilesToIsolatedStorage();
                BindSpinner();
               }

           }
		private void btnNewProfile_Click() {
			ConnectivityManager connectivityManager = (ConnectivityManager)this.GetSystemService("connectivity");
			NetworkInfo activeConnection = connectivityManager.ActiveNetworkInfo;

			AlertDialog.Builder alert = new AlertDialog.Builder(this);
			AlertDialog alertPrivacy = alert.Create();
			alertPrivacy.SetTitle("¡Alerta!");

			if (activeConnection != null && activeConnection.IsConnected)
			{
				
				alertPrivacy.SetIcon(Android.Resource.Drawable.IcDialogAlert);
				alertPrivacy.SetMessage("Uno o mas campos son invalidos");
				alertPrivacy.SetButton("OK", (s, ev) =>
				{
				});
				alertPrivacy.Show();

			}
			else
			{
				alertPrivacy.SetTitle("¡Alerta!");
				alertPrivacy.SetIcon(Android.Resource.Drawable.IcDialogAlert);
				alertPrivacy.SetMessage("No se pudo conectar al internet. Favor de verificar su conexión.");
				alertPrivacy.SetButton("OK", (s, ev) =>
				{
				});
				alertPrivacy.Show();

			}

		}

		private bool ValidateFields()
		{
			bool flag = true;

				if (FindViewById<EditText>(Resource.Id.editTxtUser).Text == string.Empty || FindViewById<EditText>(Resource.Id.editTxtPssw).Text == string.Empty )
				{
				if (FindViewById<EditText>(Resource.Id.editTxtUser).Text == string.Empty && FindViewById<EditText>(Resource.Id.editTxtPssw).Text == string.Empty)
				{
					flag = false;
				}
			} 
			return flag;
		}

		/// <summary>
		/// Each decoded byte becomes the character with the same code under ISO-8859-1, so byte
		/// 0xE1 becomes á. Invalid base64 throws FormatException.
		/// </summary>
		public static string Base64Decode(string s)
		{
			byte[] bytes = Convert.FromBase64String(s);
			return Encoding.GetEncoding("ISO-8859-1").GetString(bytes, 0, bytes.Length);
		}
		/// <summary>
		/// Turns the HTML entities for accented vowels, ü and ñ, in both cases, into the characters
		/// themselves; other entities stay unchanged. For example, "Espa&amp;ntilde;ol" becomes
		/// "Español".
		/// </summary>
		private static string ReplaceJsonString(string str)
		{
			String s = str;
			s = s.Replace("&aacute;", "á");
			s = s.Replace("&Aacute;", "Á");
			s = s.Replace("&eacute;", "é");
			s = s.Replace("&Eacute;", "É");
			s = s.Replace("&Iacute;", "Í");
			s = s.Replace("&iacute;", "í");
			s = s.Replace("&oacute;", "ó");
			s = s.Replace("&Oacute;", "Ó");
			s = s.Replace("&uacute;", "ú");
			s = s.Replace("&Uacute;", "Ú");
			s = s.Replace("&uuml;", "ü");
			s = s.Replace("&Uuml;", "Ü");
			s = s.Replace("&ntilde;", "ñ");
			s = s.Replace("&Ntilde;", "Ñ");
			return s;

		}
        /// <summary>
        /// Rebuilds the display names from lstProfiles in list order, so spinner position i matches
        /// lstProfiles[i]. A new adapter is set on every call.
        /// </summary>
        private void BindSpinner()
        {
            Profiles.Clear();
            foreach (Profile BUKK in lstProfiles)
            {
                // The name shown is FullName, a space, then LastName.
                Profiles.Add(BUKK.FullName + " " + BUKK.LastName);
            }

            Spinner spinner = FindViewById<Spinner>(Resource.Id.spinner1);
            var adapter = new ArrayAdapter<String>(this, Android.Resource.Layout.SimpleSpinnerItem, Profiles);
            spinner.Adapter = adapter;
        }
        void spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            selectedProfile = e.Position;
        }

        /// <summary>
        /// Looks for a profile whose UserName, LastName and Id all match the selected one. The
        /// selected profile always matches itself, so the entry at selectedProfile is removed.
        /// </summary>
        private void DeleteProfile()
        {
            foreach (Profile userProfile in lstProfiles)
            {
                if (userProfile.UserName == lstProfiles[selectedProfile].UserName && userProfile.LastName == lstProfiles[selectedProfile].LastName && userProfile.Id == lstProfiles[selectedProfile].Id)
                {
                    // The method returns right after this removal, so the foreach never moves on
                    // over the changed list; the profile file is then saved and the spinner
                    // rebuilt.
                    lstProfiles.RemoveAt(selectedProfile);
                    Datamanager.SaveProfilesToIsolatedStorage();
                    BindSpinner();
                    return;
                }
            }


        }
		/// <summary>
		/// Replaces the static lstProfiles with the list deserialized from Profiles.xml. It throws
		/// when the file is missing or malformed, and both callers swallow that.
		/// </summary>
		private void LoadProfile() {

			StreamReader sr = new StreamReader(Android.OS.Environment.ExternalStorageDirectory + "/.ValreTra/Profiles.xml");

			XmlSerializer deserializer = new XmlSerializer(typeof(List<Profile>));
			lstProfiles = (List<Profile>)deserializer.Deserialize(sr);
			sr.Close();
		}
        /// <summary>
        /// The dialog ShowDialog(DialogLongMessage) asks for when a cover download fails. It shows
        /// the error, and its OK restarts the activity.
        /// </summary>
        protected override Dialog OnCreateDialog(int id)
        {
            Dialog dialog = null;
            base.OnCreateDialog(id);
            switch (id)
            {
                case DialogLongMessage:
                    AlertDialog.Builder builder = new AlertDialog.Builder(this);
                    builder.SetIcon(Android.Resource.Drawable.IcDialogAlert);
                    builder.SetTitle("¡Alerta!");
                    builder.SetMessage(dialogMessage);
                    builder.SetPositiveButton("OK", (s, e) => { reloadActivity(); });
                    dialog = builder.Create();
                    break;
                default:
                    break;
            }

            return dialog;
        }
		public override bool OnCreateOptionsMenu(IMenu menu){
			return true;
		}
		/// <summary>
		/// Finishes this instance and starts a new one, so OnCreate runs again: instance fields
		/// reset, static ones such as lstProfiles remain, and the profiles are reloaded from disk.
		/// </summary>
		private void reloadActivity() {
			Finish();
			Intent orderQueueIntent = new Intent(this,typeof(Activity1));
			StartActivity(orderQueueIntent);
		}


        }
}
