using System;

namespace LorraRio.Books.BookModels
{
    /// <summary>
    /// The style of one page, as read from a StyleSettings element of a chapter XML file. Only the
    /// header, the title colour, the default font size and the special box colour are kept, as
    /// numbers; the other values are taken in the element order but not stored.
    /// </summary>
    public class BookStyleAssets
    {
        /// <summary>
        /// Every number starts at 0, so a page shown before any style is loaded uses header 1 and
        /// the first colour code.
        /// </summary>
        public BookStyleAssets()
        {
            HeaderUri = 0;
            ColorT1 = 0;
            DefaultFontSize = 0;
            SpecialBoxColor = 0;
        }

        /// <summary>
        /// Takes the first seventeen StyleSettings children in order. SpecialBoxColor stays 0.
        /// The kept values must be whole numbers; other text throws FormatException, and null
        /// gives 0 through Convert.ToInt32.
        /// </summary>
        public BookStyleAssets(string headerUri, string tipographyTT, string tipographyT1, string tipographyT2, string tipographyT3,
            string tipographyRegularText, string colorT1, string colorLetterT1, string colorT2, string colorT3, string colorRegularText,
            string colorAlternateColor, string colorStripes, string defaultFontSize, string maxFontSize, string minFontSize, string pageNumberIcon)
        {
            HeaderUri = Convert.ToInt32(headerUri);
            ColorT1 = Convert.ToInt32(colorT1);
            DefaultFontSize = Convert.ToInt32(defaultFontSize);
            SpecialBoxColor = 0;
        }

        /// <summary>
        /// The same seventeen values followed by SpecialButtonColor and SpecialBoxColor; only the
        /// box colour is kept.
        /// </summary>
        public BookStyleAssets(string headerUri, string tipographyTT, string tipographyT1, string tipographyT2, string tipographyT3,
            string tipographyRegularText, string colorT1, string colorLetterT1, string colorT2, string colorT3, string colorRegularText,
            string colorAlternateColor, string colorStripes, string defaultFontSize, string maxFontSize, string minFontSize, string pageNumberIcon,
            string specialButtonColor, string specialBoxColor)
            : this(headerUri, tipographyTT, tipographyT1, tipographyT2, tipographyT3, tipographyRegularText, colorT1, colorLetterT1,
                  colorT2, colorT3, colorRegularText, colorAlternateColor, colorStripes, defaultFontSize, maxFontSize, minFontSize, pageNumberIcon)
        {
            SpecialBoxColor = Convert.ToInt32(specialBoxColor);
        }

        /// <summary>
        /// Zero-based header number; the header picture is "Headers/" + (HeaderUri + 1) + ".png".
        /// </summary>
        public int HeaderUri { get; set; }
        /// <summary>
        /// A MyParserEnum.FontColorsEnum code for the page title.
        /// </summary>
        public int ColorT1 { get; set; }
        public int DefaultFontSize { get; set; }
        /// <summary>
        /// Colour index of the special-box pop-up frame.
        /// </summary>
        public int SpecialBoxColor { get; set; }
    }
}
