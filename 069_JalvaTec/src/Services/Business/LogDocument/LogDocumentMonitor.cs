namespace JalvaTec.Services.Business.LogDocument
{
    /// <summary>
    /// Base of the monitor rows LogDocumentStatusCache pages and sorts (LogDocumentMonitorVO for
    /// issued documents); the rows carry their own data.
    /// </summary>
    public class LogDocumentMonitor
    {
    }
}
