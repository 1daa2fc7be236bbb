/*
 * Models a special content box: the text fields of a regular box plus two images with their
 * captions. The nested ExtendedSpecialBox adds two flags, two extra strings, two integers and an
 * orientation flag, and its constructors turn string values into those typed fields. Which
 * constructor is used decides how strictly those strings are parsed.
 */
using System;

namespace LorraRio.Books.BookModels
{

    public class SpContentBox
    {
        public SpContentBox() { }

        public SpContentBox(string id, string title,
         string letra,
         string subtitle, string para, string style,
         string img1, string calce1, string img2, string calce2)
        {

            Id = id;
            Title = title;
            LetraTitulo = letra;
            Subtitle = subtitle;
            ParagraphText = para;
            Style = style;
            ImgUri1 = img1;
            Calce1 = calce1;
            ImgUri2 = img2;
            Calce2 = calce2;
        }

        public string Id { get; set; }
        public string Title { get; set; }
        public string LetraTitulo { get; set; }
        public string Subtitle { get; set; }
        public string ParagraphText { get; set; }
        public string Style { get; set; }

        public string ImgUri1 { get; set; }
        public string Calce1 { get; set; }
        public string ImgUri2 { get; set; }
        public string Calce2 { get; set; }
        
        /// <summary>
        /// Extended Special Content Box
        /// </summary>
        public class ExtendedSpecialBox : SpContentBox
        {

            /// <summary>
            /// Sets every extended field explicitly, so the strings start empty rather than null.
            /// </summary>
            public ExtendedSpecialBox()
            {
                SpecialBoolA = false;
                SpecialBoolB = false;
                SpecialStringA = string.Empty;
                SpecialStringB = string.Empty;
                SpecialValueA = 0;
                SpecialValueB = 0;
                TemplateOrientation = false;
            }
            /// <summary>
            /// Fills only the base fields; the extended strings stay null, the flags false and the
            /// numbers 0.
            /// </summary>
            public ExtendedSpecialBox(string id, string title,
         string letra,
         string subtitle, string para, string style,
         string img1, string calce1, string img2, string calce2)
                : base(id, title, letra, subtitle, para, style, img1, calce1, img2, calce2)
            { }

            //constructor leccion
            public ExtendedSpecialBox(string id, string title,
         string letra,
         string subtitle, string para, string style,
         string img1, string calce1, string img2, string calce2, string hoja, string monumento, string nivelDificultad)
                : base(id, title, letra, subtitle, para, style, img1, calce1, img2, calce2)
            {
                // In the lesson form, hoja and monumento count as true only for "true" or "1",
                // case-sensitive, so "True" gives false. nivelDificultad goes to SpecialStringA,
                // and TemplateOrientation keeps its default false.
                if (hoja == "true" || hoja == "1")
                {
                    SpecialBoolA = true;
                }
                else
                {
                    SpecialBoolA = false;
                }

                if (monumento == "true" || monumento == "1")
                {
                    SpecialBoolB = true;
                }
                else
                {
                    SpecialBoolB = false;
                }

                SpecialStringA = nivelDificultad;
                SpecialStringB = string.Empty;
                SpecialValueA = 0;
                SpecialValueB = 0;

            }

            public ExtendedSpecialBox(string id, string title,
         string letra,
         string subtitle, string para, string style,
         string img1, string calce1, string img2, string calce2,
            string spboolA, string spboolB, string spstringA, string spstringB, string spvalueA, string spvalueB, string templateOrientation)
                : base(id, title, letra, subtitle, para, style, img1, calce1, img2, calce2)
            {
                // Here only the exact text "true" sets a flag, so "1" gives false, unlike in the
                // lesson constructor.
                if (spboolA == "true") { SpecialBoolA = true; } else { SpecialBoolA = false; }
                if (spboolB == "true") { SpecialBoolB = true; } else { SpecialBoolB = false; }
                SpecialStringA = spstringA;
                SpecialStringB = spstringB;
                // Values "0" and empty give 0 without parsing; other text goes through
                // Convert.ToInt32, so "12" gives 12, null gives 0 and non-numeric text throws
                // FormatException.
                if (spvalueA == "0" || spvalueA == string.Empty) { SpecialValueA = 0; } else { SpecialValueA = Convert.ToInt32(spvalueA); }
                if (spvalueB == "0" || spvalueB == string.Empty) { SpecialValueB = 0; } else { SpecialValueB = Convert.ToInt32(spvalueB); }

                // Only "true" sets the orientation flag; anything else, including null, leaves it
                // false.
                if (templateOrientation == "true")
                {
                    TemplateOrientation = true;
                }
                else
                {
                    TemplateOrientation = false;
                }

            }


            /// <summary>
            /// Filled from spvalueA and spvalueB by the full constructor; every other constructor
            /// leaves them 0.
            /// </summary>
            public int SpecialValueA { get; set; }
            public int SpecialValueB { get; set; }

            /// <summary>
            /// Set from hoja and monumento in the lesson constructor and from spboolA and spboolB
            /// in the full one.
            /// </summary>
            public bool SpecialBoolA { get; set; }
            public bool SpecialBoolB { get; set; }

            public string SpecialStringA { get; set; }
            public string SpecialStringB { get; set; }
            
            public bool TemplateOrientation { get; set; }
        }

    }
}
