/*
 * Carries a form's name, the raw bytes of its mask and a file extension, all set together through
 * the one constructor.
 */
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace JalvaTec.eForms.EPrint.Core.DTO
{
    [ExcludeFromCodeCoverage]
    public class FormularyDTO
    {
        public string FormularyName { get; set; }

        public byte[] MaskBuffer { get; set; }

        public string Extension { get; set; }

        public FormularyDTO(string formName, byte[] maskBuffer, string extension)
        {
            this.FormularyName = formName;
            this.MaskBuffer = maskBuffer;
            this.Extension = extension;
        }
    }
}
