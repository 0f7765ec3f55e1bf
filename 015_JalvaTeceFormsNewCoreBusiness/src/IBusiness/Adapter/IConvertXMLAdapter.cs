/*
 * Narrows the adapter contract for XML input to its processor type.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Adapter
{
    /// <summary>
    /// ConvertXML Adapter, as AbstractConvertXMLAdapter (015) implements it.
    /// </summary>
    public interface IConvertXMLAdapter : IAdapter
    {
        /// <summary>
        /// Hides IAdapter.ProcessorType, so one public property serves calls made through either
        /// interface.
        /// </summary>
        ProcessorEnum ProcessorType { get; set; }
    }
}
