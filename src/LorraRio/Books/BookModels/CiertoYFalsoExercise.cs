using System.Collections.Generic;

namespace LorraRio.Books.BookModels
{
    /// <summary>
    /// Class that represents one "cierto y falso" (true or false) question
    /// </summary>
    public class CiertoYFalsoExercise
    {
        /// <summary>
        /// Strings start empty rather than null, so views can bind to them before any data is
        /// loaded.
        /// </summary>
        public CiertoYFalsoExercise()
        {
            Question = string.Empty;
            QuestionNumber = string.Empty;
        }

        /// <summary>
        /// Only the question and its number are kept; the answers and the custom values are
        /// not stored.
        /// </summary>
        public CiertoYFalsoExercise( string question, string questionNumber, string studentAnwers, string correctAnswer,
                                     string isAnswerCorrect, IEnumerable<CustomValue> customValues )
        {
            Question = question;
            QuestionNumber = questionNumber;
        }

        public string Question { get; set; }
        public string QuestionNumber { get; set; }

        /// <summary>
        /// One custom choice of the question. Its values are not stored.
        /// </summary>
        public class CustomValue
        {
            public CustomValue( string customOption, string isTrue )
            { }
        }
    }
}
