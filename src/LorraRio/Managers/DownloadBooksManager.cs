using LorraRio.Models;
using System.Collections.Generic;

namespace LorraRio.Managers
{
     /// <summary>
     /// Shared lists that are static for the whole process. Nothing here makes them thread-safe.
     /// </summary>
     public static class DownloadBooksManager
    {
        /// <summary>
        /// List of books that has to be download
        /// </summary>
         public static List<BookMetadata> lstBMD = new List<BookMetadata>();
        /// <summary>
        /// Queue books that has to be downlad
        /// </summary>
        public static Queue<BookMetadata> queueBMDToDownload=new Queue<BookMetadata>();
      
    }
}
