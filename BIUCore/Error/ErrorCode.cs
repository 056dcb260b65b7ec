namespace BIUCore.Error
{
    /// <summary>
    /// Result of a job operation. SUCCESS, SUCCESSFUL and ERR_SUCCESS are one value.
    /// </summary>
    public enum ErrorCode
    {
        SUCCESS = 0,
        SUCCESSFUL = SUCCESS,
        ERR_SUCCESS = SUCCESS,
        WRITE_OBJECT_FAILED = 1,
        WRITE_OBJECT_FOLDER_FAILED = 2
    }
}
