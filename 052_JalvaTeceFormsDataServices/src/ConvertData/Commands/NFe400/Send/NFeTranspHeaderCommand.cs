/*
 * Opens the transp element and writes the required modFrete tag from field 1 of the input line. No
 * closing transp tag is written here, so whatever is appended to the builder afterwards lands
 * inside transp.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeTranspHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int modFrete = 1;

        public NFeTranspHeaderCommand(string data) : base(data)
        {
            /* Intentionally Blank */
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<transp>");
            var c = Data.Split(AbstractTransformToXml.Separator);
            try
            {
                // A missing field 1 is caught and logged to Engine against the modFrete
                // identifier, which leaves transp open and without a modFrete tag.
                AddTag("modFrete", c[modFrete], sb, NotaTransp, "<transp>");
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaTranspModFrete, "<transp>", "", "Faltou campos necessários", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaTranspModFrete, "<transp>", "", "Erro não identificado", e.Message));
            }
        }
    }
}
