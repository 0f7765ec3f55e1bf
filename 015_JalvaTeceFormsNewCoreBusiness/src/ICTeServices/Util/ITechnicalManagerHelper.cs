/*
 * Declares one step, not derived from IXmlHelper, that adds technical-manager tags to an XML
 * string for a job kind and estate code, logging through the given ILog.
 */
using System;
using System.Xml.Linq;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using log4net;

using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;

namespace JalvaTec.eForms.New.ICTeServices.Interfaces.Util
{
    /// <summary>
    /// Technical Manager Helper, as TechnicalManagerHelperCTe (017) implements it.
    /// </summary>
    public interface ITechnicalManagerHelper
    {
        /// <summary>
        /// keepTechnicalManager defaults to false.
        /// </summary>
        string AddTechnicalManagerTags(string xml, TorrelioJobTypeEnum jobKind, int estateCode, ILog log, bool keepTechnicalManager = false);
    }
}
