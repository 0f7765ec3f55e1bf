/*
 * Attribute listing FieldNames, with CanBeBothEmpty defaulting to false.
 */
using System;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Validate {
  [Serializable]
  public class ValidateChoiceAttribute : Attribute {
    public string FieldNames;
    public bool CanBeBothEmpty = false;
  }
}
