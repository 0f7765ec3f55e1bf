/*
 * Layout of one form: global start and end commands, a line number and its ordered lines.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace JalvaTec.eForms.EPrint.Core.Matrix
{
  [ExcludeFromCodeCoverage]
  public class MatrixForm
  {
    public string StartCmdGlobal;
    public string EndCmdGlobal;

    public int LineNumber;
    public List<MatrixLine> Lines = new List<MatrixLine>();
  }
}
