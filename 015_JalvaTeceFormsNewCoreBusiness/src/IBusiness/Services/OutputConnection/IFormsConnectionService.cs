/*
 * Declares lookups for FormConnectionVO records on top of the generic IServiceBase members: all
 * active ones, one by address, or one by a print server address read from an XML string, plus a
 * check that takes a connection and returns nothing.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.OutputConnection
{
    /// <summary>
    /// Forms Connection Service, as FormsConnectionServiceImpl (015) implements it.
    /// </summary>
    public interface IFormsConnectionService : IServiceBase<FormConnectionVO>
    {
        List<FormConnectionVO> FindAllActiveFormsConnections();
        FormConnectionVO FindFormByAddress(string address);
        void CheckFormsConnections(FormConnectionVO formConnection);
        /// <summary>
        /// The XML arrives as a raw string, and the HQL-suffixed twin below has the same signature.
        /// </summary>
        FormConnectionVO GetFormsConnectionByPrintServerAddressInExtraDoc(string xml);
        FormConnectionVO GetFormsConnectionByPrintServerAddressInExtraDocHQL(string xml);
        FormConnectionVO FindFormByAddressHQL(string address);
    }
}
