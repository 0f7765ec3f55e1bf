/*
 * User entity with name, password, kind, department, admin/master flags and a master user. Its
 * permissions live in a UserConfigXmlVO, exposed as XML text through ConfigXml. A new instance
 * already has an empty MasterChilds list and a default configuration.
 */
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Model.Util;
using JalvaTec.eForms.New.Core.VO;
using System.Collections.Generic;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.User {
  public class UserVO : Entity {
    public UserVO() {
      MasterChilds = new List<UserVO>();
    }

    public virtual IList<UserVO> MasterChilds { get; set; }

    public virtual UserConfigXmlVO UserConfigXml { get; set; } = new UserConfigXmlVO();

    public virtual string ConfigXml {
      // Reading serializes the current UserConfigXml. Writing replaces it with the deserialized
      // text.
      get { return SerializeHelper.Serialize(UserConfigXml, false); }
      set { UserConfigXml = (UserConfigXmlVO)SerializeHelper.Deserialize(value, typeof(UserConfigXmlVO)); }
    }

    public virtual bool IsMaster { get; set; }

    /// <summary>
    /// Usuário master quando existir é do tipo grupo
    /// </summary>
    public virtual UserVO Master { get; set; }

    public virtual short EntryOperationKind { get; set; }

    public virtual short TabMonitor { get; set; }

    public virtual bool ChangePassword { get; set; }

    public virtual bool IsAdmin { get; set; }

    public virtual UserKindEnum Kind { get; set; }

    public virtual string Name { get; set; }

    public virtual string Password { get; set; }

    public virtual DepartmentVO Department { get; set; }

    /// <summary>
    /// Identity rests on Id alone, so a user and a changed copy with the same Id compare equal.
    /// Because the cast uses "as UserVO", a UserGroupVO with the same Id also counts as equal.
    /// </summary>
    public override bool Equals(object obj) {
      if (obj == null) return false;

      var other = obj as UserVO;
      if (other == null) return false;

      return Id == other.Id;
    }

    public override int GetHashCode() {
      // Hash comes from the same Id that Equals compares, keeping the two consistent.
      return Id.GetHashCode();
    }
  }
}
