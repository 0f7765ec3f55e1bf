/*
 * Entity pairing an integer cstat with a message text, a MessageKindEnum kind and an Allowed flag,
 * all as overridable properties.
 */
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.VO;

namespace JalvaTec.eForms.New.Core.Business.Model.VO {
  public class CstatMessagesVO : Entity {
    #region Propriedades

    public virtual bool Allowed { get; set; }

    public virtual string Message { get; set; }

    public virtual int Cstat { get; set; }

    public virtual MessageKindEnum MessageKind { get; set; }

    #endregion Propriedades
  }
}
