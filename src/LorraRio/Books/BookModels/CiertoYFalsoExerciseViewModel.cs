/*
 * Pairs an integer type, starting at zero, with a CiertoYFalsoExercise that the constructor
 * creates so it starts non-null.
 */
using System.Runtime.CompilerServices;

namespace LorraRio.Books.BookModels
{
    public class CiertoYFalsoExerciseViewModel
    {
        public CiertoYFalsoExerciseViewModel()
        {
            CiertoYFalsoType = 0;
            CiertoYFalso = new CiertoYFalsoExercise();
        }
        public int CiertoYFalsoType { get; set; }
        public CiertoYFalsoExercise CiertoYFalso { get; set; }
    }
}
