/*
 * Processor state for forms work: an alternative forms connection, an event id and a DCSManager.
 */
using JalvaTec.Services.Util;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;

namespace JalvaTec.eForms.New.Core.Business.DTO.Processor.Forms
{
    public class FormsProcessorDTO : ProcessorDTO, IFormsProcessorDTO
    {
        public FormConnectionVO AlternativeFormsConnection { get; set; }

        public int EventID { get; set; }

        /// <summary>
        /// Created for each instance. Clone on the base class copies the reference, so a clone and
        /// its original share one manager.
        /// </summary>
        public DCSManager DCSManager = new DCSManager();
    }
}
