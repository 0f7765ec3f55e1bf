/*
 * Describes one field of a matrix line: start column, width, alignment, multiline flag and
 * surrounding commands.
 */
using System.Diagnostics.CodeAnalysis;

namespace JalvaTec.eForms.EPrint.Core.Matrix
{
  [ExcludeFromCodeCoverage]
  public class MatrixColumn
  {
    public int XPos;
    public int Size;
    public int isMultiline;
    public string Id;

    public string StartCmd;
    public string EndCmd;

    public Align Alignment;
  }
}
