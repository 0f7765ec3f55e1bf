/*
 * Opens the emit element and writes the issuer identification from columns 1 to 5: CNPJ, IE and
 * xNome are required, and IEST and xFant are optional. The element is left open for
 * CTeEmitFooterCommand to close, and failures are recorded under emit rather than thrown.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeEmitHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        #region Attributes
        //colunas por ordem separadas por ";"
        private static readonly int CNPJ = 1;
        private static readonly int IE = 2;
        private static readonly int IEST = 3;
        private static readonly int xNome = 4;
        private static readonly int xFant = 5;
        #endregion

        public CTeEmitHeaderCommand(string data) : base(data) { }

        #region Methods
        public void Execute(StringBuilder sb)
        {
            string[] campos = Data.Split(Separator);
            try
            {
                // This is the first statement in the try and comes before any column lookup, so
                // the opening tag is written even when the record is short.
                sb.Append("<emit>");

                AddTag("CNPJ", campos[CNPJ], sb, ConhecimentoEmit, "<emit>");

                AddTag("IE", campos[IE], sb, ConhecimentoEmit, "<emit>");

                AddOptionalTag("IEST", campos[IEST], sb);

                AddTag("xNome", campos[xNome], sb, ConhecimentoEmit, "<emit>");

                // Passes the array and the index, so column 5 is read inside AddOptionalTag. IEST,
                // by contrast, has its value indexed at the call site.
                AddOptionalTag("xFant", campos, xFant, sb);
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
        #endregion
    }
}
