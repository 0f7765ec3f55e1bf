/*
 * Status entry of a log document for one process, with its kind, date and a numeric CStat.
 */
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.VO;
using System;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument
{
    public class LogDocumentStatusVO : Entity
    {
        public virtual LogDocumentVO Document { get; set; }
        public virtual long LogDocId { get; set; }
        public virtual ProcessVO Process { get; set; }
        public virtual long ProcessId { get; set; }
        public virtual LogDocumentStatusEnum Kind { get; set; }
        public virtual DateTime StatusDate { get; set; }
        /// <summary>
        /// Maps a CStat of 0 to null and back again. Setting null stores 0 because Convert.ToInt32
        /// returns 0 for null, and setting 5 then reads back 5.
        /// </summary>
        public virtual int? CStatNullable
        {
            get
            {
                if (CStat == 0)
                    return null;
                else
                    return  Convert.ToInt32(CStat);
            }
            set
            {
                CStat = Convert.ToInt32(value);
            }
        }
        public virtual int CStat { get; set; }
    }
}
