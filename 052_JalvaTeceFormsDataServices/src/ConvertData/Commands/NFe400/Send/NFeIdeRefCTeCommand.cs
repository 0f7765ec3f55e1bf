/*
 * Writes one NFref element holding the refCTe field from position 1. The closing tag is appended
 * in finally, so the element is closed even when the field is missing and the error goes to the
 * engine.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeIdeRefCTeCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int refCTe = 1;
        public NFeIdeRefCTeCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            // Each call emits its own NFref wrapper, so each referenced document becomes a
            // separate sibling NFref element.
            sb.Append("<NFref>");
            string[] c = Data.Split(Separator);

            try
            {
                AddTag("refCTe", c[refCTe], sb, NotaIdeRefCTe, "<NFref>");
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaIdeRefCTe, "<NFref>", "", "Faltou campos necessários", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaIdeRefCTe, "<NFref>", "", "Erro não identificado", ex.Message));
            }
            finally
            {
                sb.Append("</NFref>");
            }
        }
    }
}
