/*
 * Pairs a way connection's configuration with the reusable field holder built from it, cached per
 * way id.
 */
using JalvaTec.eForms.VO.Connection.OutputConnection;

namespace JalvaTec.Services.Business.Way
{
    class WayManagerData
    {
        public WayConnectionVO WayConnection;
        public WayDocumentData WayDocument;
    }
}
