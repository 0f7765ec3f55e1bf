/*
 * Processor state for cold processing; it adds to the shared processor fields a single flag behind
 * IColdProcessorDTO.
 */
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;

namespace JalvaTec.eForms.New.Core.Business.DTO.Processor.Cold
{
    public class ColdProcessorDTO : ProcessorDTO, IColdProcessorDTO
    {
        /// <summary>
        /// False until set, so a new cold processor is not forbidden by default.
        /// </summary>
        private bool _isForbidden = false;
        public bool IsForbidden
        {
            get
            {
                return this._isForbidden;
            }
            set
            {
                this._isForbidden = value;
            }
        }
    }
}
