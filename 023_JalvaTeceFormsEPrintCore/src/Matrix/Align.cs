/*
 * Horizontal alignment choices: left, center or right.
 */
namespace JalvaTec.eForms.EPrint.Core.Matrix
{
    public enum Align
    {
        Left,
        Center,
        Right,
    }
}
