/*
 * Binds a form layout to its filled lines; Dispose disposes each line, then nulls the list, so a
 * second call returns at once.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace JalvaTec.eForms.EPrint.Core.Matrix
{
  [ExcludeFromCodeCoverage]
  public class MatrixDataForm : IDisposable
  {
    public MatrixForm Form;
    public List<MatrixDataLine> Lines = new List<MatrixDataLine>();

    public void Dispose()
    {
      if (null == Lines) return;
      Lines.ForEach((mdl) => mdl.Dispose());
      Lines.Clear();
      Lines = null;
    }
  }
}
