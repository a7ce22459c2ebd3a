namespace ActivitiesInterface
{
    /// <summary>
    /// What the user chose on the desktop program's page; an activity that waits for user input
    /// reads it from the storage.
    /// </summary>
    public enum UserAction
    {
        None,
        Ok,
        Retry,
        Skip,
        Start,
        Exit,
        Continue
    }
}
