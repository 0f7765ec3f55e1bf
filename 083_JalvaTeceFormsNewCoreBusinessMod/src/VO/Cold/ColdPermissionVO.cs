/*
 * Records a field-level Cold permission for a user or profile on one connection, with value
 * equality over user, connection, field and Denied.
 */
namespace JalvaTec.eForms.New.Core.Business.Model.VO.Cold
{
    public class ColdPermissionVO : JalvaTec.eForms.New.Core.VO.Entity
    {
        public virtual long UserId { get; set; }

        public virtual long ColdConnectionId { get; set; }

        public virtual string FieldName { get; set; }

        public virtual string Expression { get; set; }

        public virtual short Denied { get; set; }

        public virtual long? ProfileId { get; set; }

        /// <summary>
        /// Equals compares the user, connection, field and Denied, and GetHashCode uses the same
        /// fields, so equal permissions get equal hash codes in hashed collections.
        /// </summary>
        public override bool Equals(object obj)
        {
            if(obj == null)
                return false;

            var other = obj as ColdPermissionVO;
            if (other == null)
                return false;

            // Expression and ProfileId play no part, so two rows that differ only in those count
            // as one permission in a set.
            return UserId == other.UserId && ColdConnectionId == other.ColdConnectionId && 
                FieldName == other.FieldName && Denied == other.Denied;
        }

        public override int GetHashCode()
        {
            // Combines the fields with the 17/31 multiply-and-add scheme; unchecked lets the
            // products wrap on overflow instead of throwing, and a null FieldName contributes 0.
            unchecked
            {
                int hash = 17;
                hash = hash * 31 + UserId.GetHashCode();
                hash = hash * 31 + ColdConnectionId.GetHashCode();
                hash = hash * 31 + (FieldName == null ? 0 : FieldName.GetHashCode());
                hash = hash * 31 + Denied.GetHashCode();
                return hash;
            }
        }
    }
}
