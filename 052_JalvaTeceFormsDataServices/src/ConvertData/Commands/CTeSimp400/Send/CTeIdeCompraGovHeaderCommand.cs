/*
 * Opens gCompraGov and writes the three required tags tpEnteGov, pRedutor and tpOperGov from
 * fields 1 to 3 of the record. The group is not closed here. CTeIdeCompraGovRefDFeAntCommand
 * reports against the same group, and CTeIdeCompraGovFooterCommand supplies the end tag.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeIdeCompraGovHeaderCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly int tpEnteGov = 1;
        private static readonly int pRedutor = 2;
        private static readonly int tpOperGov = 3;

        public CTeIdeCompraGovHeaderCommand(string data)
            : base(data) { }

        public void Execute(StringBuilder sb)
        {
            // Appended before Split and outside try, so the open tag is written even for a
            // malformed record and the footer still has a group to close.
            sb.Append("<gCompraGov>");
            string[] campos = this.Data.Split(AbstractTransformToXml.Separator);
            try
            {
                // All three fields are required. A record with three fields (indices 0 to 2)
                // writes tpEnteGov and pRedutor, then fails at tpOperGov and is reported as
                // missing fields.
                AddTag("tpEnteGov", campos[tpEnteGov], sb, ConhecimentoIdeCompraGov, "<gCompraGov>");
                AddTag("pRedutor", campos[pRedutor], sb, ConhecimentoIdeCompraGov, "<gCompraGov>");
                AddTag("tpOperGov", campos[tpOperGov], sb, ConhecimentoIdeCompraGov, "<gCompraGov>");
            }
            catch (IndexOutOfRangeException e)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoIdeCompraGov, "<gCompraGov>", "", "Faltou campos necessários", e.Message));
            }
            catch (Exception e)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoIdeCompraGov, "<gCompraGov>", "", "Erro não identificado", e.Message));
            }
        }
    }
}
