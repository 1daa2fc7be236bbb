namespace IxveTor.Activities
{
    /// <summary>
    /// Has no members, and a static class cannot be instantiated.
    /// </summary>
    public static class BookSettingsActivity
    {
    }
}
