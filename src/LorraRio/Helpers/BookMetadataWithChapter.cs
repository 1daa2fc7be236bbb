namespace LorraRio.Helpers
{
    /// <summary>
    /// Has no members, so an instance carries no state.
    /// </summary>
    public class BookMetadataWithChapter
    {
    }
}
