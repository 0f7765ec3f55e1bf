using JalvaTec.eForms.eColdWeb.Classes;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Util;

namespace JalvaTec.eForms.eColdWeb.Controllers
{
    public partial class ProcessedDocumentsController
    {
        /// <summary>
        /// Whether the selected Cold table has its event companion table (&lt;table&gt;_EVT), the
        /// table the Cold service writes the document events into.
        /// </summary>
        private bool HasEvent()
        {
            string metadataName = StoreContext.GetSelectedMetadataName(this);
            IColdService service = (IColdService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
            service.ConnectionData = StoreContext.GetColdConnection(this, metadataName);
            return service.TableExists(service.ConnectionData.Tablename + "_EVT");
        }
    }
}
