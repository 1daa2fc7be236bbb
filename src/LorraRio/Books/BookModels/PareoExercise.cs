/*
 * Models a matching exercise: a PareoExercise owns a list of PareoItem rows, and LoadComboBox
 * gives every row a dropdown listing the AnswerNumber of every row. Items must be in the list with
 * their AnswerNumber set before LoadComboBox runs, because options are copied at call time.
 * Options are only appended, so calling it twice fills each dropdown with every option twice.
 */
using System.Linq;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

namespace LorraRio.Books.BookModels
{
    public class PareoExercise
    {
        public PareoExercise()
        {
            // The list starts empty so items can be added before LoadComboBox runs.
            lstPareoItem = new ObservableCollection<PareoItem>();
        }

        public ObservableCollection<PareoItem> lstPareoItem { get; set; }
        public int PareoType { get; set; }
        public string PareoDescription { get; set; }

        /// <summary>
        /// For n items this appends n options to each item, n×n in all: with three items whose
        /// AnswerNumbers are a, b and c, every item gets a, b, c in list order, its own answer
        /// included.
        /// </summary>
        public void LoadComboBox()
        {
            for( var i = 0; i < lstPareoItem.Count( ); i++ )
			{
                for( var j = 0; j < lstPareoItem.Count( ); j++ )
                    lstPareoItem[i].ComboOptions.Add( lstPareoItem[j].AnswerNumber );
			}
        }

        public void VerifyAnswer()
        { }
    }

    /// <summary>
    /// Class that represents a single question/answers item for the "pareo" exercise
    /// </summary>
    public class PareoItem
    {
        public PareoItem()
        {
            Question = string.Empty;
            QuestionNumber = string.Empty;
            StudentAnwers = 0;
            IsQuestionCorrect = false;
            QuestionOption = string.Empty;
            IsQuestionUsed = false;
            QuestionNumber = string.Empty;
            AnswerOption = string.Empty;
            AnswerNumber = string.Empty;
            AnswerTo = 0;
            IsAnswerUsed = false;
            // Each item gets its own empty options list, so LoadComboBox can add to it without a
            // null check.
            ComboOptions = new ObservableCollection<string>();
        }
        public PareoItem( string number, int correct, int ansTo )
        {
            Question = string.Empty;
            QuestionNumber = number;
            StudentAnwers = 0;
            IsQuestionCorrect = false;
            QuestionOption = string.Empty;
            IsQuestionUsed = false;
            AnswerOption = string.Empty;
            AnswerNumber = string.Empty;
            AnswerTo = ansTo;
            IsAnswerUsed = false;
            ComboOptions = new ObservableCollection<string>();
        }

        #region public interface...
        public string Question { get; set; }
        public string QuestionNumber { get; set; }
        public int StudentAnwers { get; set; }
        public ObservableCollection<string> ComboOptions { get; set; }
        public bool IsQuestionCorrect { get; set; }
        public string QuestionOption { get; set; }
        public bool IsQuestionUsed { get; set; }
        public string AnswerOption {get; set;}
        public string AnswerNumber { get; set; }
        public int AnswerTo { get; set; }
        public bool IsAnswerUsed { get; set; }
        #endregion
    }
}
