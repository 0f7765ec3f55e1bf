/*
 * Pairs a column layout with the text to print there; Dispose only drops both references.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace JalvaTec.eForms.EPrint.Core.Matrix
{
  [ExcludeFromCodeCoverage]
  public class MatrixDataColumn : IDisposable
  {
    public MatrixColumn Column;
    public String Value;

    public void Dispose()
    {
      Column = null;
      Value = null;
    }
  }
}
