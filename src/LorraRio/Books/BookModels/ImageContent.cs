/*
 * Describes one image of a book by id, URI, caption and thumbnail, with an optional type, and
 * supplies a comparer that treats images as equal when their URIs match.
 */
using System;
using System.Collections.Generic;

namespace LorraRio.Books.BookModels
{
    public class ImageContent
    {
      

        public ImageContent()
        {

        }
        public ImageContent(string id, string imgUri, string calce, string imgThumb)
        {
            Id = id;
            ImgUri = imgUri;
            Calce = calce;
            ImgThumbnail = imgThumb;
        }
        public ImageContent(string id, string imgUri, string calce, string imgThumb, string type)
        {
            Id = id;
            ImgUri = imgUri;
            Calce = calce;
            ImgThumbnail = imgThumb;
            Type = type;
        }
 

        public string Id { get; set; }
        public string ImgUri { get; set; }
        public string ImgThumbnail { get; set; }
        public string Calce { get; set; }
        public string Type { get; set; }
        
    }

   internal class ImageComparer : IEqualityComparer<ImageContent>
    {
       public ImageComparer()
       {

       }
       /// <summary>
       /// Only ImgUri is compared, so two entries with different ids or captions but the same URI
       /// count as one, e.g. when removing duplicates with Distinct.
       /// </summary>
       public bool Equals(ImageContent n1, ImageContent n2)
       {
           //Two items are equal if their keys are equal.
           return n1.ImgUri == n2.ImgUri;
       }

       public int GetHashCode(ImageContent n)
       {
           // The hash comes from ImgUri alone to agree with Equals; an item whose ImgUri is null
           // cannot be hashed.
           return n.ImgUri.GetHashCode();
       }
    }
}
