/*
 * Groups three special content boxes, stacked top, center and bottom, with one image URI into a
 * single math box.
 */
using System.ComponentModel;

namespace LorraRio.Books.BookModels
{
    public class MathContentBox : INotifyPropertyChanged
    {
       
        public MathContentBox(SpContentBox upSpContentBox,
        SpContentBox centerSpContentBox,
        SpContentBox bottomSpContentBox,
        string imageUri)
        {

            UpSpContentBox = upSpContentBox;
            CenterSpContentBox = centerSpContentBox;
            BottomSpContentBox = bottomSpContentBox;
            ImageUri = imageUri;
        }

        /// <summary>
        /// Leaves all four properties null until they are set.
        /// </summary>
        public MathContentBox() { }

        public SpContentBox UpSpContentBox { get; set; }
        public SpContentBox CenterSpContentBox { get; set; }
        public SpContentBox BottomSpContentBox { get; set; }

        public string ImageUri { get; set; }


        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Checks the event for null first, since it is null while no handler has subscribed and
        /// invoking it then would throw.
        /// </summary>
        private void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
