/*
 * Holds one agenda entry as settable properties. The full constructor copies each argument to its
 * property; the empty one leaves null strings, a zero ID and false AllDay.
 */
using System;

namespace LorraRio.Models
{
    public class Agenda
    {
        public Agenda( int id, string subject, string content, string relatedCourse, string startDate, string endDate, string place, Boolean allDay)
        {
           
            ID=id;
            Subject = subject;
            Content = content;
            RelatedCourse = relatedCourse;
            StartDate = startDate;
            EndDate = endDate;
            Place = place;
            AllDay = allDay;
        }
        public Agenda()
        {
           
        }
        public int ID { get; set; }
        public string Subject { get; set; }
        public string Content { get; set; }
        public string RelatedCourse { get; set; }
        /// <summary>
        /// Dates are kept as plain strings; nothing here parses them or checks that the end follows
        /// the start.
        /// </summary>
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string Place { get; set; }
        public bool AllDay { get; set; }
    }
}
