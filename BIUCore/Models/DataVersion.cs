namespace LocalFileRestore
{
    /// <summary>
    /// Format version of a job's data.
    /// </summary>
    public enum DataVersion
    {
        DataVersion_NOTAJOB = 0,
        DataVersion_V3_CURRENT = 1,
        DataVersion_V3_Mig = 2
    }
}
