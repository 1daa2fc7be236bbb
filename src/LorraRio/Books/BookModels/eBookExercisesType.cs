namespace LorraRio.Books.BookModels
{
    /// <summary>
    /// Exercise kinds as stored in BookExercises.Type. They are constants rather than an enum
    /// because they are used as case labels on that int. The values are the Type codes of the
    /// ParaCrecerExercises element: -1 special box, 0 pareo, 1 escoje, 3 cierto y falso,
    /// 4 contesta, 5 generic.
    /// </summary>
    public static class eBookExercisesType
    {
        public const int SpecialContent = -1;
        public const int ReferenceMatch = 0;
        public const int Escoje = 1;
        public const int CiertoFals = 3;
        public const int Contesta = 4;
        public const int Generic = 5;
    }
}
