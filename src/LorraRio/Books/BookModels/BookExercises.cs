using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

namespace LorraRio.Books.BookModels
{
    public class BookExercises
    {
        public BookExercises()
        {
            // Every list starts empty rather than null, so a set that carries only one exercise
            // kind can still be enumerated for the other kinds.
            Id = 0; AssignmentCode = 0; SpecialContentBox = new SpContentBox.ExtendedSpecialBox();
            PareoExerciseList = new ObservableCollection<PareoExercise>(); ContestaExerciseList = new ObservableCollection<ContestaExercise>();
            EscojeExersiceList = new ObservableCollection<EscojeExersice>(); LlenaBlancoExcersiceList = new ObservableCollection<LlenaBlancoExercise>();
            CiertoYFalsoExerciseList = new ObservableCollection<CiertoYFalsoExercise>(); GenericExerciseList = new ObservableCollection<GenericExercise>();
            // Type starts at -1, so a set whose type was never assigned can be told apart from
            // type 0.
            Type = -1; iconUri = string.Empty;
            Title = string.Empty; exerciseSkill = string.Empty; exerciseImageURL = string.Empty;
        }

        #region public interface...
        public int Id { get; set; }
        public int AssignmentCode { get; set; }
        public int Type { get; set; }
        public int SubType { get; set; }
        public string iconUri { get; set; }
        public string Title { get; set; }

        public string exerciseSkill { get; set; }
        public string exerciseImageURL { get; set; }
        public SpContentBox.ExtendedSpecialBox SpecialContentBox { get; set; }
        public ObservableCollection<PareoExercise> PareoExerciseList { get; set; }
        /// <summary>
        /// Declared as IEnumerable even though the constructor creates an ObservableCollection, so
        /// callers see no Add and any sequence can be assigned; only the Pareo and LlenaBlanco
        /// lists keep the observable type.
        /// </summary>
        public IEnumerable<ContestaExercise> ContestaExerciseList { get; set; }
        public IEnumerable<EscojeExersice> EscojeExersiceList { get; set; }
        public ObservableCollection<LlenaBlancoExercise> LlenaBlancoExcersiceList { get; set; }
        public IEnumerable<CiertoYFalsoExercise> CiertoYFalsoExerciseList { get; set; }
        public IEnumerable<GenericExercise> GenericExerciseList { get; set; }

        #endregion

        /// <summary>
        /// Exercise kinds of the review pages, compared with Type in case labels, so they are
        /// constants rather than an enum. They follow the Type codes of the ParaCrecerExercises
        /// element in the same order: -1 box contents, 0 to 2 the exercises without a review view,
        /// 3 cierto y falso, 4 contesta and 5 the generic instructions.
        /// </summary>
        public static class ExerciseType
        {
            public const int Contenidos = -1;
            public const int Ejercicios = 0;
            public const int Caja = 1;
            public const int Completa = 2;
            public const int CierroYFalso = 3;
            public const int Contesta = 4;
            public const int Instructions = 5;
        }
    }

    /// <summary>
    /// Main class that handles all exercises 
    /// </summary>
    public class ExerciseViewModel
    {
        private ObservableCollection<BookExercises> _ItemsSource = new ObservableCollection<BookExercises>();

        public ExerciseViewModel() { }

        /// <summary>
        /// The setter swaps in a new collection without raising any notification, so views bound to
        /// the old collection are not updated.
        /// </summary>
        public ObservableCollection<BookExercises> ItemsSource
        {
            get { return _ItemsSource; }
            set { _ItemsSource = value; }
        }

        PareoExercise pareo { get; set; }
        ContestaExercise contesta { get; set; }
        LlenaBlancoExercise llenaBlancos { get; set; }
    }
}
