/*
 * Shows one annotation of the active profile beside a list of all of them, and lets the user edit
 * or delete it. The note to show arrives through intent extras; tapping a row replaces it and
 * records the row's ID in IDquetraje, which saveNote and borrarNote use as an index into
 * Datamanager.ActiveProfile.lstMyAnnotations. The page moves among three button states: viewing
 * (Edit and Delete shown), editing (Save and Cancel shown, EditTexts replacing the TextViews) and
 * idle (all hidden, after a save or a cancel). Each save or delete persists with
 * SaveProfilesToIsolatedStorage and calls loadList so the rows match the list.
 */
using Android.App;
using Android.Content;
using Android.Gestures;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Widget;
using LorraRio.Models;
using System;
using System.Linq;

using IxveTor.Classes;

namespace IxveTor.Activities
{
    [Activity(Label = "Note Page", ScreenOrientation = Android.Content.PM.ScreenOrientation.Landscape, Theme = "@style/myTheme")]
    public class NotePageActivity : Android.App.Activity
    {
        /// <summary>
        /// Index of the annotation being shown, from the "id" extra or a tapped row's ID, and -1
        /// after a delete. Starting without all three string extras leaves it at 0, so Save then
        /// targets the first annotation.
        /// </summary>
        int IDquetraje;
        EditText TituloNota;
        EditText NotaComoTal;
        TextView TituloNotaView;
        TextView NotaView;
        TextView TituloLibro;

        /// <summary>
        /// These four labels are shown and hidden together with the matching icons in every state
        /// change.
        /// </summary>
        TextView Edit;
        TextView Delete;
        TextView Save;
        TextView Cancel;
        ImageView EditBtn;
        ImageView DeleteBtn;
        ImageView SaveBtn;
        ImageView CancelBtn;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.NoteLayoutxml);

            var TituloLibroIntent = Intent.GetStringExtra("tituloLibro");
            var TituloNotaIntent = Intent.GetStringExtra("tituloNota");
            var notaIntent = Intent.GetStringExtra("Nota");
            // Falls back to 0 when the extra is absent.
            var idIntent = Intent.GetIntExtra("id", 0);
            // This local shadows the TituloNota field, as NotaComoTal below does too; the fields
            // stay unset until editnote, IgnoreEdit or the save dialog looks the EditTexts up.
            var TituloNota = FindViewById<EditText>(Resource.Id.EditTituloNota);
            TituloNota.Visibility = Android.Views.ViewStates.Gone;
            var NotaComoTal = FindViewById<EditText>(Resource.Id.EditTextNota);
            NotaComoTal.Visibility = Android.Views.ViewStates.Gone;
            EditBtn = FindViewById<ImageView>(Resource.Id.EditNoteIcon);
            DeleteBtn = FindViewById<ImageView>(Resource.Id.DeleteNoteIcon);
            SaveBtn = FindViewById<ImageView>(Resource.Id.SaveIcon);
            CancelBtn = FindViewById<ImageView>(Resource.Id.CancelIcon);
            Edit = FindViewById<TextView>(Resource.Id.Edit);
            Delete = FindViewById<TextView>(Resource.Id.Delete);
            Save = FindViewById<TextView>(Resource.Id.Save);
            Cancel = FindViewById<TextView>(Resource.Id.Cancel);

            // Only when all three strings arrive are they shown and the id kept; otherwise the
            // layout's own text stays and IDquetraje is left at 0.
            if (TituloLibroIntent != null && TituloNotaIntent != null && notaIntent != null)
            {
                TituloLibro = FindViewById<TextView>(Resource.Id.tituloLibroView);
                TituloNotaView = FindViewById<TextView>(Resource.Id.tituloNotaView);
                NotaView = FindViewById<TextView>(Resource.Id.notaTextView);
                TituloLibro.Text = TituloLibroIntent;
                TituloNotaView.Text = TituloNotaIntent;
                NotaView.Text = notaIntent;
                IDquetraje = idIntent;
            }


            var noteList = FindViewById<ListView>(Resource.Id.noteslist);
            // The adapter wraps the profile's live list, so rows and list indices line up only
            // while the adapter is rebuilt after each change, as loadList does.
            noteList.Adapter = new NoteListViewAdapter(this, Datamanager.ActiveProfile.lstMyAnnotations);
            noteList.ItemClick += noteList_ItemClick;

