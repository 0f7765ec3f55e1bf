
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;

namespace JalvaTec.eForms.New.ICTeServices.Interfaces.Util
{
    /// <summary>
    /// (no implementation in the repository)
    /// </summary>
    public interface IB2BHelperCTe
    {
        string GetXmlEventB2BCTe(string eventXml, string retEventXml, string version);
    }
}
