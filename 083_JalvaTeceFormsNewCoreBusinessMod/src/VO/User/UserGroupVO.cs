/*
 * User subtype that also lists its member users, starting from an empty list.
 */
using System.Collections.Generic;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.User {
  public class UserGroupVO : UserVO {
    #region Constructors

    public UserGroupVO() {
      Users = new List<UserVO>();
    }

    #endregion Constructors

    #region Propriedades

    public virtual List<UserVO> Users { get; set; }

    #endregion Propriedades
  }
}
