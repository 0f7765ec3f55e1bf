using JalvaTec.eForms.New.Core.Business.Model.VO.User;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Mail
{
    /// <summary>
    /// Grant or denial of one user's access to one email account.
    /// </summary>
    public class EmailPermissionVO
    {
        public virtual bool Denied { get; set; }

        public virtual UserVO User { get; set; }

        public virtual EmailAccountVO EmailAccount { get; set; }

        public override int GetHashCode()
        {
            // Every instance returns the same hash, so hashed collections fall back to Equals for
            // each comparison.
            return GetType().GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;

            var item = obj as EmailPermissionVO;

            if (item == null) return false;

            // Two permissions are equal when their User and EmailAccount ids match, whatever their
            // Denied values are.
            return User.Id == item.User.Id && EmailAccount.Id == item.EmailAccount.Id;
        }
    }
}
