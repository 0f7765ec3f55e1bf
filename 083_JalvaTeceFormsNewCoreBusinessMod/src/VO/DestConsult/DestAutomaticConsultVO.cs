/*
 * Automatic destination consult that is bound to an output connection.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.DestConsult
{
    public class DestAutomaticConsultVO : DestConsultVO
    {
        public virtual OutputConnectionVO Connection { get; set; }

        /// <summary>
        /// Equal when the job Id, CnpjDest and connection Id all match; Nsu and dates are ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            DestAutomaticConsultVO other = (DestAutomaticConsultVO)obj;

            return Job.Id == other.Job.Id && CnpjDest == other.CnpjDest && 
                   Connection.Id == other.Connection.Id;
        }
    }
}