            EditBtn.Click += (sender, e) =>
            {
                editnote();
            };
            SaveBtn.Click += (sender, e) =>
            {
               
                saveNote();
                
            };

            DeleteBtn.Click += (sender, e) =>
            {
                borrarNote();
                
            };
            CancelBtn.Click += (sender, e) =>
            {
                IgnoreEdit();
            };

            // Tapping the displayed title or body also enters edit mode, even when no row has been
            // picked.
            TextView TituloNota2 = FindViewById<TextView>(Resource.Id.tituloNotaView);
            TituloNota2.Click += (sender, e) =>
                {
                    editnote();
                };
            TextView textview = FindViewById<TextView>(Resource.Id.notaTextView);
            textview.Click += (sender, e) =>
            {
                editnote();
            };
            

        }

        /// <summary>
        /// Builds a fresh adapter instead of notifying the old one; called after a save or delete
        /// so renamed or removed annotations show at once.
        /// </summary>
        private void loadList()
        {
            var noteList = FindViewById<ListView>(Resource.Id.noteslist);
            noteList.Adapter = new NoteListViewAdapter(this, Datamanager.ActiveProfile.lstMyAnnotations);
        }

        /// <summary>
        /// Enters the editing state: Save and Cancel replace Edit and Delete, and the EditTexts
        /// replace the read-only TextViews, seeded with whatever text those currently show.
        /// </summary>
        private void editnote()
        {

            EditBtn.Visibility = Android.Views.ViewStates.Gone;
            SaveBtn.Visibility = Android.Views.ViewStates.Visible;
            CancelBtn.Visibility = Android.Views.ViewStates.Visible;
            DeleteBtn.Visibility = Android.Views.ViewStates.Gone;
            Edit.Visibility = Android.Views.ViewStates.Gone;
            Save.Visibility = Android.Views.ViewStates.Visible;
            Cancel.Visibility = Android.Views.ViewStates.Visible;
            Delete.Visibility = Android.Views.ViewStates.Gone;

            this.TituloNota = FindViewById<EditText>(Resource.Id.EditTituloNota);
            this.NotaComoTal = FindViewById<EditText>(Resource.Id.EditTextNota);
            TituloNotaView = FindViewById<TextView>(Resource.Id.tituloNotaView);
            NotaView = FindViewById<TextView>(Resource.Id.notaTextView);


            this.TituloNota.Visibility = Android.Views.ViewStates.Visible;
            this.NotaComoTal.Visibility = Android.Views.ViewStates.Visible;

            TituloNotaView.Visibility = Android.Views.ViewStates.Gone;
            NotaView.Visibility = Android.Views.ViewStates.Gone;

            this.TituloNota = FindViewById<EditText>(Resource.Id.EditTituloNota);
            this.NotaComoTal = FindViewById<EditText>(Resource.Id.EditTextNota);
            TituloNotaView = FindViewById<TextView>(Resource.Id.tituloNotaView);
            NotaView = FindViewById<TextView>(Resource.Id.notaTextView);

            this.TituloNota.Visibility = Android.Views.ViewStates.Visible;
            this.NotaComoTal.Visibility = Android.Views.ViewStates.Visible;

            TituloNotaView.Visibility = Android.Views.ViewStates.Gone;
            NotaView.Visibility = Android.Views.ViewStates.Gone;
            // Seeding from the TextViews means a Save with no typing writes back the same values.
            this.TituloNota.Text = TituloNotaView.Text;
            this.NotaComoTal.Text = NotaView.Text;

            var tNoa = FindViewById<EditText>(Resource.Id.EditTituloNota);
            var NTNota = FindViewById<EditText>(Resource.Id.EditTextNota);

            tNoa.Text = TituloNotaView.Text;
            NTNota.Text = NotaView.Text;
        }

        private void saveNote()
        {
            // ElementAtOrDefault yields null for an index outside the list, including -1 after a
            // delete; Save then does nothing and shows no message.
            if (Datamanager.ActiveProfile.lstMyAnnotations.ElementAtOrDefault(IDquetraje) != null)
            {
                // Both fields must be non-empty; only a fully empty field is rejected, so text
                // made of spaces passes.
                if (FindViewById<EditText>(Resource.Id.EditTituloNota).Text != string.Empty && FindViewById<EditText>(Resource.Id.EditTextNota).Text != string.Empty)
                {
                    Datamanager.ActiveProfile.lstMyAnnotations[IDquetraje].NoteTitle = FindViewById<EditText>(Resource.Id.EditTituloNota).Text;
                    Datamanager.ActiveProfile.lstMyAnnotations[IDquetraje].Content = FindViewById<EditText>(Resource.Id.EditTextNota).Text;
                    // The profile is written before the dialog appears, so the edit is stored even
                    // if the dialog is never confirmed.
                    Datamanager.SaveProfilesToIsolatedStorage();

                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                    AlertDialog alert1 = alert.Create();

                    alert1.SetMessage("Anotacion editada");
                    // Confirming moves to the idle state: the list is rebuilt, the EditTexts and
                    // all eight buttons and labels are hidden, and the TextViews show the values
                    // now in the list, so the user must tap a row again to edit or delete.
                    alert1.SetButton("OK", (sw, de) =>
                    {
                        System.Console.WriteLine("OK Button clicked, alert dismissed");
                        this.loadList();
                        TituloNota = FindViewById<EditText>(Resource.Id.EditTituloNota);
                        NotaComoTal = FindViewById<EditText>(Resource.Id.EditTextNota);

                        TituloNota.Visibility = Android.Views.ViewStates.Gone;
                        NotaComoTal.Visibility = Android.Views.ViewStates.Gone;

                        FindViewById<TextView>(Resource.Id.tituloNotaView).Visibility = Android.Views.ViewStates.Visible;
                        FindViewById<TextView>(Resource.Id.notaTextView).Visibility = Android.Views.ViewStates.Visible;

                        EditBtn.Visibility = Android.Views.ViewStates.Gone;
                        SaveBtn.Visibility = Android.Views.ViewStates.Gone;
                        CancelBtn.Visibility = Android.Views.ViewStates.Gone;
                        DeleteBtn.Visibility = Android.Views.ViewStates.Gone;
                        Edit.Visibility = Android.Views.ViewStates.Gone;
                        Save.Visibility = Android.Views.ViewStates.Gone;
                        Cancel.Visibility = Android.Views.ViewStates.Gone;
                        Delete.Visibility = Android.Views.ViewStates.Gone;

                        FindViewById<TextView>(Resource.Id.tituloNotaView).Text = Datamanager.ActiveProfile.lstMyAnnotations[IDquetraje].NoteTitle;
                        FindViewById<TextView>(Resource.Id.notaTextView).Text = Datamanager.ActiveProfile.lstMyAnnotations[IDquetraje].Content;
                       
                        // The keyboard is closed through the window token of each EditText just
                        // hidden.
                        HideKeyboard(TituloNota);
                        HideKeyboard(NotaComoTal);

                    });
                    alert1.Show();

                }
                else
                {
                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                    AlertDialog alert1 = alert.Create();
                    // On an empty field the page stays in editing state with the typed text
                    // intact.
                    alert1.SetMessage("no se pueden dejar espacios en blanco");
                    alert1.SetButton("OK", (sw, de) =>
                    {
                        System.Console.WriteLine("OK Button clicked, alert dismissed");

                    });
                    alert1.Show();
                }
            }
            

        }


        /// <summary>
        /// The "Si" button removes the note at IDquetraje, renumbers the stored IDs, saves and
        /// resets the view to placeholder text. IDquetraje is then set to -1, so a second delete
        /// or a save with no new selection does nothing.
        /// </summary>
        private void borrarNote()
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            AlertDialog alert1 = alert.Create();

            alert1.SetMessage("Estas seguro que quieres borrar la anotacion?");
            alert1.SetButton("No", (s1, d1) =>
            {
                System.Console.WriteLine("OK Button clicked, alert dismissed");

            });
            alert1.SetButton2("Si", (s2, d2) =>
            {
                if (Datamanager.ActiveProfile.lstMyAnnotations.ElementAtOrDefault(IDquetraje) == null)
                    return;
                Datamanager.ActiveProfile.lstMyAnnotations.RemoveAt(IDquetraje);
                // Resetting before renumbering matters: after removing index 2, the note formerly
                // at 3 sits at 2, and a kept IDquetraje of 2 would let Save overwrite it.
                IDquetraje = -1;
                Datamanager.UpdateAnnotationListID();
                Datamanager.SaveProfilesToIsolatedStorage();
                loadList();
                var tituloLibroview = FindViewById<TextView>(Resource.Id.tituloLibroView);
                var tituloNotaView = FindViewById<TextView>(Resource.Id.tituloNotaView);
                var notaTextView = FindViewById<TextView>(Resource.Id.notaTextView);


                tituloLibroview.Text = "Libro";
                tituloNotaView.Text = "Titulo";
                notaTextView.Text = "Nota";

            });
            alert1.Show();

        }


        /// <summary>
        /// Leaves editing without saving: the EditTexts are hidden and their text is not copied
        /// anywhere, the TextViews keep the last shown values, and all buttons and labels go to the
        /// idle state.
        /// </summary>
        private void IgnoreEdit()
        {
            this.TituloNota = FindViewById<EditText>(Resource.Id.EditTituloNota);
            this.NotaComoTal = FindViewById<EditText>(Resource.Id.EditTextNota);
            TituloNotaView = FindViewById<TextView>(Resource.Id.tituloNotaView);
            NotaView = FindViewById<TextView>(Resource.Id.notaTextView);


            TituloNota.Visibility = Android.Views.ViewStates.Gone;
            NotaComoTal.Visibility = Android.Views.ViewStates.Gone;

            TituloNotaView.Visibility = Android.Views.ViewStates.Visible;
            NotaView.Visibility = Android.Views.ViewStates.Visible;

            EditBtn.Visibility = Android.Views.ViewStates.Gone;
            SaveBtn.Visibility = Android.Views.ViewStates.Gone;
            CancelBtn.Visibility = Android.Views.ViewStates.Gone;
            DeleteBtn.Visibility = Android.Views.ViewStates.Gone;
            Edit.Visibility = Android.Views.ViewStates.Gone;
            Save.Visibility = Android.Views.ViewStates.Gone;
            Cancel.Visibility = Android.Views.ViewStates.Gone;
            Delete.Visibility = Android.Views.ViewStates.Gone;
        }

        /// <summary>
        /// Uses the token of the window holding the given view; flag 0 asks for no special hide
        /// behaviour.
        /// </summary>
        private void HideKeyboard(EditText myText)
        {
            var inputManager = (Android.Views.InputMethods.InputMethodManager)GetSystemService(Context.InputMethodService);
            inputManager.HideSoftInputFromWindow(myText.WindowToken, 0);
        }



        /// <summary>
        /// Enters the viewing state for the tapped row: Edit and Delete are offered, Save and
        /// Cancel hidden, and the row's book title, note title and text fill the TextViews.
        /// </summary>
        private void noteList_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {

            EditBtn.Visibility = Android.Views.ViewStates.Visible;
            SaveBtn.Visibility = Android.Views.ViewStates.Gone;
            CancelBtn.Visibility = Android.Views.ViewStates.Gone;
            DeleteBtn.Visibility = Android.Views.ViewStates.Visible;
            Edit.Visibility = Android.Views.ViewStates.Visible;
            Save.Visibility = Android.Views.ViewStates.Gone;
            Cancel.Visibility = Android.Views.ViewStates.Gone;
            Delete.Visibility = Android.Views.ViewStates.Visible;
            var anotacion = Datamanager.ActiveProfile.lstMyAnnotations.ElementAt(e.Position);
            var TituloLibro = FindViewById<TextView>(Resource.Id.tituloLibroView);
            var TituloNota = FindViewById<TextView>(Resource.Id.tituloNotaView);
            var NotaView = FindViewById<TextView>(Resource.Id.notaTextView);


            TituloLibro.Text = anotacion.BookTitle;
            TituloNota.Text = anotacion.NoteTitle;
            NotaView.Text = anotacion.Content;
            // The row's ID, not its position, is stored; since saveNote and borrarNote index the
            // list with it, each annotation's ID must equal its position in the list.
            IDquetraje = anotacion.ID;
        }

        /// <summary>
        /// Any menu item, whatever its id, closes this page and opens MyCustomListViewActivity.
        /// </summary>
        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            Finish();
            var intent = new Intent(this, typeof(MyCustomListViewActivity));
            this.StartActivity(intent);
            return base.OnOptionsItemSelected(item);

        }
    }
}
