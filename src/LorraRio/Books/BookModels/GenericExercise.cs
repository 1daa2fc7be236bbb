namespace LorraRio.Books.BookModels
{
    /// <summary>
    /// Class that represents a generic exercise: a numbered question with no answer check
    /// </summary>
    public class GenericExercise
    {
        public GenericExercise( string number, string question )
        {
            Number = number;
            Question = question;
        }

        public string Number { get; set; }
        public string Question { get; set; }
    }
}
