/*
 * Holds one assignment as settable properties, with the due date and priority kept as strings. The
 * full constructor copies each argument; the empty one leaves nulls and a zero ID.
 */
namespace LorraRio.Models
{
   public class Assignment
    {
       public Assignment(int id, string title, string category, string content, string relatedCourse, string dueDate, string priority)
        {
             
            ID=id;
            Title=title;
            Category=category;
            Content= content ;
            RelatedCourse = relatedCourse;
            DueDate= dueDate;
            Priority= priority;
        }
        public Assignment()
        {
           
        }
        public int ID { get; set; }
        public string Category { get; set; }
        public string Content { get; set; }
        public string RelatedCourse { get; set; }
        public string DueDate { get; set; }
        public string Title { get; set; }
        public string Priority { get; set; }

    }
}
