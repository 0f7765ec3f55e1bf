/*
 * Writes the single required refNFe field from position 1 with no wrapper, to sit between the
 * gPagAntecipado tags written by NFeIdePagAntecipadoHeaderCommand and
 * NFePagAntecipadoFooterCommand. Errors are recorded under the NotaIdeCompraGov context with the
 * gPagAntecipado label.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeIdePagAntecipadoCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int refNFe = 1;
        public NFeIdePagAntecipadoCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] c = Data.Split(Separator);

            try
            {
                // A line with only one field throws here before anything is appended, so no refNFe
                // is written.
                AddTag("refNFe", c[refNFe], sb, NotaIdeCompraGov, "<gPagAntecipado>");
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaIdeCompraGov, "<gPagAntecipado>", "", "Faltou campos necessários", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaIdeCompraGov, "<gPagAntecipado>", "", "Erro não identificado", ex.Message));
            }
        }
    }
}
