namespace LorraRio.Books.BookModels
{
    /// <summary>
    /// Class that represents one choice of an "escoje" (multiple choice) exercise, shown either as
    /// its text or as its picture
    /// </summary>
    public class Option
    {
        /// <summary>
        /// The letter and isCorrect arguments are not stored; only the option text and the
        /// picture path are kept.
        /// </summary>
        public Option( string letter, string option, string isCorrect, string imageURI )
        {
            this.option = option;
            this.imageURI = imageURI;
        }

        public string option { get; set; }
        public string imageURI { get; set; }
    }
}
