/*
 * Opens the emit group and writes CNPJ and xNome plus the optional IE, IEST and xFant tags from
 * fields 1 to 5 of a separator-split record. The group is left open: CTeEmitFooterCommand appends
 * the closing tag after its own fields, so it must run after this command. Failures are reported
 * to the engine with the ConhecimentoEmit key instead of being thrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeEmitHeaderCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly int CNPJ = 1;
        private static readonly int IE = 2;
        private static readonly int IEST = 3;
        private static readonly int xNome = 4;
        private static readonly int xFant = 5;

        public CTeEmitHeaderCommand(string data)
            : base(data) { }

        public void Execute(StringBuilder sb)
        {
            string[] campos = this.Data.Split(AbstractTransformToXml.Separator);
            try
            {
                // Appended inside try but before any field is read, so a record that fails at CNPJ
                // still leaves an opened emit for the footer to close.
                sb.Append("<emit>");
                AddTag("CNPJ", campos[CNPJ], sb, ConhecimentoEmit, "<emit>");
                AddOptionalTag("IE", campos[IE], sb);
                AddOptionalTag("IEST", campos[IEST], sb);
                AddTag("xNome", campos[xNome], sb, ConhecimentoEmit, "<emit>");
                // xFant, the last field read, goes through the array-and-index overload, so its
                // index is resolved inside AddOptionalTag. IE and IEST are indexed here and throw
                // when the record stops before them.
                AddOptionalTag("xFant", campos, xFant, sb);
            }
            catch (IndexOutOfRangeException e)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoEmit, "<emit>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoEmit, "<emit>", "", "Problema não identificado", e.Message));
            }
        }
    }
}
