/*
 * Holds a mask's name, file path and raw bytes, with no logic.
 */
namespace JalvaTec.eForms.EPrint.Core.Domain.Formularies
{
    public class FormularyMask
    {
        public string FilePath { get; set; }

        public string Name { get; set; }

        public byte[] MaskBuffer { get; set; }
    }
}
