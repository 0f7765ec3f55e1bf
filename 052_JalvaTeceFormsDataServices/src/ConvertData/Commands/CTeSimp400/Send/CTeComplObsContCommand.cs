/*
 * Writes one ObsCont element, with the xCampo value passed to AddAttributes and the xTexto field
 * as a child tag. Nothing at all is written when xTexto is empty. The method closes the element
 * itself.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    /// <summary>
    /// Classe responsável por gerenciar o grupo ObsCont
    /// </summary>
    public class CTeComplObsContCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="data"></param>
        public CTeComplObsContCommand(string data)
            : base(data)
        {
        }

        /// <summary>
        /// Index 1 of the split line, used as the xCampo attribute value.
        /// </summary>
        private static readonly int xCampo = 1;
        /// <summary>
        /// Index 2 of the split line, the observation text.
        /// </summary>
        private static readonly int xTexto = 2;
        /// <summary>
        /// Define a ordem da criação do XML
        /// CTeInfCTe- Compl
        /// </summary>
        /// <param name="sb"></param>
        public void Execute(StringBuilder sb)
        {
            // Split keeps empty entries, so an empty text field is present at index 2 and reaches
            // the emptiness check below.
            string[] values = Data.Split(AbstractTransformToXml.Separator);

            try
            {
                // Index 2 is read before anything is appended. A short line throws here and leaves
                // the output unchanged, and an empty text writes nothing and records no error.
                if (!string.IsNullOrEmpty(values[xTexto]))
                {
                    // AddAttributes receives the element name, the attribute name and its value,
                    // plus the group code.
                    AddAttributes("ObsCont", "xCampo", values[xCampo], sb, ConhecimentoComplObsCont);
                    // AddTag also receives the group code and the parent tag name "<ObsCont>".
                    AddTag("xTexto", values[xTexto], sb, ConhecimentoComplObsCont, "<ObsCont>");
                    
                    
                    // The closing tag is written here because the element was begun by
                    // AddAttributes above.
                    sb.Append("</ObsCont>");
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                // Missing fields are reported as "Falta Campos" with the ObsCont group code.
                this.Engine.CreateError(new TransformError(NumberLine, ConhecimentoComplObsCont, "<ObsCont>", string.Empty, "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                // Other failures are logged generically and conversion continues.
                this.Engine.CreateError(new TransformError(NumberLine, ConhecimentoComplObsCont, "<ObsCont>", string.Empty, "Problema não identificado", ex.Message));
            }
        }
    }
}
