/*
 * Attribute holding field validation settings. MinLenght, MaxLenght and Order default to -1,
 * Optional to false, TagName to empty and MustHaveSeparator to true.
 */
using System;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Validate {
  [Serializable]
  public class ValidateInfoAttribute : Attribute {
    public Type DataType;
    public int MinLenght = -1;
    public int MaxLenght = -1;
    public Boolean Optional = false;
    public String CustomVerifyAction;
    public String UniqueId;
    public int Order = -1;
    public String TagName = String.Empty;
    public Boolean MustHaveSeparator = true;
  }
}
