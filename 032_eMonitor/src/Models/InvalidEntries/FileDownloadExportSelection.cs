namespace eMonitor.Models.InvalidEntries
{
    /// <summary>
    /// Values of a download model's Selection: VisibleFields (0) takes only the documents whose ids were
    /// sent; any other value takes the whole last search.
    /// </summary>
    public static class FileDownloadExportSelection
    {
        public const int VisibleFields = 0;
    }
}
