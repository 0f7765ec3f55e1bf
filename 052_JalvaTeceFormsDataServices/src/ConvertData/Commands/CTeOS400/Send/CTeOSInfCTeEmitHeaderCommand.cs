/*
 * Opens the emit element and writes the identification fields 1 to 5. IEST and xFant use
 * AddOptionalTag; CNPJ, IE and xNome use AddTag with ConhecimentoEmit and "<emit>". The element is
 * left open on purpose: the address command and the emit footer command, which appends "</emit>",
 * must follow in that order. Missing fields are reported through Engine.CreateError with
 * NumberLine.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    public class CTeOSInfCTeEmitHeaderCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        private static readonly int CNPJ = 1;
        private static readonly int IE = 2;
        private static readonly int IEST = 3;
        private static readonly int xNome = 4;
        private static readonly int xFant = 5;

        public CTeOSInfCTeEmitHeaderCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            var field = Data.Split(Separator);

            try
            {
                // Appended inside the try and never closed here, so on an error the open tag stays
                // and is closed later by the footer.
                sb.Append("<emit>");
                AddTag("CNPJ", field[CNPJ], sb, ConhecimentoEmit, "<emit>");
                AddTag("IE", field[IE], sb, ConhecimentoEmit, "<emit>");
                // This tag stays in place between IE and xNome, so field order in the output
                // matches the index order.
                AddOptionalTag("IEST", field[IEST], sb);
                AddTag("xNome", field[xNome], sb, ConhecimentoEmit, "<emit>");
                AddOptionalTag("xFant", field[xFant], sb);
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoEmit, "<emit>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoEmit, "<emit>", "", "Problema não identificado", e.Message));
            }
        }
    }
}
