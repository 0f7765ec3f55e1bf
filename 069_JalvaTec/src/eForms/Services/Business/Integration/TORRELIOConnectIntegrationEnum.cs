/*
 * Defines two enums, one for whether an integration record is processed and one for its kind, with
 * a single kind.
 */
namespace JalvaTec.eForms.Services.Business.Integration
{
    public class TORRELIOConnectIntegrationEnum
    {
        public enum TORRELIOConnectIntegrationStatus
        {
            NotProcessed,
            Processed
        }

        public enum TORRELIOConnectIntegrationKind
        {
            RetconsNFeDest
        }
    }
}
