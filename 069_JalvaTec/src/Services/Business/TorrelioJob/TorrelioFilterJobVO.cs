/*
 * Filter job settings that add a FileIntegration string and an Integration object to
 * TorrelioJobVO, each kept in a private backing field with no default or validation.
 */
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Business.Processor.Core;

namespace JalvaTec.Services.Business.TorrelioJob
{
    public class TorrelioFilterJobVO : TorrelioJobVO
    {
        private string _fileIntegration;
        private AbstractIntegrationVO _integration;

        public string FileIntegration
        {
            get => _fileIntegration;

            set => _fileIntegration = value;
        }

        public AbstractIntegrationVO Integration { get => _integration; set => _integration = value; }        
    }
}
