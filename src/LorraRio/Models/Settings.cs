/*
 * Public int fields for a user id and a recent book, both zero by default.
 */
namespace LorraRio.Models
{
    public class Settings
    {
        public int UserID;

        public int RecentBook;

        public Settings()
        {
        }
    }
}
