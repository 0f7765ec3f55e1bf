/*
 * Job settings for CT-e OS entry jobs: the constructor sets the job kind and defaults, and the
 * properties hold the XML config, the SVC-RS and SVC-SP connections, the portrait and landscape
 * forms and a DF-e connection.
 */
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.OutputConnection;

namespace JalvaTec.eForms.Services.Business.TorrelioJob
{
    public class TorrelioEntryCTeOSJobVO : TorrelioEntryJobVO
    {
        #region Construtor

        public TorrelioEntryCTeOSJobVO()
            : base()
        {
            // kind stores the EntryCTeOS job type as the number obtained through GetHashCode.
            kind = TorrelioJobType.EntryCTeOS.GetHashCode();
            ProcessEvents = true;
            XMLConfig = new XMLEntryCTeOSConfigVO();
            // Both send-immediately flags start true and cancel-event integration starts false;
            // the config's own constructor sets its remaining defaults.
            XMLConfig.SendImmediatelyToCold = true;
            XMLConfig.SendImmediatelyToERP = true;
            XMLConfig.IntegrateCancelEventAsProcCanc = false;
        }

        #endregion

        #region Properties

        public XMLEntryCTeOSConfigVO XMLConfig { get; set; }

        public CteConnectionVO SVCRSConnection { get; set; }

        public CteConnectionVO SVCSPConnection { get; set; }

        public FormularyCTeOS FormularyCTeOS { get; set; }

        public FormularyCTeOS FormularyCTeOSLandscape { get; set; }

        public CteConnectionVO CTeDfeConnection { get; set; }

        #endregion
    }
}
