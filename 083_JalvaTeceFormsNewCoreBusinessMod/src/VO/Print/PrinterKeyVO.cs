/*
 * Key string that links a printer to an optional user.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.User;
using JalvaTec.eForms.New.Core.VO;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Print
{
    public class PrinterKeyVO : Entity
    {
        public virtual long PrinterId { get; set; }
        public virtual string PrinterKey { get; set; }
        public virtual long? UserIdNullable { get; set; }
        /// <summary>
        /// Zero means "no user". A write of zero or less stores null, and a null reads back as 0.
        /// </summary>
        public virtual long UserId
        {
            get { return UserIdNullable.HasValue ? UserIdNullable.Value : 0; }
            set { UserIdNullable = value <= 0 ? (long?)null : value; }
        }
        public virtual UserVO User { get; set; }
        public virtual PrinterVO Printer { get; set; }
    }
}
