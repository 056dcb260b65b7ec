namespace BackItUp.OnlineService
{
    /// <summary>
    /// The service behind a cloud account.
    /// </summary>
    public enum CloudStorageProvider
    {
        Ellemex = 0,
        GoogleDrive = 1,
        AmazonDrive = 2,
        OneDrive = 3
    }
}
