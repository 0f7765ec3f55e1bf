/*
 * Opens gCompraGov and writes three required fields from positions 1 to 3, leaving the element
 * open. A later NFeIdeCompraGovFooterCommand writes the closing tag, and
 * NFeIdeCompraGovrefDFeAntCommand can add refDFeAnt inside before that.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeIdeCompraGovCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int tpEnteGov = 1;
        private static readonly int pRedutor = 2;
        private static readonly int tpOperGov = 3;
        public NFeIdeCompraGovCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<gCompraGov>");
            // The split happens after the opening tag is written, so the tag is present even when
            // fields turn out to be missing.
            string[] c = Data.Split(Separator);

            try
            {
                AddTag("tpEnteGov", c[tpEnteGov], sb, NotaIdeCompraGov, "<gCompraGov>");
                AddTag("pRedutor", c[pRedutor], sb, NotaIdeCompraGov, "<gCompraGov>");
                AddTag("tpOperGov", c[tpOperGov], sb, NotaIdeCompraGov, "<gCompraGov>");
            }
            catch (IndexOutOfRangeException ex)
            {
                // A short line, for example one holding only positions 0 to 2, throws at
                // c[tpOperGov] after tpEnteGov and pRedutor were already written. The error is
                // recorded and the element stays open.
                Engine.CreateError(new TransformError(NumberLine, NotaIdeCompraGov, "<gCompraGov>", "", "Faltou campos necessários", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaIdeCompraGov, "<gCompraGov>", "", "Erro não identificado", ex.Message));
            }
            //Não fazer o sb.Append("</gCompraGov>"); pois ele será feito no footer desta análise
        }
    }
}
