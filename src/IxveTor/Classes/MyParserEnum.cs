namespace IxveTor.Classes
{
    public class MyParserEnum
    {
        /// <summary>
        /// Font colour codes of the book styles (BookStyleAssets.ColorT1). Values are implicit
        /// from zero, so reordering changes any stored number.
        /// </summary>
        public enum FontColorsEnum { Darkred, Darkblue, Orange, Green, Purple, Lightblue, Black, Lightgray, Gray, White, Yellow, Fuchsia, LightGreen, GreenDark, LayoutGreen, Turquoise, LayoutRed, UnidadPurple, UnidadPurpleDark, UnidadOrange, UnidadPurpleLight, UnidadBlue }
    }
}
