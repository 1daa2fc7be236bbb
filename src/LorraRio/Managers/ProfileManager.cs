/*
 * Loads a list of profiles from the XML file at a given path. The static method deserializes the
 * whole list with XmlSerializer through a reader that prohibits DTDs and has no resolver; the
 * constructor holds no state.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LorraRio.Models;
using System.Xml.Serialization;

namespace LorraRio.Managers
{
   public class ProfileManager
    {

       public ProfileManager()
        {
            
        }

       /// <summary>
       /// Method that load profile from xml, this method is for android only.
       /// </summary>
       public static List<Models.Profile> LoadProfile(string path)
       {
           using StreamReader streamReader = new System.IO.StreamReader(path);
           System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(List<Models.Profile>));
           using System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(streamReader, new System.Xml.XmlReaderSettings { DtdProcessing = System.Xml.DtdProcessing.Prohibit, XmlResolver = null });
           // A missing file throws from the StreamReader and malformed XML throws from
           // Deserialize; both readers are disposed when the method returns.
           return (List<Models.Profile>)serializer.Deserialize(xmlReader);
       }
    }
}
