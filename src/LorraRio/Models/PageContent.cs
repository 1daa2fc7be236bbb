/*
 * Holds the text and image references for one page as string fields, each exposed through a
 * get/set property that stores and returns the value unchanged. The ten-argument constructor fills
 * the page number, intro, question title and box, the first two paragraph titles and texts, and
 * ImageUrl1 with Calce1. The long constructor also fills the chapter fields, the later paragraphs,
 * the second image and the content box. Fields that neither constructor assigns stay null until
 * their setter runs. A nested PalabrasVocabulario type pairs a word with its definition.
 */
namespace LorraRio.Models
{
    /// <summary>
    /// Declared without an access modifier, so it is internal to its assembly, while the nested
    /// PalabrasVocabulario is public.
    /// </summary>
    class PageContent
    {
        /// <summary>
        /// Kept as a string, so no numeric parsing, ordering or range check applies to the page
        /// number.
        /// </summary>
        private string pageNumber;

        private string letraCapitulo;

        private string temaCapitulo;

        /// <summary>
        /// Neither constructor assigns templateType or numeroCapitulo, so both are null until
        /// TemplateType or NumeroCapitulo is set.
        /// </summary>
        private string templateType;

        private string numeroCapitulo;

        private string tituloParr1;

        private string parrafo1;

        private string tituloParr2;

        private string parrafo2;

        /// <summary>
        /// Distinct from imageurlIntro: the long constructor's imgIntro parameter shadows this
        /// field and is stored in imageurlIntro, so this field is filled only through ImgIntro.
        /// </summary>
        private string imgIntro;

        /// <summary>
        /// Like ojoParrafo2, this field is assigned only through its property.
        /// </summary>
        private string logoParrafo;

        private string tituloParr3;

        private string parrafo3;

        private string tituloParr4;

        /// <summary>
        /// There is no parrafo4 field; the long constructor fills this one from its pT2e argument.
        /// </summary>
        private string parrafo5;

        private string ojoParrafo2;

        private string intro;

        private string imageurlIntro;

        private string vocabulario;

        private string questionBox;

        private string questionTitle;

        private string imageurl1;

        private string calce1;

        private string imageurl2;

        private string calce2;

        private string letraContentBox;

        private string tituloContentBox;

        private string imagenContenBox;

        private string contentBoxText;
        /// <summary>
        /// Word and definition pair; PageContent keeps vocabulario as one plain string and holds no
        /// instances of this type itself.
        /// </summary>
        public class PalabrasVocabulario
        {
            private string vocabulario;
            private string definiciónVocabulario;

            /// <summary>
            /// Leaves both fields null until callers set them through the properties.
            /// </summary>
            public PalabrasVocabulario()
            {

            }

            public string Vocabulario
            {
                get
                {
                    return vocabulario;
                }
                set
                {
                    vocabulario = value;

                }
            }

            public string DefiniciónVocabulario
            {
                get
                {
                    return definiciónVocabulario;
                }
                set
                {
                    definiciónVocabulario = value;
                }
            }
        }

        /// <summary>
        /// Arguments come in this order: page number, Parrafo1 text, question title, question box,
        /// Calce1, ImageUrl1, second title, second text, intro, and last the TituloParr1 title. The
        /// first paragraph's text therefore comes before its title. Chapter, content-box,
        /// second-image and later-paragraph fields all stay null.
        /// </summary>
        public PageContent(string pagenumber, string p, string qTitle, string qBox, string c, string image,
                         string t2b, string pT2b, string intr, string titulo1)
        {
            this.parrafo1 = p;
            this.questionBox = qBox;
            this.questionTitle = qTitle;
            this.calce1 = c;
            this.imageurl1 = image;
            this.pageNumber = pagenumber;
            this.tituloParr2 = t2b;
            this.parrafo2 = pT2b;
            this.intro = intr;
            this.tituloParr1 = titulo1;

        }



