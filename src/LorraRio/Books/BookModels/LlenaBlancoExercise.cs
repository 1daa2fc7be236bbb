using System.Collections.ObjectModel;

namespace LorraRio.Books.BookModels
{
    /// <summary>
    /// Class that represents a "llena el blanco" (fill in the blank) exercise
    /// </summary>
    public class LlenaBlancoExercise
    {
        /// <summary>
        /// Strings start empty and the answer list starts empty rather than null, so the loader
        /// can add answers right after creating the exercise.
        /// </summary>
        public LlenaBlancoExercise()
        {
            LlenaBlancoType = 0;
            ExcersiceNumber = string.Empty;
            ExerciseText = string.Empty;
            CorrectAnswers = new ObservableCollection<string>();
        }

        public int LlenaBlancoType { get; set; }
        public string ExcersiceNumber { get; set; }
        public string ExerciseText { get; set; }
        public ObservableCollection<string> CorrectAnswers { get; set; }
    }
}
