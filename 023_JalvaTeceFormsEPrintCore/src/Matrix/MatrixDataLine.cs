/*
 * Binds a line layout to its filled columns; Dispose disposes each column, clears and nulls the
 * list, so repeated calls do nothing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace JalvaTec.eForms.EPrint.Core.Matrix
{
  [ExcludeFromCodeCoverage]
  public class MatrixDataLine : IDisposable
  {
    public MatrixLine Lines;
    public List<MatrixDataColumn> Columns = new List<MatrixDataColumn>();

    public void Dispose()
    {
      if (null == Columns) return;
      Columns.ForEach((mdc) => mdc.Dispose());
      Columns.Clear();
      Columns = null;
    }
  }
}
