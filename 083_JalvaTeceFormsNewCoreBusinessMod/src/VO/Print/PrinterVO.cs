/*
 * Named printer with an optional driver reference.
 */
using JalvaTec.eForms.New.Core.VO;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Print
{
    public class PrinterVO : Entity
    {
        public virtual string Name { get; set; }
        public virtual DriverVO Driver { get; set; }
        public virtual long? DriverIdNullable { get; set; }
        /// <summary>
        /// Zero stands for "no driver", stored as a null id; a write of 0 or less clears it.
        /// </summary>
        public virtual long DriverId
        {
            get { return DriverIdNullable.HasValue ? DriverIdNullable.Value : 0; }
            set { DriverIdNullable = value <= 0 ? (long?)null : value; }
        }

    }
}
