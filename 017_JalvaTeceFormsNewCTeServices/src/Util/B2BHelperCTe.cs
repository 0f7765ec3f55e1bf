using JalvaTec.eForms.New.Core.Business.Impl.Util;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;

namespace JalvaTec.eForms.New.CTeServices.Util
{
    /// <summary>
    /// The B2B helper of the CT-e engine (Spring object "B2BHelperCTe"): the New Core B2B process creation, plus the
    /// CT-e proc documents a B2B output carries, built as the Connector's B2B helper builds them.
    /// </summary>
    public class B2BHelperCTe : B2BHelper, IB2BHelperCTe
    {
        public string GetXmlEventB2BCTe(string eventXml, string retEventXml, string version)
        {
            return JalvaTec.eForms.Services.Business.B2BService.B2BHelper.GetXmlEventB2BCTe(eventXml, retEventXml, version);
        }

        public string GetXmlNullifyB2BCTe(string nullifyXml, string retNullifyXml, string version)
        {
            return JalvaTec.eForms.Services.Business.B2BService.B2BHelper.GetXmlProcNullify(nullifyXml, retNullifyXml, version);
        }
    }
}
