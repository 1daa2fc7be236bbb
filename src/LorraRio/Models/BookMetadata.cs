using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LorraRio.Models
{
    /// <summary>
    /// Class that loads the metadata of a book in sync with the datbase
    /// </summary>
    public class BookMetadata
    {    
       /// <summary>
       /// Longer collection of the metadata 
       /// </summary>
        public BookMetadata(string isbn, string title, string series, string year, string coverPicture, string course, string bookLocation, string deviceID, List<ChapterInfo> chapters, int id)
        {
            ISBN = isbn;
            Title = title;
            Series = series;
            Year = year;
            CoverPicture = coverPicture;
            Course = course;
            BookLocation = bookLocation;
            DeviceIDLinkedToBook = deviceID;
            Chapters = chapters;
            // The chapter count is taken from the list, so a null chapters argument throws here.
            NumberOfChapters = Chapters.Count;

            ID = id;
        
        }

        /// <summary>
        /// This overload leaves Series, Year and BookCoursePackIndex at their defaults. Year is
        /// later sent to the service as BookDate.
        /// </summary>
        public BookMetadata(string isbn, string title,  string coverPicture, string course, string bookLocation, string deviceID, List<ChapterInfo> chapters, int id, string type)
        {
            ISBN = isbn;
            Title = title;
           
            CoverPicture = coverPicture;
            Course = course;
            BookLocation = bookLocation;
            DeviceIDLinkedToBook = deviceID;
            Chapters = chapters;
            NumberOfChapters = Chapters.Count;
            ID = id;
            Type = type;
         
        }


        /// <summary>
        /// Constructor that covers all the fields and properties that creates a book metadata object (text message)
        /// for every xml that has the correclty metadata information
        /// </summary>
        public BookMetadata(string isbn, string title, string series, string year, string coverPicture,
            string course, string bookLocation, int bookCoursePackIndex, int numberOfChapters, string DeviceID, 
            List<ChapterInfo> chapters, int id, string type)
        {
            ISBN = isbn;
            Title = title;
            Series = series;
            Year = year;
            CoverPicture = coverPicture;
            Course = course;
            BookLocation = bookLocation;
            BookCoursePackIndex = bookCoursePackIndex;
            // Here the chapter count is passed in and not taken from the list, so the two may
            // disagree.
            NumberOfChapters = numberOfChapters;
            DeviceIDLinkedToBook = DeviceID;
            Chapters = chapters;
            ID = id;
            Type = type;
        }

        public BookMetadata()
        { }
        public string ISBN { get; set; }
        public string Title { get; set; }
        public string Series { get; set; }
        public string Year { get; set; }
        public string CoverPicture { get; set; }
        public string Course { get; set; }
        public int BookCoursePackIndex { get; set; }
        public string BookLocation { get; set; }
        /// <summary>
        /// Chapters is a public field and not a property. It starts empty, so the parameterless
        /// constructor never leaves it null.
        /// </summary>
        public List<ChapterInfo> Chapters = new List<ChapterInfo>();
        public int NumberOfChapters { get; set; }
        public string DeviceIDLinkedToBook { get; set; }
        public int ID { get; set; }
        public string Type { get; set; }
    }


    public class ChapterInfo
        //Class for the individual Chapter model that would hold a list of topics and name of the chapters
    {
        public ChapterInfo(string chapterName, List<string> lstTopics)
        {
            ChapterName = chapterName;
            lstOfTopics = lstTopics;
        }
        public ChapterInfo()
        {
           
        }
        public string ChapterName { get; set; }
        /// <summary>
        /// A public field that starts empty, so serializers can add topics to it.
        /// </summary>
        public List<string> lstOfTopics = new List<string>();
        
    }

}
