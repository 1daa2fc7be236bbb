/*
 * Plain content box holding six strings (id, title, LetraTitulo, subtitle, paragraph text and
 * style), with no logic beyond storing them.
 */
namespace LorraRio.Books.BookModels
{
    public class RegContentBox
    {
        /// <summary>
        /// Copies each argument as given, letra into LetraTitulo and para into ParagraphText; no
        /// value is checked or trimmed.
        /// </summary>
        public RegContentBox(string id,
         string title,
         string letra,
         string subtitle,
         string para, 
         string style)
        {
            Id = id;
            Title = title;
            LetraTitulo = letra;
            Subtitle = subtitle;
            ParagraphText = para;
            Style = style;
        }
        /// <summary>
        /// The parameterless constructor lets loaders create the object before they set its
        /// properties.
        /// </summary>
        public RegContentBox() { }
        public string Id { get; set; }
        public string Title { get; set; }
        public string LetraTitulo { get; set; }
        public string Subtitle { get; set; }
        public string ParagraphText { get; set; }
        public string Style { get; set; }

    }
   
}
