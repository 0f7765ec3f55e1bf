/*
 * Adds text-conversion state to the adapter contract: a document-validation flag, a list of
 * IErrorDTO conversion errors and an XML helper.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Adapter
{
    /// <summary>
    /// ConvertTXT Adapter, as AbstractConvertTXTAdapter (015) implements it.
    /// </summary>
    public interface IConvertTXTAdapter : IAdapter
    {
        /// <summary>
        /// Hides IAdapter.ProcessorType; one public property satisfies both interfaces, while
        /// explicit implementations could keep them apart.
        /// </summary>
        ProcessorEnum ProcessorType { get; set; }
        bool ValidateSendDocuments { get; set; }
        List<IErrorDTO> ConversionErrors { get; set; }
        IXmlHelper xmlHelper { get; set; }
    }
}
