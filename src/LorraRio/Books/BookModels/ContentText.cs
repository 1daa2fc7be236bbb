namespace LorraRio.Books.BookModels
{
    /// <summary>
    /// One running-text item of a page, or one teacher-guide section, as read from a chapter XML
    /// file: a title, a paragraph and a flag that marks the title as a subtitle.
    /// </summary>
    public class ContentText
    {
        /// <summary>
        /// Strings start empty rather than null, so the empty sections of a default
        /// TeacherContent can be trimmed and shown without null checks.
        /// </summary>
        public ContentText()
        {
            Title = string.Empty;
            IsSubtitle = false;
            ParagraphText = string.Empty;
        }

        /// <summary>
        /// Takes the values in the order the loaders read them from the XML: Id, Title,
        /// IsSubtitle, ParagraphText. The id is not stored. Only the exact text "true" marks a
        /// subtitle, so "True", "1" or an empty element give false.
        /// </summary>
        public ContentText(string id, string title, string isSubtitle, string paragraphText)
        {
            Title = title;
            IsSubtitle = isSubtitle == "true";
            ParagraphText = paragraphText;
        }

        public string Title { get; set; }
        public bool IsSubtitle { get; set; }
        public string ParagraphText { get; set; }
    }
}
