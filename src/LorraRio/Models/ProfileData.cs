/*
 * Carries a user's profile with a DateTime Birthday instead of an age, ParentType as a string, and
 * only agenda and assignment collections. The parameterised constructor copies each argument into
 * its matching member, including the caller's two collection instances. The empty constructor
 * leaves the scalars at their defaults and both collections empty.
 */
using System;

using System.Collections.ObjectModel;

namespace LorraRio.Models
{
    public class ProfileData
    {
        public ProfileData(int id, string userName, string lastName, string email, string gender, int schoolID, DateTime birthday, int grade, string teacher,
                            string userType, string parentName, string parentLastName, string parentEmail, string parentType, ObservableCollection<Agenda> myAgenda,
                            ObservableCollection<Assignment> myAssignments)
        {
            this.ID = id;
            this.UserName = userName;
            this.LastName = lastName;
            this.Email = email;
            this.Gender = gender;
            this.SchoolID = schoolID;
            this.Birthday = birthday;
            this.Grade = grade;
            this.Teacher = teacher;
            this.UserType = userType;
            this.ParentName = parentName;
            this.ParentLastName = parentLastName;
            this.ParentEmail = parentEmail;
            this.ParentType = parentType;
            // Replaces the initial empty collections with the caller's objects, so a null argument
            // leaves the field null.
            this.MyAgenda = myAgenda;
            this.MyAssignments = myAssignments;
        }

        public ProfileData(){}

        public int ID { get; set; }

        public string UserName { get; set; }

        public string LastName { get; set; }

        public string Email { get; set; }

        public string Gender { get; set; }

        public int SchoolID { get; set; }

        public DateTime Birthday { get; set; }

        public int Grade { get; set; }

        public string Teacher { get; set; }

        public string UserType { get; set; }

        public string ParentName { get; set; }

        public string ParentLastName { get; set; }

        public string ParentEmail { get; set; }

        public string ParentType { get; set; }

        /// <summary>
        /// Public fields, not properties, that start empty and keep that state under the
        /// parameterless constructor.
        /// </summary>
        public ObservableCollection<Agenda> MyAgenda = new ObservableCollection<Agenda>();

        public ObservableCollection<Assignment> MyAssignments = new ObservableCollection<Assignment>();

      
    }
}
