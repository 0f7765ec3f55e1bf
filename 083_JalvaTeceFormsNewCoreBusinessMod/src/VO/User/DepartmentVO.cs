/*
 * Department entity with a name and a TypeSetorEnum sector type, displayed by its name.
 */
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.VO;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.User {
  public class DepartmentVO : Entity {
    #region Propriedades

    public virtual string Nome { get; set; }

    public virtual TypeSetorEnum TypeSetor { get; set; }

    #endregion Propriedades

    public override string ToString() {
      // A null Nome gives an empty string here, because string.Format writes nothing for a null
      // argument.
      return string.Format("{0}", Nome);
    }
  }
}
