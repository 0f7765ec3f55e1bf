/*
 * Wraps field 1 of the input line in a required refNFeSig tag inside an NFref element.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send.Ide
{
    public class NFeIdeRefNFeSigCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int refNFeSig = 1;

        public NFeIdeRefNFeSigCommand(string data) : base(data)
        {
            /* Intentionally Blank */
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<NFref>");
            var c = Data.Split(AbstractTransformToXml.Separator);
            // A line without field 1 throws here and is logged to Engine as missing fields; any
            // other exception is logged as unidentified. Both reports carry the line number.
            try
            {
                AddTag("refNFeSig", c[refNFeSig], sb, NotaIdeRefNFeSig, "<NFref>");
            }

            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaIdeRefNFeSig, "<NFref>", "", "Faltou campos necessários", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaIdeRefNFeSig, "<NFref>", "", "Erro não identificado", e.Message));
            }
            finally
            {
                // NFref is closed whatever happens, so the output stays well formed even when the
                // error path was taken.
                sb.Append("</NFref>");
            }
        }
    }
}
