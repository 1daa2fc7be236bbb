using System.Runtime.CompilerServices;

namespace LorraRio.Books.BookModels
{
    /// <summary>
    /// Class that represents a "full-paragraph" exercise where all questions are written as an answer to a given paragraph
    /// </summary>
    public class ContestaExercise
    {
        /// <summary>
        /// Strings start empty rather than null, so views can bind to them before any data is
        /// loaded.
        /// </summary>
        public ContestaExercise()
        {
            ContestaType = 0;
            ExcersiceNumber = string.Empty;
            ContestaQuestion = string.Empty;
            ContestaParagraph = string.Empty;
        }
        /// <summary>
        /// Class constructor
        /// </summary>
        public ContestaExercise( string excNumber, string question )
        {
            ContestaType = 0;
            ExcersiceNumber = excNumber;
            ContestaQuestion = question;
            // The paragraph is not a constructor argument and stays empty until it is set.
            ContestaParagraph = string.Empty;
        }

        /// <summary>
        /// Properties for the model.
        /// </summary>
        public int ContestaType { get; set; }
        public string ExcersiceNumber { get; set; }
        public string ContestaQuestion { get; set; }
        public string ContestaParagraph { get; set; }
    }

    /// <summary>
    /// Holds one question and the typed answer; its properties stay null until they are assigned.
    /// </summary>
    public class ContestaQuestions
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        public ContestaQuestions()
        { }

        /// <summary>
        /// Displayed Number/Letter of the question
        /// </summary>
        public string QuestionNumber { get; set; }
        /// <summary>
        /// Text of the Question to be displayed
        /// </summary>
        public string Question { get; set; }
        /// <summary>
        /// User-typed answer displayed in the "Answer" Text Box
        /// </summary>
        public string Answer { get; set; }
    }
}
