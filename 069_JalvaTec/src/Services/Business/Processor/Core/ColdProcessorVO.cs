/*
 * Extends ProcessorVO with a ColdWebService created per object and replaceable through
 * ColdService, and an IsForbidden flag starting false; clones share the service.
 */
using JalvaTec.eForms.Services.wsCold;

namespace JalvaTec.Services.Business.Processor.Core
{
    public class ColdProcessorVO : ProcessorVO
    {
        private ColdWebService _wsCold = new ColdWebService();
        private bool _isForbidden = false;

        public ColdWebService ColdService
        {
            get { return _wsCold; }
            set { _wsCold = value; }
        }

        public bool IsForbidden
        {
            get { return _isForbidden; }
            set { _isForbidden = value; }
        }
    }
}
