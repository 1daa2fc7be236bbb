/*
 * Binds app data to Android list rows and builds a landscape profile home screen from it. Each
 * adapter keeps the collection it was given and a host activity, then fills a recycled or newly
 * inflated row in GetView, often loading a font or decoding a downsampled bitmap on every call.
 * MyCustomListViewActivity fills four lists from the shared static Activity1.ActiveProfile and
 * opens other activities when a row or button is tapped. Its book list holds only downloaded
 * books, so a tapped row must be mapped back to its index in the full profile list before that
 * index is passed on. MainLoadedActivity shows titles from Activity1.lstProfiles[0].
 */
using System;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections;
using System.Linq;
using System.Net.Sockets;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using LorraRio.Models;
using LorraRio.Books.BookModels;
using Newtonsoft.Json;

namespace IxveTor.Activities
{
    /// <summary>
    /// Adapter for topic rows. It keeps the caller's list by reference, so Count and the indexer
    /// always read its current contents.
    /// </summary>
    [Activity(Label = "My Activity", Theme = "@style/myTheme")]
    public class TopicListAdapter : BaseAdapter<ChapterListActivity.TopicInformation>
    {
        List<ChapterListActivity.TopicInformation> metadatas;
        Activity context;

        public TopicListAdapter(Activity context, List<ChapterListActivity.TopicInformation> metadatas)
            : base()
        {
            this.context = context;
            this.metadatas = metadatas;
        }
        /// <summary>
        /// The id is just the position, so a row's id changes whenever items are inserted or
        /// removed before it.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }
        public override ChapterListActivity.TopicInformation this[int position]
        {
            get { return metadatas[position]; }
        }
        public override int Count
        {
            get { return metadatas.Count; }
        }
        /// <summary>
        /// Reuses convertView when the list supplies one, otherwise inflates TopicList. The
        /// typeface is loaded from assets on every call. The page labels are built by
        /// concatenation, so a TopicDigitalBookStartPage of 12 shows "Pagina Digital 12".
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = metadatas[position];
            var font = Typeface.CreateFromAsset(context.Assets, "frutiger-lt-45-light-1361546693.ttf");
            var view = convertView;
            if (view == null)
            {
                // With a null root, the row's own layout parameters are not taken from the parent
                // list.
                view = context.LayoutInflater.Inflate(Resource.Layout.TopicList, null);
            }
            view.FindViewById<TextView>(Resource.Id.txt1).Text = item.TopicName;
            view.FindViewById<TextView>(Resource.Id.txt2).Text = "Pagina Digital " + item.TopicDigitalBookStartPage;
            view.FindViewById<TextView>(Resource.Id.txt3).Text = "Pagina Impresa " + item.TopicPrintedBookStartPage;
            view.FindViewById<TextView>(Resource.Id.txt1).SetTypeface(font, TypefaceStyle.Bold);
            view.FindViewById<TextView>(Resource.Id.txt2).SetTypeface(font, TypefaceStyle.Normal);
            view.FindViewById<TextView>(Resource.Id.txt3).SetTypeface(font, TypefaceStyle.Normal);
            return view;

        }

    }

    /// <summary>
    /// Adapter for image rows over any IEnumerable. Unless the sequence is a list, ElementAt and
    /// Count() walk it from the start on each call, so the cost per row grows with the position.
    /// </summary>
    [Activity(Label = "My Activity", Theme = "@style/myTheme")]
    public class GalleryListView : BaseAdapter<ImageContent>
    {
        IEnumerable<ImageContent> images;
        Activity context;
        /// <summary>
        /// Holds only the last bitmap decoded by GetView and is overwritten for every row.
        /// </summary>
        Bitmap bmp;
        public GalleryListView(Activity context, IEnumerable<ImageContent> images) : base()
        {
            this.context = context;
            this.images = images;

        }
        public override long GetItemId(int position)
        {
            return position;
        }
        public override ImageContent this[int position]
        {
            get { return images.ElementAt(position); }
        }
        public override int Count
        {
            get { return images.Count(); }
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A new parser is created for every row. ParseForSearch turns the item's ImgUri into
            // the path that is decoded below.
            IxveTor.Classes.myParser parser = new IxveTor.Classes.myParser();
            var item = images.ElementAt(position);
            var view = convertView;
            // Any failure while resolving or decoding returns the view without a new image. A row is
            // inflated when no recycled view was supplied.
            try
            {
                var otherFile = string.Empty;
                otherFile = parser.ParseForSearch(item.ImgUri, string.Empty);
                BitmapFactory.Options options = new BitmapFactory.Options();
                // Subsampling shrinks the decoded bitmap to save memory. The decoder may round a
                // value that is not a power of two down, so 3 can act as 2 (for example, 1200x900
                // decodes to 600x450).
                options.InSampleSize = 3;
                // DecodeFile returns null when the file cannot be decoded, and
                // SetImageBitmap(null) then leaves the row blank.
                bmp = BitmapFactory.DecodeFile(otherFile, options);
                if (view == null)
                {
                    view = context.LayoutInflater.Inflate(Resource.Layout.GalleryRow, null);
                }
                view.FindViewById<ImageView>(Resource.Id.imgView).SetImageBitmap(bmp);
                return view;
            }
            catch
            {
                // A recycled view here can still show the bitmap of the row it displayed before.
                if (view == null)
                {
                    view = context.LayoutInflater.Inflate(Resource.Layout.GalleryRow, null);
                }
                return view;
            }

        }
    }

    /// <summary>
    /// Adapter for annotation rows. It shows the note title, the book title, a content preview and
    /// a small cover of the book.
    /// </summary>
    [Activity(Label = "My Activity", Theme = "@style/myTheme")]
    public class NoteListViewAdapter : BaseAdapter<Annotation>
    {
        ObservableCollection<Annotation> Notes;
        Activity context;
        Bitmap bmp;

        public NoteListViewAdapter(Activity context, ObservableCollection<Annotation> Notes)
            : base()
        {
            this.context = context;
            this.Notes = Notes;
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        public override Annotation this[int position]
        {
            get { return Notes[position]; }
        }
        public override int Count
        {
            get { return Notes.Count; }
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            IxveTor.Classes.myParser parser = new IxveTor.Classes.myParser();
            var item = Notes[position];
            // The thumbnail path is resolved first. The "/Assets/Book Covers/" prefix is then
            // swapped for the external storage covers folder, so "/Assets/Book Covers/x.jpg"
            // becomes "<external>/.ValreTra/Covers/x.jpg". Unlike the gallery adapter, nothing
            // here catches exceptions, so a failure in these steps reaches the caller.
            var otherFile = parser.ParseForSearch(item.BookThumbnail, string.Empty);
            var font = Typeface.CreateFromAsset(context.Assets, "frutiger-lt-45-light-1361546693.ttf");
            BitmapFactory.Options options = new BitmapFactory.Options();
            // A factor of 6 may act as 4 after rounding, which gives a quarter of each dimension.
            options.InSampleSize = 6;
            otherFile = otherFile.Replace("/Assets/Book Covers/", Android.OS.Environment.ExternalStorageDirectory + "/.ValreTra/Covers/");
            bmp = BitmapFactory.DecodeFile(otherFile, options);
            var view = convertView;
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.NoteRow, null);
            }
            view.FindViewById<TextView>(Resource.Id.txtNota).Text = item.NoteTitle;
            view.FindViewById<TextView>(Resource.Id.txtBook).Text = item.BookTitle;
            view.FindViewById<TextView>(Resource.Id.txtPreview).Text = item.Content;
            view.FindViewById<TextView>(Resource.Id.txtNota).SetTypeface(font, TypefaceStyle.Normal);
            view.FindViewById<TextView>(Resource.Id.txtBook).SetTypeface(font, TypefaceStyle.Bold);
            view.FindViewById<TextView>(Resource.Id.txtPreview).SetTypeface(font, TypefaceStyle.Normal);
            view.FindViewById<ImageView>(Resource.Id.imgView).SetImageBitmap(bmp);
            return view;
        }     
    }

    /// <summary>
    /// Adapter for assignment rows. It shows the title and due date, plus a colour tag that depends
    /// on the related course.
    /// </summary>
    [Activity(Label = "My Activity", Theme = "@style/myTheme")]
    public class TaskListAdapter : BaseAdapter<Assignment>
    {
        ObservableCollection<Assignment> Tareas;
        Activity context;

        public TaskListAdapter(Activity context, ObservableCollection<Assignment> Tareas)
            : base()
        {
            this.context = context;
            this.Tareas = Tareas;
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        public override Assignment this[int position]
        {
            get { return Tareas[position]; }
        }
        public override int Count
        {
            get { return Tareas.Count; }
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = Tareas[position];
            var font = Typeface.CreateFromAsset(context.Assets, "frutiger-lt-45-light-1361546693.ttf");
            var view = convertView;
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.ActividadRow, null);
            }
            view.FindViewById<TextView>(Resource.Id.lbltit).Text = item.Title;
            view.FindViewById<TextView>(Resource.Id.lblTime).Text = item.DueDate.ToString();
            view.FindViewById<TextView>(Resource.Id.lbltit).SetTypeface(font, TypefaceStyle.Normal);
            view.FindViewById<TextView>(Resource.Id.lblTime).SetTypeface(font, TypefaceStyle.Normal);
            Android.Graphics.Color OtroColor;
            // The match is exact and case-sensitive. Any other value, including null or "ciencias"
            // in lower case, falls through to black.
            switch (item.RelatedCourse)
            {
                case "Ciencias":
                    OtroColor = Android.Graphics.Color.ParseColor("#A6CC4A");
                    break;
                case "Mathematicas":
                    OtroColor = Android.Graphics.Color.ParseColor("#8E3792");
                    break;
                case "Espanol":
                    OtroColor = Android.Graphics.Color.ParseColor("#C22126");
                    break;
                case "English":
                    OtroColor = Android.Graphics.Color.ParseColor("#F78F1E");
                    break;
                case "EstudiosSociales":
                    OtroColor = Android.Graphics.Color.ParseColor("#004A8F");
                    break;
                default:
                    OtroColor = Android.Graphics.Color.Black;
                    break;
            }
            view.FindViewById<View>(Resource.Id.tagColor).SetBackgroundColor(OtroColor);
            return view;
        }    
    }

    
    /// <summary>
    /// Lists the book titles of the first stored profile. The static fields hold one value each,
    /// shared by all instances for the life of the process.
    /// </summary>
    [Activity(Label = "My Activity", Theme = "@style/myTheme")]
    public class MainLoadedActivity : ListActivity
    {
        string[] items;
        public static int currentFontSize = 17;
        public static int Chapter;
        public static int Page;
        public static bool email;
        public static bool fontSizeChanged;

        public MainLoadedActivity()
        {
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The item array has to exist before the adapter is created, because the adapter keeps
            // that array.
            fillinItems();
            ListAdapter = new MainLoadedAdapter(this, items);
        }

        /// <summary>
        /// The same position indexes both lstProfiles[0] (for the toast) and ActiveProfile (for the
        /// course). Both lists must therefore hold books in the order of the titles shown.
        /// </summary>
        protected override void OnListItemClick(ListView l, View v, int position, long id)
        {
            string t = Activity1.lstProfiles[0].lstMyBookMetadata[position].BookLocation;
            Toast.MakeText(this, t, ToastLength.Short).Show();

            // "Ciencias" and an empty course both open ReadScienceBook at page "0" and chapter
            // "1", sent as strings. Other courses, and null, do nothing.
            switch (Activity1.ActiveProfile.lstMyBookMetadata[position].Course)
            {

                case "Ciencias":
                    {
                        var intent = new Intent(this, typeof(ReadScienceBook));
                        intent.PutExtra("BookPosition", position.ToString());
                        intent.PutExtra("SelectedPage", "0");
                        intent.PutExtra("ChapterNumber", "1");
                        StartActivity(intent);
                        break;
                    }
                case "":
                    {
                        var intent = new Intent(this, typeof(ReadScienceBook));
                        intent.PutExtra("BookPosition", position.ToString());
                        intent.PutExtra("SelectedPage", "0");
                        intent.PutExtra("ChapterNumber", "1");
                        StartActivity(intent);
                        break;
                    }
                default:
                    {
                        break;
                    }
            }          
        }

        /// <summary>
        /// The array is sized to the book count and filled by index, so an empty book list gives an
        /// empty array and an empty screen.
        /// </summary>
        private void fillinItems()
        {
            items = new string[Activity1.lstProfiles[0].lstMyBookMetadata.Count];
            for (int i = 0; i <= Activity1.lstProfiles[0].lstMyBookMetadata.Count - 1; i++)
            {
                items[i] = Activity1.lstProfiles[0].lstMyBookMetadata[i].Title;
            }
        }
    }

    /// <summary>
    /// String adapter that uses the platform's one-line layout and writes into its built-in text1
    /// view.
    /// </summary>
    public class MainLoadedAdapter : BaseAdapter<string>
    {
        string[] items;
        Activity context;
        public MainLoadedAdapter(Activity context, string[] items)
            : base()
        {
            this.context = context;
            this.items = items;
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        public override string this[int position]
        {
            get { return items[position]; }
        }
        public override int Count
        {
            get { return items.Length; }
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {

            var view = convertView;
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Android.Resource.Layout.SimpleListItem1, null);
            }

            view.FindViewById<TextView>(Android.Resource.Id.Text1).Text = items[position];
            return view;
        }
    }

    /// <summary>
    /// Adapter for book rows. It shows the cover, the title in bold and the course name.
    /// </summary>
    [Activity(Label = "My Activity", Theme = "@style/myTheme")]
    public class MyCustomListAdapter : BaseAdapter<BookMetadata>
    {
        ObservableCollection<BookMetadata> metadatas;
        Activity context;
        Bitmap bmp;

        public MyCustomListAdapter(Activity context, ObservableCollection<BookMetadata> metadatas)
            : base()
        {
            this.context = context;
            this.metadatas = metadatas;
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        public override BookMetadata this[int position]
        {
            get { return metadatas[position]; }
        }
        public override int Count
        {
            get { return metadatas.Count; }
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = metadatas[position];
            var otherFile = string.Empty;
            // An empty CoverPicture is replaced with a fixed placeholder path. When nothing
            // decodes from it, the row image is cleared.
            if (item.CoverPicture != string.Empty)
            {
                otherFile = item.CoverPicture;
            }
            else
            {
                otherFile = "stuff";
            }
            
            var font = Typeface.CreateFromAsset(context.Assets, "frutiger-lt-45-light-1361546693.ttf");
            
            BitmapFactory.Options options = new BitmapFactory.Options();
            // A factor of 2 halves each dimension, so an 800x1200 cover decodes to 400x600.
            options.InSampleSize = 2;
            
            bmp = BitmapFactory.DecodeFile(otherFile, options);
            
            var view = convertView;
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.BookRow, null);
            }
            
            view.FindViewById<TextView>(Resource.Id.lbltit).Text = item.Title;
            view.FindViewById<TextView>(Resource.Id.lbltit).SetTypeface(font, TypefaceStyle.Bold);
            view.FindViewById<TextView>(Resource.Id.lblTime).Text = item.Course;           
            view.FindViewById<ImageView>(Resource.Id.imgView).SetImageBitmap(bmp);

            return view;
        }     

    }

    /// <summary>
    /// Profile home screen, locked to landscape. It shows the avatar, downloaded books, agenda,
    /// tasks and notes, with buttons that open the full pages.
    /// </summary>
    [Activity(Label = "", Theme = "@style/myTheme", ScreenOrientation = ScreenOrientation.SensorLandscape)]
    public class MyCustomListViewActivity : Activity
    {
        ListView listView, listView2, listView3, listView4;
        ImageView btnEditarPerfil;
        IxveTor.Classes.myParser parser = new IxveTor.Classes.myParser();
        /// <summary>
        /// Avatar drawables in order, 18 in all. The profile stores a 1-based index, so "1" is
        /// head1, "10" is monster1 and "18" is monster9.
        /// </summary>
        int[] avatarHead = {Resource.Drawable.head1,  Resource.Drawable.head2, Resource.Drawable.head3, 
                                      Resource.Drawable.head4, Resource.Drawable.head5, Resource.Drawable.head6,
                                      Resource.Drawable.head7, Resource.Drawable.head8, Resource.Drawable.head9,
                                        Resource.Drawable.monster1, Resource.Drawable.monster2, Resource.Drawable.monster3,
                                      Resource.Drawable.monster4, Resource.Drawable.monster5, Resource.Drawable.monster6,
                                      Resource.Drawable.monster7, Resource.Drawable.monster8, Resource.Drawable.monster9};
        /// <summary>
        /// Downloaded books only, rebuilt by loadListBooks. Positions in the book ListView refer to
        /// this list, not to the profile's full list.
        /// </summary>
        public ObservableCollection<BookMetadata> lstMyBookMetadata2 = new ObservableCollection<BookMetadata>();
        

        protected override void OnCreate(Bundle bundle)
        {

            base.OnCreate(bundle);
            SetContentView(Resource.Layout.PerfilPagina);
            String avatarString = IxveTor.Classes.Datamanager.ActiveProfile.Avatar;
            // A non-numeric Avatar makes int.Parse throw. A number outside 1–18 throws when it
            // indexes avatarHead.
            int currentAvatar = int.Parse(avatarString);
            btnEditarPerfil = FindViewById<ImageView>(Resource.Id.EditarPerfil);
            btnEditarPerfil.SetImageResource(avatarHead[currentAvatar - 1]);
            btnEditarPerfil.Click += (object sender, EventArgs args) =>
            {
                var activity2Intent = new Intent(this, typeof(EditProfileActivity));
                StartActivity(activity2Intent);
            };

            // The same bold font is applied to the four section labels.
            var font = Typeface.CreateFromAsset(Assets, "Eurostile Bold.ttf");
            TextView txtView = FindViewById<TextView>(Resource.Id.bttnReview);
            txtView.SetTypeface(font, TypefaceStyle.Bold);
            TextView txtView2 = FindViewById<TextView>(Resource.Id.bttnCalendar);
            txtView2.SetTypeface(font, TypefaceStyle.Bold);
            TextView txtView3 = FindViewById<TextView>(Resource.Id.bttnTasks);
            txtView3.SetTypeface(font, TypefaceStyle.Bold);
            TextView txtView4 = FindViewById<TextView>(Resource.Id.bttnNotes);
            txtView4.SetTypeface(font, TypefaceStyle.Bold);

            // Local cover paths that contain "/.ValreTra" are rewritten to "/ValreTra". Paths
            // holding "http" are left untouched.
            foreach (BookMetadata b in Activity1.ActiveProfile.lstMyBookMetadata)
            {
                if (!b.CoverPicture.Contains("http"))
                {
                    if (b.CoverPicture.Contains("/ValreTra"))
                    {
                        b.CoverPicture = b.CoverPicture.Replace("/.ValreTra", "/ValreTra");
                    }
                }
            }
            // Saving after the loop keeps any rewritten cover paths for the next launch.
            IxveTor.Classes.Datamanager.SaveProfilesToIsolatedStorage();//Guardo lo nuevo

            listView = FindViewById<ListView>(Resource.Id.ListaLibros);
            // The adapter is set before the click handler is attached. The handler is attached
            // only here, so it survives the adapter being replaced on each resume.
            loadListBooks();
            listView.ItemClick += OnListItemClick;

            listView2 = FindViewById<ListView>(Resource.Id.listView2);
            // The agenda, task and note adapters get the profile's own collections, not copies.
            listView2.Adapter = new AgendaListAdapter(this, Activity1.ActiveProfile.lstMyAgenda);
            listView2.ItemClick += listView2_ItemClick;

            listView3 = FindViewById<ListView>(Resource.Id.listView3);
            listView3.Adapter = new TaskListAdapter(this, Activity1.ActiveProfile.lstMyAssignments);
            listView3.ItemClick += listView3_ItemClick;

            listView4 = FindViewById<ListView>(Resource.Id.listView4);
            listView4.Adapter = new NoteListViewAdapter(this, Activity1.ActiveProfile.lstMyAnnotations);
            listView4.ItemClick += listView4_ItemClick;

            //ImageButton event handlers
            ImageView imgBtnNotePage = FindViewById<ImageView>(Resource.Id.imgBtnNotePage);
            imgBtnNotePage.Click += (object sender, EventArgs args) =>
            {
                var agendaIntent = new Intent(this, typeof(NotePageActivity));
                StartActivity(agendaIntent);
            };


            ImageView imgBtnAgendaPage = FindViewById<ImageView>(Resource.Id.imgBtnCalendar);
            imgBtnAgendaPage.Click += (object sender, EventArgs args) =>
            {
                var agendaIntent = new Intent(this, typeof(AgendaViewActivity));
                StartActivity(agendaIntent);
            };

            // The calendar icon and its label both open AgendaViewActivity.
            TextView textViewAgendaPage = FindViewById<TextView>(Resource.Id.bttnCalendar);
            textViewAgendaPage.Click += (object sender, EventArgs args) =>
            {
                var agendaIntent = new Intent(this, typeof(AgendaViewActivity));
                StartActivity(agendaIntent);
            };

            // The review icon opens BookDownloadManager. Books downloaded there show up through
            // the reload in OnResume.
            ImageView imgBtnReview = FindViewById<ImageView>(Resource.Id.imgReview);
            imgBtnReview.Click += (object sender, EventArgs args) =>
            {
                var otherIntent = new Intent(this, typeof(BookDownloadManager));
                StartActivity(otherIntent);
            };

            ImageView imgBtnTarea = FindViewById<ImageView>(Resource.Id.imgBtnTarea);
            imgBtnTarea.Click += (object sender, EventArgs args) =>
            {
                var otherIntent = new Intent(this, typeof(TareaActivity));
                StartActivity(otherIntent);
            };

            TextView textViewTareaPage = FindViewById<TextView>(Resource.Id.bttnTasks);
            textViewTareaPage.Click += (object sender, EventArgs args) =>
            {
                var otherIntent = new Intent(this, typeof(TareaActivity));
                StartActivity(otherIntent);
            };

            TextView textViewNotePage = FindViewById<TextView>(Resource.Id.bttnNotes);
            textViewNotePage.Click += (object sender, EventArgs args) =>
            {
                var agendaIntent = new Intent(this, typeof(NotePageActivity));
                StartActivity(agendaIntent);
            };
        }

        /// <summary>
        /// Rebuilds the downloaded-book list from scratch and sets a new adapter on every call.
        /// </summary>
        private void loadListBooks()
        {

            lstMyBookMetadata2.Clear();
            foreach (BookMetadata item in Activity1.ActiveProfile.lstMyBookMetadata)
            {
                //agregar solo books descargados
                var d = item.BookLocation.Replace("ms-appdata:///local/", Android.OS.Environment.ExternalStorageDirectory + "/.ValreTra/");
                if (IxveTor.Classes.Datamanager.bookExist(d))
                {
                    lstMyBookMetadata2.Add(item);
                }
            }
            listView.Adapter = new MyCustomListAdapter(this, lstMyBookMetadata2);
        }

        /// <summary>
        /// Every task row opens the same task page, without saying which task was tapped.
        /// </summary>
        void listView3_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var otherIntent = new Intent(this, typeof(TareaActivity));
            StartActivity(otherIntent);

        }

        /// <summary>
        /// The row position indexes lstMyAgenda directly, which matches because the adapter was
        /// given that same collection. The event is passed as bundle extras, with dates as strings.
        /// ReorderToFront brings a running AgendaViewActivity forward instead of stacking a new
        /// one.
        /// </summary>
        void listView2_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var selected = Activity1.ActiveProfile.lstMyAgenda.ElementAt(e.Position);
            Bundle editBundle = new Bundle();
            var intent = new Intent(this, typeof(AgendaViewActivity));
            editBundle.PutString("TituloEvento", selected.Subject);
            editBundle.PutString("Information", selected.Content);
            editBundle.PutString("clase", selected.RelatedCourse);
            editBundle.PutString("place", selected.Place);
            editBundle.PutString("startDate", selected.StartDate.ToString());
            editBundle.PutString("endDate", selected.EndDate.ToString());
            editBundle.PutBoolean("AllDay", selected.AllDay);
            editBundle.PutInt("idEventSelect", selected.ID);          
            intent.AddFlags(ActivityFlags.ReorderToFront);
            intent.AddFlags(ActivityFlags.ResetTaskIfNeeded);
            intent.PutExtras(editBundle);
            StartActivity(intent);

            
        }

        /// <summary>
        /// Like the agenda handler, this passes the selected annotation's fields and ID to
        /// NotePageActivity through a bundle.
        /// </summary>
        protected void listView4_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var selected = Activity1.ActiveProfile.lstMyAnnotations.ElementAt(e.Position);
            Bundle editBundle = new Bundle();
            var intent = new Intent(this, typeof(NotePageActivity));
            editBundle.PutString("tituloLibro", selected.BookTitle);
            editBundle.PutString("tituloNota", selected.NoteTitle);
            editBundle.PutString("Nota", selected.Content);
            editBundle.PutInt("id", selected.ID);        
            intent.AddFlags(ActivityFlags.ReorderToFront);
            intent.AddFlags(ActivityFlags.ResetTaskIfNeeded);
            intent.PutExtras(editBundle);
            StartActivity(intent);
        }

        /// <summary>
        /// Reloads the books each time the screen returns to the foreground, so the list reflects
        /// downloads or deletions made elsewhere. OnCreate has already loaded it once, so on first
        /// start it is built twice.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            loadListBooks();
        }

        /// <summary>
        /// Maps the tapped row in the filtered list back to the full profile list by comparing
        /// BookLocation. The loop runs to the end, so a repeated location resolves to its last
        /// index, and no match leaves 0. Example: full list [A, B, C] with only A and C downloaded;
        /// tapping row 1 (C) gives counter 2.
        /// </summary>
        protected void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var otro = Activity1.ActiveProfile.lstMyBookMetadata;
            var t = lstMyBookMetadata2[e.Position];
            var counter = 0;
            for (var i = 0; i < Activity1.ActiveProfile.lstMyBookMetadata.Count(); i++)
            {
                if (t.BookLocation == otro.ElementAt(i).BookLocation)
                {
                    counter = i;
                }
            }
            Toast.MakeText(this, t.Title, ToastLength.Short).Show();
            // Any "<br/>" markers are stripped from the resolved path before it is checked as a
            // directory.
            var book = parser.ParseForSearch(t.BookLocation, string.Empty);
            if (book.Contains("<br/>"))
            {
                book = book.Replace("<br/>", string.Empty);
            }
            // Only an existing book folder opens ChapterListActivity, with the full-list index
            // passed as the string extra "selectedBook".
            if (Directory.Exists(book))
            {
                var intent = new Intent(this, typeof(ChapterListActivity));
                intent.PutExtra("selectedBook", counter.ToString());
                intent.AddFlags(ActivityFlags.ReorderToFront);
                intent.AddFlags(ActivityFlags.ResetTaskIfNeeded);
                StartActivity(intent);             
            }
            else
            {
                // When the folder is missing, a dialog reports that the book is not downloaded.
                // The Ok handler does nothing, so the button only closes the dialog.
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                AlertDialog alert2 = alert.Create();
                alert2.SetTitle("?lerta!");
                alert2.SetIcon(Android.Resource.Drawable.IcDialogAlert);
                alert2.SetMessage("Libro no descargado");
                alert2.SetButton("Ok", (s, d) =>
                {
                    return;
                });
                alert2.Show();
            }

            
        }
        public const int DialogLongMessage = 1;
    }
}
