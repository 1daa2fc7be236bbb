using Android.Content;
using Android.Widget;

namespace IxveTor.Classes
{
    /// <summary>
    /// The image view of the single-picture appendix page; it behaves as a plain ImageView.
    /// </summary>
    public class ImageViewExt : ImageView
    {
        public ImageViewExt(Context context)
            : base(context)
        {
        }
    }
}
