namespace LorraRio.Books.BookModels
{
    /// <summary>
    /// Exercise layouts as stored in BookExercises.SubType, compared with that int. The four
    /// pareo layouts are numbered from 0 and the text escoje layout follows them; any other
    /// SubType of an escoje exercise shows its options as pictures.
    /// </summary>
    public static class eBookExercisesSubType
    {
        public const int ReferenceMatchText = 0;
        public const int ReferenceMatchMixed = 1;
        public const int ReferenceMatchImageIsNumb = 2;
        public const int ReferenceMatchImageQuestIsImage = 3;
        public const int EscojeText = 4;
    }
}
