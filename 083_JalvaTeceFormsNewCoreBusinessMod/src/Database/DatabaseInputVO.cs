/*
 * Entity holding a document's text, a short status code, a job key, a document user and a
 * DataBaseInputConnectionKindEnum kind, all as virtual properties.
 */
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.VO;

namespace JalvaTec.eForms.New.Core.Business.Model.Database {
  public class DatabaseInputVO : Entity {
    #region Propriedades

    public virtual string DocumentData { get; set; }

    public virtual short Status { get; set; }

    public virtual string JobKey { get; set; }

    public virtual string DocumentUser { get; set; }

    public virtual DataBaseInputConnectionKindEnum Kind { get; set; }

    #endregion Propriedades
  }
}