        /// <summary>
        /// Argument order does not follow field order. T1 goes to TemaCapitulo and lT1 to
        /// LetraCapitulo, T2a and pT2a give the first paragraph, t2b and pT2b the second, and t2c
        /// and pT2c the third. calceImg2 follows pT2c rather than img2, and the four content-box
        /// arguments come last. TemplateType, NumeroCapitulo, ImgIntro, LogoParrafo and OjoParrafo2
        /// are left null.
        /// </summary>
        public PageContent(string pagenumber, string T1, string lT1, string qTitle, string qBox, string vocab,
            string intr, string imgIntro, string T2a, string pT2a, string img1, string calceimg1, string t2b, string pT2b,
                string img2, string t2c, string pT2c, string calceImg2, string t2d, string pT2d, string t2e, string pT2e, string cboxL,
                string cboxTitle, string cboxCont, string cboxImg)
        {
            this.pageNumber = pagenumber;
            this.temaCapitulo = T1;
            // Goes through the LetraCapitulo setter rather than the field; that setter only stores
            // the value, so the result is the same as a direct field write.
            this.LetraCapitulo = lT1;
            this.parrafo1 = pT2a;
            this.questionTitle = qTitle;
            this.questionBox = qBox;
            this.vocabulario = vocab;
            this.intro = intr;
            // imgIntro here is the parameter, not the field, so the intro image URL lands in
            // imageurlIntro and is read back through ImageUrlIntro.
            this.imageurlIntro = imgIntro;
            this.TituloParr1 = T2a;
            this.parrafo1 = pT2a;
            this.imageurl1 = img1;
            this.calce1 = calceimg1;
            this.tituloParr2 = t2b;
            this.parrafo2 = pT2b;
            this.imageurl2 = img2;
            this.tituloParr3 = t2c;
            this.parrafo3 = pT2c;
            this.calce2 = calceImg2;
            // t2d fills TituloParr4, while the text kept in Parrafo5 comes from pT2e.
            this.tituloParr4 = t2d;
            this.parrafo5 = pT2e;
            // The content box is passed in the order letter, title, text, image.
            this.letraContentBox = cboxL;
            this.tituloContentBox = cboxTitle;
            this.contentBoxText = cboxCont;
            this.imagenContenBox = cboxImg;
        }


        /// <summary>
        /// Set by both constructors from their first argument.
        /// </summary>
        public string PageNumber
        {
            get
            {
                return pageNumber;
            }
            set
            {
                pageNumber = value;
            }
        }

        /// <summary>
        /// Set only by the long constructor, from lT1.
        /// </summary>
        public string LetraCapitulo
        {
            get
            {
                return letraCapitulo;
            }
            set
            {
                letraCapitulo = value;
            }
        }

        public string TemaCapitulo
        {
            get
            {
                return temaCapitulo;
            }
            set
            {
                temaCapitulo = value;
            }
        }

        /// <summary>
        /// The only way to fill templateType, since both constructors leave it null.
        /// </summary>
        public string TemplateType
        {
            get
            {
                return templateType;
            }
            set
            {
                templateType = value;
            }
        }

        /// <summary>
        /// The only way to fill numeroCapitulo, since both constructors leave it null.
        /// </summary>
        public string NumeroCapitulo
        {
            get
            {
                return numeroCapitulo;
            }
            set
            {
                numeroCapitulo = value;
            }
        }

        /// <summary>
        /// Filled from titulo1, the last argument of the short constructor, or from T2a in the long
        /// one.
        /// </summary>
        public string TituloParr1
        {
            get
            {
                return tituloParr1;
            }
            set
            {
                tituloParr1 = value;
            }
        }

        /// <summary>
        /// Filled from p in the short constructor and from pT2a in the long one.
        /// </summary>
        public string Parrafo1
        {
            get
            {
                return parrafo1;
            }
            set
            {
                parrafo1 = value;
            }
        }

        public string TituloParr2
        {
            get
            {
                return tituloParr2;
            }
            set
            {
                tituloParr2 = value;
            }
        }

        public string Parrafo2
        {


            get
            {
                return parrafo2;
            }
            set
            {
                parrafo2 = value;
            }
        }

