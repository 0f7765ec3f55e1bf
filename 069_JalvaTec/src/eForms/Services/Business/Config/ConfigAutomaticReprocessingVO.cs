/*
 * Holds automatic retry settings: whether pending EPEC items are synced and rejected documents
 * reprocessed, each with its own attempt count and wait between attempts, plus two
 * rejection-status strings.
 */
namespace JalvaTec.eForms.Services.Business.Config
{
    public class ConfigAutomaticReprocessingVO
    {
        public bool SyncPendingEPEC { get; set; }
        public int NumberOfAttemptsEPEC { get; set; }
        public int TimeBetweenAttemptsEPEC { get; set; }

        public bool AutReprocessRejectedDoc { get; set; }
        public int NumberOfAttempts { get; set; }
        public int TimeBetweenAttempts { get; set; }

        public string OutputCStatReject { get; set; }

        public string EntryCStatReject { get; set; }

        public bool ReturnCompletedEPECSyncAttemptsWSCS { get; set; }
    }
}
