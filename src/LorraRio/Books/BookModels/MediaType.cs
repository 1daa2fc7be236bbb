/*
 * Offers a fixed set of media categories (audio, image, video, links) as items for a bound list,
 * each paired with a display string through MediaMapping.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace LorraRio.Books.BookModels
{
    public class MediaTypeViewModel
    {
        /// <summary>
        /// Builds one MediaType per key of MediaMapping, in the dictionary's enumeration order.
        /// </summary>
        private ObservableCollection<MediaType> _ItemsSource = new ObservableCollection<MediaType>(MediaType.MediaMapping.Select(map => new MediaType(map.Key)));

        public ObservableCollection<MediaType> ItemsSource
        {
            get { return this._ItemsSource; }
        }
    }

    public class MediaType
    {

        public static Dictionary<string, string> MediaMapping = new Dictionary<string, string>()
        {
             { "Audio", " " },
            { "Image",  " " },
            { "Video", " " },
           { "Links",   " "}
        };

        public MediaType(string name)
        {
            this.FontName = name;
        }

        public string FontName { get; set; }
        public string FontPath
        {
            get
            {
                // A FontName that is not among the keys throws KeyNotFoundException.
                return MediaType.MediaMapping[this.FontName];
            }
        }
    }
}
