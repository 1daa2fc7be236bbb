using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using IxveTor.Classes;
using LorraRio.Models;

namespace IxveTor.Activities
{
    /// <summary>
    /// Edits the active profile: name, last name, age, e-mail, school, grade, kind of parent, town,
    /// gender and avatar. The spinners' positions are the stored numbers (Grade, ParentType,
    /// SchoolCity) and the avatar number N is the drawable avatarN. Saving writes Profiles.xml and
    /// opens the home screen anew.
    /// </summary>
    [Activity(Label = "Editar Perfil", Theme = "@style/myTheme", ScreenOrientation = ScreenOrientation.SensorLandscape)]
    public class EditProfileActivity : Activity
    {
        /// <summary>
        /// Set once in OnCreate; SaveProfile writes the form fields back into this same object
        /// before saving.
        /// </summary>
        Profile profile;
        ImageView imgAvatarPerfil;
        /// <summary>
        /// Avatar number kept as a string, e.g. "7" for drawable avatar7. The gallery changes only
        /// this field; profile.Avatar takes it on save, so leaving without saving keeps the old
        /// avatar.
        /// </summary>
        string avatar;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.EditProfile);
            profile = Datamanager.ActiveProfile;

            FindViewById<EditText>(Resource.Id.editTxtNombre).Text = profile.FullName;
            FindViewById<EditText>(Resource.Id.editTxtApellido).Text = profile.LastName;
            FindViewById<EditText>(Resource.Id.editTxtEdad).Text = profile.Age.ToString();
            FindViewById<EditText>(Resource.Id.editTxtEmail).Text = profile.Email;
            FindViewById<EditText>(Resource.Id.editTxtEscuela).Text = profile.SchoolName;
            // Spinner positions are stored as-is, so the item order in the layout must stay fixed.
            // Reordering items would remap every saved Grade, ParentType and SchoolCity.
            FindViewById<Spinner>(Resource.Id.spinnerGrado).SetSelection(profile.Grade);
            FindViewById<Spinner>(Resource.Id.spinnerParentesco).SetSelection(profile.ParentType);
            FindViewById<Spinner>(Resource.Id.spinnerPueblo).SetSelection(profile.SchoolCity);
            // A stored gender other than "F" or "M" leaves no button checked. SaveProfile then
            // matches neither branch and keeps the stored value.
            if (profile.Gender == "F")
                FindViewById<RadioGroup>(Resource.Id.radioGrpGenero).Check(Resource.Id.btnRadFemenino);
            else if (profile.Gender == "M")
                FindViewById<RadioGroup>(Resource.Id.radioGrpGenero).Check(Resource.Id.btnRadMasculino);

            avatar = profile.Avatar;
            imgAvatarPerfil = FindViewById<ImageView>(Resource.Id.imgAvatarPerfil);
            // GetIdentifier returns 0 when no drawable named "avatar" + avatar exists, e.g. for an
            // empty or out-of-range number.
            imgAvatarPerfil.SetImageResource(Resources.GetIdentifier("avatar" + avatar, "drawable", PackageName));
            imgAvatarPerfil.Click += delegate { ShowGallery(); };

            FindViewById<Button>(Resource.Id.btnGuardar).Click += delegate { SaveProfile(); };
        }

        /// <summary>
        /// The avatar gallery: a tap on avatar N makes it the profile's avatar once saved.
        /// </summary>
        private void ShowGallery()
        {
            View gallery = LayoutInflater.Inflate(Resource.Layout.ProfileGallery, null);
            List<ProfileGalleryClass> avatars = new List<ProfileGalleryClass>();
            // The bound 18 must match the number of avatarN drawables; grid position p maps to
            // avatar p + 1.
            for (int i = 1; i <= 18; i++)
            {
                avatars.Add(new ProfileGalleryClass(i, "Avatar " + i));
            }
            GridView gridView = gallery.FindViewById<GridView>(Resource.Id.gridView);
            gridView.Adapter = new adapter_listview(this, avatars);

            AlertDialog dialog = new AlertDialog.Builder(this).Create();
            dialog.SetTitle("Escoge tu avatar");
            dialog.SetView(gallery);
            gridView.ItemClick += (object sender, AdapterView.ItemClickEventArgs e) =>
            {
                // Grid position 0 holds avatar 1, so a tap on the first cell sets avatar to "1".
                avatar = avatars[e.Position].id_AvatarImage.ToString();
                imgAvatarPerfil.SetImageResource(Resources.GetIdentifier("avatar" + avatar, "drawable", PackageName));
                dialog.Dismiss();
            };
            // Cancel only closes the dialog; the avatar chosen before opening the gallery stays.
            dialog.SetButton("Cancelar", (s, e) => { });
            dialog.Show();
        }

        private void SaveProfile()
        {
            profile.FullName = FindViewById<EditText>(Resource.Id.editTxtNombre).Text;
            profile.LastName = FindViewById<EditText>(Resource.Id.editTxtApellido).Text;
            int age;
            // An empty or non-numeric age, such as "12a", keeps the previous Age rather than
            // storing 0.
            if (int.TryParse(FindViewById<EditText>(Resource.Id.editTxtEdad).Text, out age))
                profile.Age = age;
            profile.Email = FindViewById<EditText>(Resource.Id.editTxtEmail).Text;
            profile.SchoolName = FindViewById<EditText>(Resource.Id.editTxtEscuela).Text;
            profile.Grade = FindViewById<Spinner>(Resource.Id.spinnerGrado).SelectedItemPosition;
            profile.ParentType = FindViewById<Spinner>(Resource.Id.spinnerParentesco).SelectedItemPosition;
            profile.SchoolCity = FindViewById<Spinner>(Resource.Id.spinnerPueblo).SelectedItemPosition;
            // CheckedRadioButtonId is -1 when no button is checked, so neither branch runs and
            // Gender keeps its stored value.
            int gender = FindViewById<RadioGroup>(Resource.Id.radioGrpGenero).CheckedRadioButtonId;
            if (gender == Resource.Id.btnRadFemenino)
                profile.Gender = "F";
            else if (gender == Resource.Id.btnRadMasculino)
                profile.Gender = "M";
            profile.Avatar = avatar;
            // The profile is saved before the home screen restarts, so the restarted screen reads
            // the new data.
            Datamanager.SaveProfilesToIsolatedStorage();
            Toast.MakeText(this, "Perfil guardado", ToastLength.Short).Show();

            // ClearTop closes this screen and the home screen below it, and starts the home screen
            // anew, so it shows the new avatar.
            var intent = new Intent(this, typeof(MyCustomListViewActivity));
            intent.AddFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
        }
    }
}
