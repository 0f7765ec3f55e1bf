/*
 * Opens the emit element and writes CNPJ, IE, IEST, xNome and xFant from fields 1 to 5 of a record
 * split on Separator, with IEST and xFant going through AddOptionalTag. The end tag is not written
 * here; CTeOSInfCTeEmitFooterCommand appends it, so that footer must follow this header.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    public class CTeOSInfCTeEmitHeaderCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        private static readonly int CNPJ = 1;
        private static readonly int IE = 2;
        private static readonly int IEST = 3;
        private static readonly int xNome = 4;
        private static readonly int xFant = 5;

        public CTeOSInfCTeEmitHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var campos = Data.Split(Separator);

            try
            {
                // The tag is appended before any field is read. A short record therefore still
                // leaves <emit> in sb for the footer's closing tag to match.
                sb.Append("<emit>");
                AddTag("CNPJ", campos[CNPJ], sb, ConhecimentoEmit, "<emit>");
                AddTag("IE", campos[IE], sb, ConhecimentoEmit, "<emit>");
                AddOptionalTag("IEST", campos[IEST], sb);
                AddTag("xNome", campos[xNome], sb, ConhecimentoEmit, "<emit>");
                AddOptionalTag("xFant", campos[xFant], sb);
            }
            catch (IndexOutOfRangeException err)
            {
                // Earlier tags stay in sb. With four items, CNPJ, IE and IEST are written before
                // campos[4] throws at xNome.
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoEmit, "<emit>", "", "Falta Campos",
                    err.Message));
            }
            catch (Exception err)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoEmit, "<emit>", "",
                    "Problema não identificado", err.Message));
            }
        }
    }
}
