using System.Collections.Generic;

namespace LorraRio.Books.BookModels
{
    /// <summary>
    /// Class that represents an "escoje" (multiple choice) exercise: one question and its options
    /// </summary>
    public class EscojeExersice
    {
        /// <summary>
        /// The escogeType and number arguments are not stored. The options are kept as given, so
        /// a deferred query is enumerated again on every read.
        /// </summary>
        public EscojeExersice( string question, string escogeType, string number, IEnumerable<Option> options )
        {
            this.question = question;
            lstEscojeOptions = options;
        }

        public string question { get; set; }
        public IEnumerable<Option> lstEscojeOptions { get; set; }
    }
}
