/*
 * Holds a note tied to a place in a book: the note's ID, title and text, plus the book's ID,
 * title, chapter, page, thumbnail and page title. The full constructor copies each argument into
 * its property; the parameterless one leaves the defaults.
 */
namespace LorraRio.Models
{
    public class Annotation
    {
        public Annotation( int id, string content, string noteTitle, string bookTitle, string bookID, int bookChapter, int bookPage, string bookThumbnail, string pageTitle)
        {
            
            ID=id;
            Content= content ;
            NoteTitle = noteTitle;
            BookTitle = bookTitle;
            BookID = bookID;
            BookChapter = bookChapter ;
            BookPage = bookPage;
            BookThumbnail = bookThumbnail;
            PageTitle = pageTitle;
        }
        public Annotation()
        {
           
        }
        public int ID { get; set; }
        public string BookID { get; set; }
        public string NoteTitle { get; set; }
        public string Content { get; set; }
        public string BookTitle { get; set; }
        public int BookChapter { get; set; }
        public int BookPage { get; set; }
        public string BookThumbnail { get; set; }
        public string PageTitle { get; set; }
    }
}
