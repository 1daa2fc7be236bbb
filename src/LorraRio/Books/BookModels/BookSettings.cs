namespace LorraRio.Books.BookModels
{
    /// <summary>
    /// The settings of one page, as read from a PageSettings element of a chapter XML file. Every
    /// value is kept as the raw element text; page and chapter numbers are strings.
    /// </summary>
    public class BookSettings
    {
        public BookSettings()
        {
        }

        /// <summary>
        /// Takes the values in the order of the PageSettings children: BookName, PageTitle,
        /// TitleLetter, Epigraph, FundamentoPedagogico, DigitalPageNumber, TextbookPageStart,
        /// TextbookPageEnd, Chapter, Grado, Materia, ContentType, PageStyle, NumberImages,
        /// NumberTitles, NumberGlosaryWords. Language stays null.
        /// </summary>
        public BookSettings(string bookName, string pageTitle, string titleLetter, string epigraph, string pedagogicFundament,
            string digitalPageNumber, string textbookPageStart, string textbookPageEnd, string chapterNumber, string grade,
            string materia, string contentType, string pageStyle, string numberOfImages, string numberOfTitles, string numberOfGlosaryWords)
        {
            BookName = bookName;
            PageTitle = pageTitle;
            TitleLetter = titleLetter;
            Epigraph = epigraph;
            PedagogicFundament = pedagogicFundament;
            DigitalPageNumber = digitalPageNumber;
            TextbookPageStart = textbookPageStart;
            TextbookPageEnd = textbookPageEnd;
            ChapterNumber = chapterNumber;
            Grade = grade;
            Materia = materia;
            ContentType = contentType;
            PageStyle = pageStyle;
            NumberOfImages = numberOfImages;
            NumberOfTitles = numberOfTitles;
            NumberOfGlosaryWords = numberOfGlosaryWords;
        }

        /// <summary>
        /// The same sixteen values followed by Language.
        /// </summary>
        public BookSettings(string bookName, string pageTitle, string titleLetter, string epigraph, string pedagogicFundament,
            string digitalPageNumber, string textbookPageStart, string textbookPageEnd, string chapterNumber, string grade,
            string materia, string contentType, string pageStyle, string numberOfImages, string numberOfTitles, string numberOfGlosaryWords,
            string language)
            : this(bookName, pageTitle, titleLetter, epigraph, pedagogicFundament, digitalPageNumber, textbookPageStart, textbookPageEnd,
                  chapterNumber, grade, materia, contentType, pageStyle, numberOfImages, numberOfTitles, numberOfGlosaryWords)
        {
            Language = language;
        }

        public string BookName { get; set; }
        public string PageTitle { get; set; }
        public string TitleLetter { get; set; }
        public string Epigraph { get; set; }
        public string PedagogicFundament { get; set; }
        public string DigitalPageNumber { get; set; }
        public string TextbookPageStart { get; set; }
        public string TextbookPageEnd { get; set; }
        public string ChapterNumber { get; set; }
        public string Grade { get; set; }
        public string Materia { get; set; }
        public string ContentType { get; set; }
        public string PageStyle { get; set; }
        public string NumberOfImages { get; set; }
        public string NumberOfTitles { get; set; }
        public string NumberOfGlosaryWords { get; set; }
        public string Language { get; set; }
    }
}
