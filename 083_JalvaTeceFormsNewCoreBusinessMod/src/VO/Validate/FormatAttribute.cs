/*
 * Attribute carrying a format string, a format id and a function name.
 */
using System;


namespace JalvaTec.eForms.New.Core.Business.Model.VO.Validate {
  [Serializable]
  public class FormatAttribute : Attribute {
    public String FormatString;
    public String FormatId;
    public String FormatFunction;
  }
}
