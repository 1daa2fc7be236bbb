namespace LorraRio.Models
{
    /// <summary>
    /// Class that Parse Web Service JSON
    /// </summary>
    class GalleryImages
    {   

       public string ImageURL
        {
            get;
            set;
        }
        public string Calce
        {
            get;
            set;
        }
   

    }
}
