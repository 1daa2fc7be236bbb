/*
 * Lets the user pick a book from a grid and either delete its downloaded folders or sign in to
 * fetch and install it. Tapping a book that is not on disk opens a credentials dialog.
 * webserviceRequest then posts the credentials for a bearer token, posts the book's ISBN and year
 * for its file list, fills BookUriList and calls DownloadBook. DownloadBook sorts each URL into an
 * asset or XML folder on external storage and starts the downloader on a worker thread. Its
 * callbacks update progress, extract the archives when all files are done, or remove the folders
 * on error. Messages reach OnCreateDialog through the shared dialogMessage field, which must be
 * set before ShowDialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using Appracatappra.ActionComponents.DownloadManager;
using System.IO;
using IxveTor.Classes;
using IxveTor;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using System.Net;
using System.Net.Http;
namespace IxveTor.Activities
{
    /// <summary>
    /// Activity held in sensor landscape. The download callbacks, dialogs and grid share its
    /// instance fields, so each new DownloadBook call overwrites the downloader, views and book
    /// lists that an earlier call used.
    /// </summary>
    [Activity(Label = "My Activity", Theme = "@style/myTheme",  ScreenOrientation = Android.Content.PM.ScreenOrientation.SensorLandscape)]
    public class BookDownloadManager : Activity
    {


        /// <summary>
        /// Used only to turn a book's BookLocation into the local folder path that
        /// gridview_ItemClick checks and deletes.
        /// </summary>
        myParser parser = new myParser();
        /// <summary>
        /// Static, so the profile list is shared by every instance of the activity; LoadProfile
        /// replaces it wholesale.
        /// </summary>
        public static List<LorraRio.Models.Profile> lstProfiles = new List<LorraRio.Models.Profile>();
        public static List<LorraRio.Models.Profile> originalLstProfiles = new List<LorraRio.Models.Profile>();
        /// <summary>
        /// Dialog id passed to ShowDialog and matched in OnCreateDialog and OnPrepareDialog.
        /// </summary>
        public const int DialogLongMessage = 1;
        /// <summary>
        /// Replaced with a fresh downloader on every DownloadBook call; the progress callback reads
        /// downloadingURL from whichever instance is current.
        /// </summary>
        Appracatappra.ActionComponents.DownloadManager.DownloadManager downloadManager;
        string hAlert;
        /// <summary>
        /// Text for the DialogLongMessage dialog; assign it before each
        /// ShowDialog(DialogLongMessage), since OnPrepareDialog copies it into the cached dialog.
        /// </summary>
        string dialogMessage = string.Empty;

        /// <summary>
        /// Status and file labels, looked up in DownloadBook and hidden again when the downloads
        /// finish or fail.
        /// </summary>
        TextView title;
        TextView title2;
        /// <summary>
        /// Read once in OnCreate to warn when no connection is active.
        /// </summary>
        ConnectivityManager connectionManager;
        NetworkInfo ConInfo;

        /// <summary>
        ///List of books to retrieve from web service if the user are valid
        /// </summary>
        public async Task<int> webserviceRequest(LorraRio.Models.BookMetadata _bm, string username, string password)
        {
            // One client serves both the token request and the asset-list request.
            HttpClient httpClient = new HttpClient();
            // Login body, sent as JSON with the password grant type, the user's credentials and
            // the client fields.
            JObject jObj = new JObject(
                        new JProperty("grant_type", "password"),
                        new JProperty("username", username),
                        new JProperty("password", password),
                        new JProperty("clientID", "YOUR_CLIENT_ID"),
                        new JProperty("clientSecret", "YOUR_CLIENT_SECRET"));

            HttpContent content = new StringContent(jObj.ToString(), Encoding.UTF8, "application/json");

            HttpRequestMessage requestToken = new HttpRequestMessage(HttpMethod.Post, AppWebServices.Login);
            requestToken.Content = content;
            // A network failure throws out of SendAsync; the caller in gridview_ItemClick catches
            // it and shows the communication error.
            HttpResponseMessage tokenResult = await httpClient.SendAsync(requestToken);

            // Retrieve JSON format
            string data =await tokenResult.Content.ReadAsStringAsync();
            // Keeps the status enum name, e.g. "Unauthorized", so the else-if branches below can
            // match the failure by name.
            string tmpStatus = ((HttpStatusCode)tokenResult.StatusCode).ToString();
            // Only a 200 answer goes on. Its body must then hold an integer Id and an AccessToken;
            // a missing or wrongly typed key throws to the caller.
            if (tokenResult.StatusCode == HttpStatusCode.OK)
            {
                //Method that retrieve the JSON array
                jObj = Newtonsoft.Json.JsonConvert.DeserializeObject<JObject>(data);
                int _id = (Int32)jObj["Id"];
                string _token = (string)jObj["AccessToken"];


                // Method for retrieve the JSON array from server
                jObj = new JObject(
                        new JProperty("UserID", _id),
                        new JProperty("BookID", _bm.ISBN),
                        new JProperty("BookDate", _bm.Year));

                // Second request body names the user by the returned Id and the book by its ISBN
                // and Year.
                content = new StringContent(jObj.ToString(), Encoding.UTF8, "application/json");

                HttpRequestMessage requestList = new HttpRequestMessage(HttpMethod.Post, AppWebServices.Assets);
                requestList.Content = content;
                // The token from the login reply authorizes the asset-list call as a bearer
                // header.
                requestList.Headers.Add("Authorization", "Bearer " + _token);
                HttpResponseMessage listResult = await httpClient.SendAsync(requestList);
                data =await  listResult.Content.ReadAsStringAsync();
                tmpStatus = listResult.StatusCode.ToString();
                // A non-200 asset answer falls through silently: no list, no download and no
                // alert.
                if (listResult.StatusCode == HttpStatusCode.OK)
                {
                    jObj = Newtonsoft.Json.JsonConvert.DeserializeObject<JObject>(data);
                    // Result is read as an array of objects, each with a FileURL string.
                    JArray a = (JArray)jObj["Result"];
                    // Clearing first means the list holds only this book's URLs when DownloadBook
                    // runs; with a Count of "0" it stays empty.
                    BookUriList.Clear();


                    // Count is compared as text, so only the exact string "0" skips the copy; for
                    // any other value every Result entry is added.
                    var cnt = (string)jObj["Count"];
                    if(cnt != "0")
                    for (int x = 0; x < a.Count; ++x)
                    {
                        BookUriList.Add((string)a[x]["FileURL"]);
                    }
                    // Called only after the list is filled and both answers were OK, because
                    // DownloadBook reads BookUriList and touches the views.
                    DownloadBook(_bm);
                }
            
            }
            else if (tmpStatus == "Unauthorized")
            {
                alertPop("El usuario es incorrecto");
            }
            else if (tmpStatus == "InternalServerError")
            {
                alertPop("El password es incorrecto");
            }
            else
            {
                alertPop("Error de comunicación con el Servidor");
            }
            // The result is always 0, whatever branch ran; callers learn the outcome only from the
            // alerts or the download.
            return 0;
        }
        /// <summary>
        /// Credentials typed in the confirm dialog; kept on the instance and cleared on Cancel.
        /// </summary>
        string username, passwords;
             
        public void DownloadBook(LorraRio.Models.BookMetadata BookToDownload)
        {
            //Path name formating for the respective Assets and XML file

            string booklocation = BookToDownload.BookLocation.Replace(@"ms-appdata:///local/", string.Empty);
            booklocation = booklocation.Replace(@"/", @"\");
         
            // The new downloader gets its own handlers below; an earlier instance keeps the
            // handlers it already had.
            downloadManager = new Appracatappra.ActionComponents.DownloadManager.DownloadManager();

            // Views are looked up by id on each call; they must exist in the BookMenuCell layout
            // set in OnCreate, or the Visibility calls below throw.
            ProgressBar bar = FindViewById<ProgressBar>(Resource.Id.circular_progress_Bar);
            RelativeLayout overallProgress = FindViewById<RelativeLayout>(Resource.Id.overall_Progress);
            ProgressBar OverAllBar = FindViewById<ProgressBar>(Resource.Id.overall_progressBar);
            title2 = FindViewById<TextView>(Resource.Id.txtStatus);
            title = FindViewById<TextView>(Resource.Id.textProgress);

            ImageView imgbtn = FindViewById<ImageView>(Resource.Id.btnDownload);


            // Only the overall panel and the status label are shown here; the completion and error
            // handlers hide them again.
            overallProgress.Visibility = Android.Views.ViewStates.Visible;
            title2.Visibility = Android.Views.ViewStates.Visible;
            // Both paths start empty and are filled by the queue loop below. The handlers capture
            // these variables, so they see the last folders the loop computed.
            string outFolder = string.Empty;
            string basePath = string.Empty;
         

            // Progress is reported while StartDownloading runs on a pool thread, so view changes
            // are posted with RunOnUiThread.
            downloadManager.FileDownloadProgressPercent += new Appracatappra.ActionComponents.DownloadManager.DownloadManager.FileDownloadProgressPercentDelegate((percentage) =>
            {
                
                this.RunOnUiThread(() =>
                {

                    
                    // The label wording depends on whether the current URL names a .zip archive or
                    // another file.
                    if (downloadManager.downloadingURL.Contains(".zip"))
                    {
                        string coverpage = Path.GetFileName(downloadManager.downloadingURL);
                        // The total shown is half the URL count with integer division, e.g. 7
                        // queued URLs show 3.
                        title2.Text = coverpage.Replace(".zip", String.Empty) + "de " + ((BookUriList.Count() / 2)) + " Imagenes de Capitulo";
                    }
                    else
                    {
                        string anotherpage = Path.GetFileName(downloadManager.downloadingURL);
                        title2.Text = anotherpage.Replace(".xml", String.Empty) + "de " + ((BookUriList.Count() / 2)) + " Contenido de Capitulo";
                    }

                    
                    // The value is scaled by 100 and truncated, so 0.427 becomes 42 on the bar.
                    percentage = percentage * 100;
                    OverAllBar.Progress = (int)percentage;

                });
            });

            // Runs once the queue drains; extraction then happens on the UI thread inside
            // RunOnUiThread.
            downloadManager.AllDownloadsCompleted += new Appracatappra.ActionComponents.DownloadManager.DownloadManager.AllDownloadsCompletedDelegate(() =>
            {
                this.RunOnUiThread(() =>
                {
                    // Every recorded archive name is opened from basePath, which holds the folder
                    // computed for the last .zip URL in the queue loop.
                    for (int i = 0; i < bookZipList.Count(); i++)
                    {
                        string aa = basePath + @"/" + bookZipList[i];
                        
                        // UnzipFromStream reports its own failures in an alert and returns, so the
                        // loop moves on to the next archive.
                        UnzipFromStream(aa, basePath);
                        // Derives the folder the archive should produce: "03.zip" becomes "03",
                        // then "3" once one leading zero is dropped. This matches the renaming of
                        // entry folders inside UnzipFromStream.
                        string folderName = bookZipList[i].Replace(".zip", string.Empty).Trim();
                        if (folderName.StartsWith("0"))
                        {
                            folderName = folderName.Remove(0, 1);
                        }
                        // The archive is deleted only if that folder now exists, so a failed
                        // extraction leaves the .zip in place.
                        string checkDirectory = basePath + folderName;
                        if (Directory.Exists(checkDirectory))
                        {
                            File.Delete(aa);
                        }
                    }
                
                    dialogMessage = "All files has been downloaded";
                    ShowDialog(DialogLongMessage);
                    title.Visibility = ViewStates.Gone;
                    title2.Visibility = ViewStates.Gone;
                    bar.Visibility = ViewStates.Gone;
                    overallProgress.Visibility = ViewStates.Gone;
                    // Reset so the next download starts from zero.
                    OverAllBar.Progress = 0;
                    this.gridview.Enabled = true;


                });
            });

            // On failure the views are reset and the book's XML and asset folders are removed
            // before the message is shown.
            downloadManager.DownloadError += new Appracatappra.ActionComponents.DownloadManager.DownloadManager.DownloadErrorDelegate((message) =>
            {
                this.RunOnUiThread(() =>
                    {
                        title.Visibility = ViewStates.Gone;
                        title2.Visibility = ViewStates.Gone;
                        bar.Visibility = ViewStates.Gone;
                        overallProgress.Visibility = ViewStates.Gone;
                        this.gridview.Enabled = true;
                        // Both folders are deleted recursively. A book with only archives or only
                        // XML leaves the other path empty, and that folder is not there to delete.
                        if (Directory.Exists(outFolder))
                        Directory.Delete(outFolder, true);
                        if (Directory.Exists(basePath))
                        Directory.Delete(basePath, true);

                        // The downloader's message text becomes the dialog text.
                        dialogMessage = message;
                        ShowDialog(DialogLongMessage);

                    });
            });


     
          
            // Only archive file names are kept, so the completion handler knows which files to
            // extract.
            bookZipList.Clear();
            foreach (string s in BookUriList)
            {
                //Split String that has the book ID
                string folderDirectory = Path.GetDirectoryName(s);
                // The URL's directory part is split on '/', and its segments from index 4 onward
                // name the local subfolders.
                string[] splitVariable = folderDirectory.Split('/');

             
                // Any file name containing ".zip" goes to the asset tree; every other URL is
                // treated as XML.
                if (Path.GetFileName(s).Contains(".zip"))
                {
                    // Here we create a directory to extract all the zip file.
                    try
                    {
                        // If the split yields fewer than nine pieces, index 8 throws and the catch
                        // builds the path from segments 4 to 7. With fewer than eight pieces, the
                        // catch itself throws out of DownloadBook.
                        basePath = Android.OS.Environment.ExternalStorageDirectory + "/.ValreTra/Books/Assets/" +
                            splitVariable[4] + "/" + splitVariable[5] + "/" + splitVariable[6] + "/" + splitVariable[7] + "/" + splitVariable[8] + "/";
                    }
                    catch
                    {
                        basePath = Android.OS.Environment.ExternalStorageDirectory + "/.ValreTra/Books/Assets/" +
                            splitVariable[4] + "/" + splitVariable[5] + "/" + splitVariable[6] + "/" + splitVariable[7] + "/";
                    }
                    // Records the bare file name, e.g. "03.zip", which the completion handler
                    // joins with basePath.
                    bookZipList.Add(Path.GetFileName(s));

                    // CreateDirectory also makes missing parents, so the whole nested path is
                    // built in one call.
                    if (!System.IO.Directory.Exists(basePath))
                    {
                        System.IO.Directory.CreateDirectory(basePath);
                    }

                    // The archive is saved into basePath and extracted there once all files
                    // finish.
                    downloadManager.QueueFile(s, basePath);
                }
                else
                {
                    //Here we create a directory to download the respective xml file.
                    try
                    {
                        // Same segment rule as for archives, under the XML root instead of Assets.
                        outFolder = Android.OS.Environment.ExternalStorageDirectory + "/.ValreTra/Books/XML/" +
                        splitVariable[4] + "/" + splitVariable[5] + "/" + splitVariable[6] + "/" + splitVariable[7] + "/" + splitVariable[8] + "/";

                    }
                    catch
                    {
                        outFolder = Android.OS.Environment.ExternalStorageDirectory + "/.ValreTra/Books/XML/" +
                                           splitVariable[4] + "/" + splitVariable[5] + "/" + splitVariable[6] + "/" + splitVariable[7] + "/";

                    }

                    if (!Directory.Exists(outFolder))
                    {

                        Directory.CreateDirectory(outFolder);
                    }

                    // XML files stay as downloaded; nothing processes them after the download.
                    downloadManager.QueueFile(@s, outFolder);
                   
                }
            }


            // StartDownloading runs on a pool thread, not the UI thread, which is why each handler
            // above posts its view changes with RunOnUiThread.
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback((callback) =>
            {

                downloadManager.StartDownloading();
            }));
            
            imgbtn.Click += (sender, e) =>
            {
             
            };

          

        }
        /// <summary>
        /// Filled by webserviceRequest, then read by DownloadBook and by the progress labels.
        /// </summary>
        List<string> BookUriList = new List<string>();
        List<string> bookZipList = new List<string>();
        //this method is for unzip a file from a  stream file. the method depend of the file name and the path to unzip. 
        public void UnzipFromStream(string zipStream, string outFolder) {
            // Declared outside the try so the finally block can close it even when reading an
            // entry fails.
            ZipFile zf = null;


            try {
                FileStream fs = File.OpenRead(zipStream);
                zf = new ZipFile(fs);

                // An empty or null outFolder means the current directory. The trailing separator
                // makes the prefix test below accept only paths inside the folder, so "/a/b/" does
                // not match "/a/bc/x".
                string baseFullPath = Path.GetFullPath(string.IsNullOrEmpty(outFolder) ? "." : outFolder);
                if (!baseFullPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    baseFullPath += Path.DirectorySeparatorChar;
                }


                // Only file entries are written; directories come into being from each file's
                // path.
                foreach (ZipEntry zipEntry in zf) {
                    if (!zipEntry.IsFile) {
                        continue;           // Ignore directories
                    }
                    String entryFileName = zipEntry.Name;

                    // Each Replace acts on every match in the name, e.g. "02/p5.jpg" becomes
                    // "2/p5.jpg", while "10/" is left as is.
                    entryFileName = entryFileName.Replace("01/", "1/");
                    entryFileName = entryFileName.Replace("02/", "2/");
                    entryFileName = entryFileName.Replace("03/", "3/");
                    entryFileName = entryFileName.Replace("04/", "4/");
                    entryFileName = entryFileName.Replace("05/", "5/");
                    entryFileName = entryFileName.Replace("06/", "6/");
                    entryFileName = entryFileName.Replace("07/", "7/");
                    entryFileName = entryFileName.Replace("08/", "8/");
                    entryFileName = entryFileName.Replace("09/", "9/");
                    //the folders inside the zip file are named 01, 02, etc. while the book expects 1, 2, etc.
                    //therefore you need to change the entryFileName  from 02 to 2 etc. and then pass this to the CombinePath statement below 

                    var buffer = new byte[4096];
                    

                    // Stream of this entry's data, copied into the new file below.
                    Stream zipStream1 = zf.GetInputStream(zipEntry);
                   
                    // Joined with the raw outFolder; the check below compares the resolved form.
                    String fullPath = Path.Combine(outFolder, entryFileName);
                    // Entries whose resolved path leaves the output folder, e.g. "../x", are
                    // skipped rather than written.
                    if (!Path.GetFullPath(fullPath).StartsWith(baseFullPath, StringComparison.Ordinal)) {
                        continue;           // Ignore entries outside the output folder
                    }
                    // Creates the entry's subfolders, such as "2/", before the file is created.
                    string directoryName = Path.GetDirectoryName(fullPath);
                    if (directoryName.Length > 0)
                        Directory.CreateDirectory(directoryName);


                    // File.Create overwrites an existing file, so extracting again replaces
                    // earlier copies.
                    using (FileStream streamWriter = File.Create(fullPath)) {
                        StreamUtils.Copy(zipStream1, streamWriter, buffer);
                    }
                }
            }
            catch (Exception s) {
                // Any exception ends extraction of this archive; files already written stay, and
                // the message is shown in an alert.
                var alert = new AlertDialog.Builder(this);
                AlertDialog dialog = alert.Create();
                dialog.SetTitle("¡lerta!");
                dialog.SetIcon(Android.Resource.Drawable.IcDialogAlert);
                dialog.SetMessage(s.Message);
                dialog.SetButton("Cancel", (s1, d) => { });
                dialog.Show(); 
            }
            finally {
                // Setting IsStreamOwner before Close makes the FileStream opened above close with
                // the archive.
                if (zf != null) {
                    zf.IsStreamOwner = true;
                    zf.Close();
                }
            }
        }

        GridView gridview;

        public BookDownloadManager()
        {
        }

        /// <summary>
        /// Activity1.ActiveProfile must already hold its book list, since both the adapter and the
        /// item clicks read it.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.BookMenuCell);
            gridview = FindViewById<GridView>(Resource.Id.gridView2);

            gridview.Adapter = new MyCustomListAdapter(this, Activity1.ActiveProfile.lstMyBookMetadata);
            gridview.SetNumColumns(4);
            
            // Each tap goes to gridview_ItemClick, which chooses between delete and download.
            gridview.ItemClick += gridview_ItemClick;
            
          
            connectionManager = (ConnectivityManager)GetSystemService(Context.ConnectivityService);
            ConInfo = connectionManager.ActiveNetworkInfo;

            // Without an active, connected network only a warning is shown; the grid stays usable.
            if (ConInfo != null && ConInfo.IsConnected)
            {
            }
            else
            {
                var alert = new AlertDialog.Builder(this);
                AlertDialog dialog = alert.Create();
                dialog.SetTitle("¡lerta!");
                dialog.SetIcon(Android.Resource.Drawable.IcDialogAlert);
                dialog.SetMessage("No Hay Connecion de Internet");
                dialog.SetButton("Ok", (s, e) => { });
                dialog.Show();
            }

        }

        /// <summary>
        /// A book counts as installed when the path from ParseForSearch exists as a directory. Then
        /// a delete dialog is shown; otherwise a credentials dialog leads to the download.
        /// </summary>
        void gridview_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // e.Position indexes the same list the adapter was built from.
            LorraRio.Models.BookMetadata _bm = Activity1.ActiveProfile.lstMyBookMetadata.ElementAt(e.Position);
             string StrNewpath= parser.ParseForSearch(_bm.BookLocation, string.Empty);
             if (Directory.Exists(StrNewpath))
             {
                 var alert = new AlertDialog.Builder(this);
                 AlertDialog dialog = alert.Create();
                 dialog.SetTitle("¡lerta!");
                 dialog.SetIcon(Android.Resource.Drawable.IcDialogAlert);
                 dialog.SetMessage("Delete Book?");
                 dialog.SetButton("Cancel", (s, d) => { });
                 // OK deletes the XML folder first; the Assets folder is checked separately below.
                 dialog.SetButton2("Ok", (s, d) => {

                     //Remove all the data from the fil
                     string parserWithPath = parser.ParseForSearch(_bm.BookLocation, string.Empty);
                     Directory.Delete(parserWithPath, true);

                     // The assets sit in a parallel tree, found by replacing "/XML/" with
                     // "/Assets/". A book downloaded without archives has no such folder.
                     parserWithPath =parserWithPath.Replace("/XML/", "/Assets/");

                     if (Directory.Exists(parserWithPath))
                     Directory.Delete(parserWithPath, true);
                     
                 });
                 dialog.Show(); 
             }
             else
             {

                 // Reuses the credential layout with its cancel and remove buttons hidden; the
                 // dialog's own buttons do the work.
                 var layout = LayoutInflater.Inflate(Resource.Layout.UserPasswordAlertDialog, null);
                 var alert = new AlertDialog.Builder(this);
                 AlertDialog dialog = alert.Create();
                 dialog.SetView(layout);
                 layout.FindViewById<Button>(Resource.Id.cancelBtn).Visibility = Android.Views.ViewStates.Gone;
                 layout.FindViewById<Button>(Resource.Id.removeUserBtn).Visibility = Android.Views.ViewStates.Gone;
                 layout.FindViewById<TextView>(Resource.Id.txtBlba).Text = "Confirmar usuario:";
                 dialog.SetButton("OK", async (s, d) =>
                 {
                     // The fields are read when OK is tapped, overwriting any earlier values.
                     username = layout.FindViewById<EditText>(Resource.Id.promptUserEdt).Text;
                     passwords = layout.FindViewById<EditText>(Resource.Id.promptPasswordEdt).Text;

                     // Both fields must be non-empty; text made only of spaces passes this check.
                     if (username != string.Empty && passwords != string.Empty)
                     {
                           // The dialog closes at once. The request is awaited, so a service
                           // that cannot be reached, or a reply without the expected keys, is
                           // told like any other failed answer instead of being lost.
                           try { await webserviceRequest(_bm, username, passwords); }
                           catch (Exception) { alertPop("Error de comunicación con el Servidor"); }
                      
                     }
                     else
                     {
                         dialogMessage = "username or password are empty";
                         ShowDialog(DialogLongMessage);
                     }

                 });
                 // Cancel only clears the stored credentials.
                 dialog.SetButton2("Cancel", (s1, d1) =>
                 {

                     username = string.Empty;
                     passwords = string.Empty;

                 });
                 dialog.Show();
             }
           
        }


        /// <summary>
        /// Reads Profiles.xml under the ValreTra folder on external storage into the static
        /// lstProfiles, replacing its contents. The reader prohibits DTDs and sets no resolver.
        /// </summary>
        private void LoadProfile()
        {
            StreamReader streamReader = new StreamReader(Android.OS.Environment.ExternalStorageDirectory.Path + "/.ValreTra/Profiles.xml");
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(List<LorraRio.Models.Profile>));
            System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(streamReader, new System.Xml.XmlReaderSettings { DtdProcessing = System.Xml.DtdProcessing.Prohibit, XmlResolver = null });
            lstProfiles = (List<LorraRio.Models.Profile>)serializer.Deserialize(xmlReader);
            streamReader.Close();
        }

 

        /// <summary>
        /// Android caches the dialog it creates for each id; OnPrepareDialog gives it the message
        /// just set each time it is shown.
        /// </summary>
        protected override Dialog OnCreateDialog(int id)
        {
            // Null is returned for any id other than DialogLongMessage.
            Dialog dialog = null;
            base.OnCreateDialog(id);
            switch (id)
            {
                case DialogLongMessage:
                    AlertDialog.Builder builder = new AlertDialog.Builder(this);
                    builder.SetIcon(Android.Resource.Attribute.AlertDialogIcon);
                    builder.SetTitle("Download Manager");
                    builder.SetMessage(dialogMessage);
                    builder.SetPositiveButton("OK", (s, e) => { });
                    dialog = builder.Create();
                    break;
                default:
                    break;
            }

            return dialog;
        }

        protected override void OnPrepareDialog(int id, Dialog dialog)
        {
            base.OnPrepareDialog(id, dialog);
            if (id == DialogLongMessage)
                ((AlertDialog)dialog).SetMessage(dialogMessage);
        }
        /// <summary>
        /// Method that trigger dialog alerts
        /// </summary>
        private void alertPop(string message)
        {
            // Builds a new dialog on each call, unlike the cached DialogLongMessage one, so
            // several alerts can stack.
            var alert = new AlertDialog.Builder(this);
            AlertDialog dialog = alert.Create();
            dialog.SetTitle("¡lerta!");
            dialog.SetIcon(Android.Resource.Drawable.IcDialogAlert);
            dialog.SetMessage(message);
            dialog.SetButton("OK", (s, e) => { });
            dialog.Show();


        }
    }
}
