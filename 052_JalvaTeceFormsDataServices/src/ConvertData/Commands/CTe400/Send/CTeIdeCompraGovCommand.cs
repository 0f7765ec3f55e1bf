/*
 * Writes the gCompraGov group of the XML being built. The header command appends the opening tag
 * and three fields taken from one separated record, and the footer command appends the closing
 * tag. Both append to the shared StringBuilder in call order, so anything appended between the two
 * calls ends up inside the group.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeIdeCompraGovFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeIdeCompraGovFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</gCompraGov>");
        }
    }

    public class CTeIdeCompraGovHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private static readonly int tpEnteGov = 1;
        private static readonly int pRedutor = 2;
        private static readonly int tpOperGov = 3;

        public CTeIdeCompraGovHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            // The opening tag is appended before the try, so it stays in the output even when a
            // field is missing.
            sb.Append("<gCompraGov>");

            var v = Data.Split(Separator);

            try
            {
                AddTag("tpEnteGov", v[tpEnteGov], sb, ConhecimentoIdeCompraGov, "<gCompraGov>");
                AddTag("pRedutor", v[pRedutor], sb, ConhecimentoIdeCompraGov, "<gCompraGov>");
                AddTag("tpOperGov", v[tpOperGov], sb, ConhecimentoIdeCompraGov, "<gCompraGov>");
            }
            catch (IndexOutOfRangeException err)
            {
                // Fields already appended stay in sb; the error is passed to the engine and
                // Execute returns normally.
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoIdeCompraGov, "<gCompraGov>", "", "Faltou campos necessários", err.Message));
            }
            catch (Exception erro)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoIdeCompraGov, "<gCompraGov>", "", "Erro não identificado", erro.Message));
            }
        }
    }
}
