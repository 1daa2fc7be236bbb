/*
 * Holds one media item with a name, description, numeric type, URL and a preview image path
 * derived from the URL.
 */
using System;

namespace LorraRio.Books.BookModels
{
    public class MultimediaElement
    {
        public MultimediaElement()
        {
            Name = " ";
            Description = " ";
            Type = 0;
            URL =  " ";
        }
        public MultimediaElement(string name, string desc, string type, string url)
        {
            Name = name;
            Description = desc;
            // The type text must be numeric and within Int16 range, otherwise Convert throws; null
            // becomes 0.
            Type = Convert.ToInt16(type);
            URL = url;
            // The preview swaps a .wmv or .mp4 extension for .png, e.g. clip.mp4 gives clip.png;
            // other URLs are used unchanged.
            this.UriPreview =  url.Replace(".wmv", ".png");
            this.UriPreview = UriPreview.Replace(".mp4", ".png");
            ImgUri = UriPreview;
        }
        public string Name { get; set; }
        public string Description { get; set; }
        public int Type { get; set; }
        public string URL { get; set; }

        public string UriPreview{get;set;}
        public string ImgUri { get; set; }
    }
}
