/*
 * Holds one user's account data: names, school, grade, parent contact, avatar, session and device
 * id, plus five observable collections for agenda entries, assignments, book metadata, annotations
 * and bookmarks. The two-argument constructor sets only UserName and LastName. The full
 * constructor copies every argument, derives FullName from userName and lastName, and stamps
 * LastSync with the local time.
 */
using System;
using System.Collections.ObjectModel;

namespace LorraRio.Models
{
    public class Profile
    {

        /// <summary>
        /// Set only by the full constructor, from sessionid; the other constructors leave it null.
        /// </summary>
        public string session_id { get; set; }

        /// <summary>
        /// FullName, FirstName and session_id stay null and LastSync stays DateTime.MinValue, while
        /// the five collections start empty from their initialisers.
        /// </summary>
        public Profile(String f, String l)
        {
            this.UserName = f;
            this.LastName = l;
        }


        /// <summary>
        /// Public fields rather than properties, each starting as an empty collection; the full
        /// constructor replaces all five with the caller's instances, so a null argument leaves the
        /// field null.
        /// </summary>
        public ObservableCollection<Agenda> lstMyAgenda = new ObservableCollection<Agenda>();
        public ObservableCollection<Assignment> lstMyAssignments = new ObservableCollection<Assignment>();
        public ObservableCollection<BookMetadata> lstMyBookMetadata = new ObservableCollection<BookMetadata>();
        public ObservableCollection<Annotation> lstMyAnnotations = new ObservableCollection<Annotation>();
        public ObservableCollection<Bookmarks> lstMyBookmarks = new ObservableCollection<Bookmarks>();


        /// <summary>
        /// Every member keeps its default except the five collections, which start empty.
        /// </summary>
        public Profile() { }
        /// <summary>
        /// firstName is the last argument even though FirstName follows UserName in the class, so
        /// positional calls must match this order.
        /// </summary>
        public Profile(int id, string userName, string lastName, string email, string gender, int schoolID, string schoolName, int age, int grade, int schoolCity, string teacher,
                        string userType, string parentName, string parentLastName, string parentEmail, int parentType, ObservableCollection<Agenda> myAgenda,
                        ObservableCollection<Assignment> myAssignments, ObservableCollection<BookMetadata> myBookMetadata, ObservableCollection<Annotation> myAnnotations,
                        ObservableCollection<Bookmarks> myBookmarks, string avatar, string thisDeviceID, string sessionid, string firstName)
        {
            this.Id = id;
            this.UserName = userName;
            this.FirstName = firstName;
            this.LastName = lastName;
            this.Email = email;
            this.Gender = gender;
            this.SchoolId = schoolID;
            this.SchoolName = schoolName;
            this.Age = age;
            this.Grade = grade;
            this.SchoolCity = schoolCity;
            this.Teacher = teacher;
            this.UserType = userType;
            this.ParentName = parentName;
            this.ParentNameLast = parentLastName;
            this.ParentEmail = parentEmail;
            this.ParentType = parentType;
            // Built from userName, not firstName: userName "a" and lastName "b" give "a b". It is
            // computed once, so later changes to UserName or LastName do not update it.
            this.FullName = userName + " " + lastName;
            this.Avatar = avatar;
            this.session_id = sessionid;
            this.lstMyAgenda = myAgenda;
            this.lstMyAssignments = myAssignments;
            this.lstMyBookMetadata = myBookMetadata;
            this.lstMyAnnotations = myAnnotations;
            this.lstMyBookmarks = myBookmarks;
            // Taken from the local clock at construction, not from any argument.
            this.LastSync = DateTime.Now;
            this.ThisDeviceID = thisDeviceID;
        }

        public int Id { get; set; }
        public string UserName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }

        public string Email { get; set; }

        public string Gender { get; set; }

        public int SchoolId { get; set; }

        public string SchoolName { get; set; }

        public int Age { get; set; }

        public int Grade { get; set; }

        public string Teacher { get; set; }

        public int SchoolCity { get; set; }

        public string UserType { get; set; }

        public string ParentName { get; set; }
        public string ParentNameLast { get; set; }
        public string ParentEmail { get; set; }
        public int ParentType { get; set; }
        public string FullName { get; set; }
        public string Avatar { get; set; }

        public DateTime LastSync { get; set; }

        public string ThisDeviceID { get; set; }

        /// <summary>
        /// Built from UserName and LastName at call time, so unlike FullName it reflects later
        /// changes. A null part becomes empty, leaving a leading or trailing space.
        /// </summary>
        public override string ToString()
        {
            return this.UserName + " " + LastName;
        }



        /// <summary>
        /// A separate auto-property from FirstName, because C# names are case-sensitive; neither
        /// constructor assigns it.
        /// </summary>
        public string firstName
        {
            get;
            set;
        }
    }
}
