/*
 * Holds app-wide static state: the active profile and two observable item lists. The renumbering
 * methods rewrite item IDs in the active profile's annotation, agenda and assignment lists so that
 * each ID equals its list position, and they are meant to run after those lists change.
 * SaveProfilesToIsolatedStorage serializes the static profile list of Activity1 to an XML file on
 * external storage. bookExist checks a book folder for XML files and their matching asset folders.
 */
using System.IO;
using Android.OS;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using LorraRio.Models;

namespace IxveTor.Classes
{
    class Datamanager
    {
        /// <summary>
        /// Set by UpdateAnnotationListID to the number of annotations in the active profile.
        /// </summary>
        public static int mycounter = 0;
        public static int countermax { get; set; }
        /// <summary>
        /// Shared profile whose lists the renumbering methods rewrite; replacing it changes what
        /// they act on.
        /// </summary>
        public static Profile ActiveProfile = new Profile();

        public static ObservableCollection<Annotation> lstAnnotationItems = new ObservableCollection<Annotation>();
        public static ObservableCollection<Bookmarks> lstBookmarksItems = new ObservableCollection<Bookmarks>();

        public static int oldID;
        /// <summary>
        /// Renumbers annotations by position so IDs run from 0 to n-1 with no gaps, e.g. IDs 0, 2,
        /// 5 become 0, 1, 2, and records the count in mycounter.
        /// </summary>
        public static void UpdateAnnotationListID()
        {
            mycounter = Datamanager.ActiveProfile.lstMyAnnotations.Count();
            for (int i = 0; i < Datamanager.ActiveProfile.lstMyAnnotations.Count(); i++)
            {
                oldID = Datamanager.ActiveProfile.lstMyAnnotations[i].ID;
                Datamanager.ActiveProfile.lstMyAnnotations[i].ID = i;
            }
        }
        /// <summary>
        /// Applies the same positional renumbering to agenda items; an empty list leaves nothing to
        /// change.
        /// </summary>
        public static void updateAgendaListID()
        {
            for (int i = 0; i < Datamanager.ActiveProfile.lstMyAgenda.Count(); i++)
            {
                Datamanager.ActiveProfile.lstMyAgenda[i].ID = i;
            }
        }
        public static void updateAssigmentListID()
        {
            for (int i = 0; i < Datamanager.ActiveProfile.lstMyAssignments.Count(); i++)
            {
                Datamanager.ActiveProfile.lstMyAssignments[i].ID = i;
            }
        }


        /// <summary>
        /// Writes the whole profile list, replacing any existing file. The .ValreTra folder on
        /// external storage must already exist, because creating the writer does not create it.
        /// </summary>
        public static void SaveProfilesToIsolatedStorage()
        {
            var path = XmlWriter.Create(Android.OS.Environment.ExternalStorageDirectory + "/.ValreTra/Profiles.xml");
            XmlSerializer s = new XmlSerializer(typeof(List<Profile>));
            // The list is serialized into memory first and read back as a string, then loaded into
            // an XmlDocument that writes through the file writer.
            MemoryStream ms = new MemoryStream();
            s.Serialize(ms, Activity1.lstProfiles);
            ms.Seek(0, SeekOrigin.Begin);
            string writeData = new StreamReader(ms).ReadToEnd();
            ms.Dispose();

            XmlDocument document = new XmlDocument();
            document.LoadXml(writeData);
            document.Save(path);
            // Closing the writer flushes the document to the file.
            path.Close();


        }




        /************************************/
        /**       Funciones custom         **/
        /************************************/

        public static bool myIfFileExist(string filepath)
        {
            try
            {
                return true;
            }
            catch { return false; }
        }

        #region/*******Análisis******/

        /// <summary>
        /// Returns true only when the last XML file found has an asset folder, taking files in
        /// directory order and skipping names containing "meta"; each such file overwrites the
        /// result. A folder with no XML files, a missing folder or any IO error gives false.
        /// </summary>
        public static bool bookExist(string path)
        {
            bool found = false;
            try
            {
                string[] tmpXmlFiles = System.IO.Directory.GetFiles(path);
                foreach (var tempname in tmpXmlFiles)
                {
                    if (tempname.ToLower().Contains(".xml") && !tempname.ToLower().Contains("meta"))
                    {
                        found = true;
                        // Maps the XML file to its asset folder, then drops a leading zero from
                        // /01 to /09, e.g. .../XML/03.xml becomes .../Assets/03 and then
                        // .../Assets/3.
                        var assetpath = tempname.Replace("/XML/", "/Assets/").Replace(".xml", string.Empty);
                        assetpath = assetpath.Replace("/01", "/1");
                        assetpath = assetpath.Replace("/02", "/2");
                        assetpath = assetpath.Replace("/03", "/3");
                        assetpath = assetpath.Replace("/04", "/4");
                        assetpath = assetpath.Replace("/05", "/5");
                        assetpath = assetpath.Replace("/06", "/6");
                        assetpath = assetpath.Replace("/07", "/7");
                        assetpath = assetpath.Replace("/08", "/8");
                        assetpath = assetpath.Replace("/09", "/9");
                        if (System.IO.Directory.Exists(assetpath))
                        { found = true; }
                        else
                        { found = false; }
                    }
                }
            }
            catch (System.Exception)
            {
                found = false;
            }
            return found;
        }

        #endregion
    }
}
