/*
 * Adds the optional refDFeAnt value from position 1 directly into sb with no wrapper tag, so it
 * relies on running while gCompraGov is open. Errors are reported under the gCompraGov context.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    internal class NFeIdeCompraGovrefDFeAntCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int refDFeAnt = 1;
        public NFeIdeCompraGovrefDFeAntCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] c = Data.Split(Separator);

            try
            {
                // The whole array and the position are passed, so the helper receives the index
                // rather than a value read here; this method makes no c[...] access.
                AddOptionalTag("refDFeAnt", c, refDFeAnt, sb);
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaIdeCompraGov, "<gCompraGov>", "", "Faltou campos necessários", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaIdeCompraGov, "<gCompraGov>", "", "Erro não identificado", ex.Message));
            }
        }
    }
}
