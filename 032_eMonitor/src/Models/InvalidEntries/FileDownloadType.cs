/*
 * Two file download types: Download is 0 and Export is 1, by default.
 */
namespace eMonitor.Models.InvalidEntries
{
    public enum FileDownloadType
    {
        Download,
        Export
    }
}
