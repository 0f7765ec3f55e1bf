/*
 * Links a job and a user with a Denied flag. Two instances are equal when job Id, user Id and
 * Denied all match.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.User {
  public class MonitorPermissionVO {
    #region Propriedades

    public virtual bool Denied { get; set; }

    public virtual TorrelioJobVO Job { get; set; }

    public virtual UserVO User { get; set; }

    #endregion Propriedades

    #region Methods

    public override bool Equals(object obj) {
      if (obj == null)
        return false;

      MonitorPermissionVO p = obj as MonitorPermissionVO;

      if (p == null)
        return false;

      // Job and User must be set on both objects, since their Id values are read directly.
      return Job.Id == p.Job.Id && User.Id == p.User.Id && Denied == p.Denied;
    }

    public override int GetHashCode() {
      // Every instance gets the same hash (its type's). This stays consistent with Equals whatever
      // Job, User or Denied hold.
      int hashCode = GetType().GetHashCode();

      return hashCode;
    }

    #endregion Methods
  }
}
