/*
 * Holds a bookmark: book name, page and chapter numbers, page title and a digital page number.
 */
namespace LorraRio.Models
{
    public class Bookmarks
    {
        public Bookmarks( string book, int page, int chapter, string pageTitle, int digitalPage)
        {
            
            Book=book;
            // The page argument is stored in PageNumber and the chapter argument in ChapterNumber.
            PageNumber=page;
            ChapterNumber =chapter;
            PageTitle=pageTitle;
            DigitalPageNumber = digitalPage;
        }
        /// <summary>
        /// This four-argument form leaves DigitalPageNumber at 0.
        /// </summary>
        public Bookmarks(string book, int page, int chapter, string pageTitle)
        {

            Book = book;
            PageNumber = page;
            ChapterNumber = chapter;
            PageTitle = pageTitle;
        }
        public Bookmarks()
        {
           
        }
        public string Book { get; set; }
        public int PageNumber { get; set; }
        public int ChapterNumber { get; set; }
        public string PageTitle { get; set; }
        public int DigitalPageNumber { get; set; }

    }
}
