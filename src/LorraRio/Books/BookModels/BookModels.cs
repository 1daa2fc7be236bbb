/*
 * Enumerations for header levels, colour names and notebook header styles for each subject. Their
 * numeric values follow declaration order, starting at zero.
 */
namespace LorraRio.Books.BookModels
{
    public enum Headers { Header1, Header2, Header3, Header4, Header5, Header6, Header7, Header8, Header9, Header10, Header11, Header12, Header13, Header14, Header15 }
    /// <summary>
    /// Inserting or reordering members renumbers every member that follows.
    /// </summary>
    public enum ColorPallete { ROJO, AZUL, ANARANJADO, NEGRO, VERDE, CienciasHeader, VIOLETA, CYAN, GRISCLARO, GRISOBSCURO, BLANCO }
    public enum HeadersCuadernos { Ciencias_Header_1, Ciencias_Header_2, EstudiosSociales_Header_1, EstudiosSociales_Header_2, Ingles_Header_1, Ingles_Header_2, Ingles_Header_3, Espanol_Header_1, Espanol_Header_2, Espanol_Header_3 }
}
