namespace LorraRio.Books.BookModels
{
    /// <summary>
    /// Kind of a multimedia element, stored in the book data as the number of its Type element.
    /// Values are implicit from zero in the order of MediaType.MediaMapping, so reordering changes
    /// any stored number.
    /// </summary>
    public enum MultimediaType { Audio, Image, Video, Link }
}
