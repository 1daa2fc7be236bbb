using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Gestures;
using Android.Graphics;

using Android.Views;
using Android.Widget;

namespace IxveTor.Activities
{
    /// <summary>
    /// One avatar choice: id_AvatarImage picks the drawable named "avatar" followed by the number.
    /// </summary>
    public class ProfileGalleryClass
    {
        private int _id_AvatarImage;
        private string _nombre;

        public ProfileGalleryClass(int id_AvatarImage, string nombre)
        {
            this._id_AvatarImage = id_AvatarImage;
            this._nombre = nombre;
        }

        public int id_AvatarImage
        {
            get
            {
                return _id_AvatarImage;
            }
            set
            {
                this._id_AvatarImage = value;
            }
        }

        public string Nombre
        {
            get
            {
                return _nombre;
            }
            set
            {
                this._nombre = value;
            }
        }
    }

    [Activity(Label = "My Activity")]
    public class adapter_listview : BaseAdapter<ProfileGalleryClass>
    {
        private List<ProfileGalleryClass> items;
        //a reference to the Activity the adapter is using
        private Activity context;
        public adapter_listview(Activity context, List<ProfileGalleryClass> items)
        {
            this.context = context;
            this.items = items;
        }
        /// <summary>
        /// Positions double as IDs, since items carry no stable key of their own.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// Reuses convertView when the list provides one, so only the image is reset on each call.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ProfileGalleryClass item = items[position];
            View view = convertView; // re-use an existing view, if one is available

            if (view == null) // otherwise create a new one
            {

                view = context.LayoutInflater.Inflate(Resource.Layout.GalleryImages, null);

              
            }

            // For id 3 this looks up the drawable "avatar3". GetIdentifier returns 0 when no such
            // drawable exists, and that 0 is then passed to SetImageResource.
            int resID = context.Resources.GetIdentifier("avatar" + item.id_AvatarImage.ToString(), "drawable", context.PackageName);

            
            //update my ImageViews image
            view.FindViewById<ImageView>(Resource.Id.GalleryImage).SetImageResource(resID);
           

            return view;
        }

        public override int Count
        {
            get
            {
                return items.Count;
            }
        }

        public override ProfileGalleryClass this[int position]
        {
            get { return items[position]; }
        }
    }
}