        /// <summary>
        /// Backed by the imgIntro field, which no constructor sets; the intro image given to the
        /// long constructor is read through ImageUrlIntro instead.
        /// </summary>
        public string ImgIntro
        {
            get
            {
                return imgIntro;
            }
            set
            {
                imgIntro = value;
            }
        }

        public string LogoParrafo
        {
            get
            {
                return logoParrafo;
            }
            set
            {
                logoParrafo = value;
            }
        }

        /// <summary>
        /// Set only by the long constructor, from t2c, and paired with Parrafo3 from pT2c.
        /// </summary>
        public string TituloParr3
        {
            get
            {
                return tituloParr3;
            }
            set
            {
                tituloParr3 = value;
            }
        }

        public string Parrafo3
        {
            get
            {
                return parrafo3;
            }
            set
            {
                parrafo3 = value;
            }
        }

        public string TituloParr4
        {
            get
            {
                return tituloParr4;
            }
            set
            {
                tituloParr4 = value;
            }
        }

        /// <summary>
        /// Filled by the long constructor from pT2e.
        /// </summary>
        public string Parrafo5
        {
            get
            {
                return parrafo5;
            }
            set
            {
                parrafo5 = value;
            }
        }

        public string OjoParrafo2
        {
            get
            {
                return ojoParrafo2;
            }
            set
            {
                ojoParrafo2 = value;
            }
        }

        public string Intro
        {
            get
            {
                return intro;
            }
            set
            {
                intro = value;
            }
        }

        /// <summary>
        /// Returns imageurlIntro, which the long constructor fills from its imgIntro parameter.
        /// </summary>
        public string ImageUrlIntro
        {
            get
            {
                return imageurlIntro;
            }
            set
            {
                imageurlIntro = value;
            }
        }

        /// <summary>
        /// A single string; it holds no PalabrasVocabulario entries.
        /// </summary>
        public string Vocabulario
        {
            get
            {
                return vocabulario;
            }
            set
            {
                vocabulario = value;
            }
        }

        public string QuestionBox
        {
            get
            {
                return questionBox;
            }
            set
            {
                questionBox = value;
            }
        }

        public string QuestionTitle
        {
            get
            {
                return questionTitle;
            }
            set
            {
                questionTitle = value;
            }
        }

        /// <summary>
        /// Filled from image in the short constructor and from img1 in the long one; Calce1 holds
        /// the matching caption text.
        /// </summary>
        public string ImageUrl1
        {
            get
            {
                return imageurl1;
            }
            set
            {
                imageurl1 = value;
            }
        }

        public string Calce1
        {
            get
            {
                return calce1;
            }
            set
            {
                calce1 = value;
            }
        }

        public string ImageUrl2
        {
            get
            {
                return imageurl2;
            }
            set
            {
                imageurl2 = value;
            }
        }

        /// <summary>
        /// Set by the long constructor from calceImg2, which is passed after pT2c rather than next
        /// to img2.
        /// </summary>
        public string Calce2
        {
            get
            {
                return calce2;
            }
            set
            {
                calce2 = value;
            }
        }

        public string LetraContentBox
        {
            get
            {
                return letraContentBox;
            }
            set
            {
                letraContentBox = value;
            }
        }

        public string TituloContentBox
        {
            get
            {
                return tituloContentBox;
            }
            set
            {
                tituloContentBox = value;
            }
        }

        /// <summary>
        /// The property name and its backing field imagenContenBox are spelled differently, so
        /// callers must use ImagencContentBox as written; the long constructor fills it from
        /// cboxImg.
        /// </summary>
        public string ImagencContentBox
        {
            get
            {
                return imagenContenBox;
            }
            set
            {
                imagenContenBox = value;
            }
        }

        /// <summary>
        /// Filled by the long constructor from cboxCont, the third content-box argument.
        /// </summary>
        public string ContentBoxText
        {
            get
            {
                return contentBoxText;
            }
            set
            {
                contentBoxText = value;
            }
        }
    }
}
