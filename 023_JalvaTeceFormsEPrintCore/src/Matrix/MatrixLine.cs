/*
 * Layout of one printed line as an ordered list of columns.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace JalvaTec.eForms.EPrint.Core.Matrix
{
  [ExcludeFromCodeCoverage]
  public class MatrixLine
  {
    public List<MatrixColumn> Columns = new List<MatrixColumn>();
  }
}
