/*
 * Builds a complete refNF element from one record: it opens the element, chooses between CNPJ and
 * CPF by the length of field 1, then writes mod, serie, optional subserie, nro, valor and dEmi in
 * that order. The close is appended in a finally block, so the element is balanced even when a
 * field is missing or a helper throws, and any children written before the failure stay inside it.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    public class CTeOSInfCTeInfCTeNormInfCteSubTomaICMSRefNFCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeInfCTeNormInfCteSubTomaICMSRefNFCommand(string data) : base(data)
        {
        }

        #region Constants

        /// <summary>
        /// Positions 1 to 7 of the split record; position 0 is not read.
        /// </summary>
        private static readonly int CNPJ_CPF = 1;
        private static readonly int mod = 2;
        private static readonly int serie = 3;
        private static readonly int subserie = 4;
        private static readonly int nro = 5;
        private static readonly int valor = 6;
        private static readonly int dEmi = 7;

        #endregion

        public void Execute(StringBuilder sb)
        {
            var lines = Data.Split(Separator);

            try
            {
                // Appended before any index is read, so this start tag and the close in finally
                // are always written as a pair.
                sb.Append("<refNF>");

                // Lengths 1 to 11 go to CPF; a 14-character value takes the CNPJ branch, and so
                // does an empty one, which is then written through AddTagEmpty rather than AddTag.
                if (lines[CNPJ_CPF].Length > 11 || lines[CNPJ_CPF].Length == 0)
                {
                    AddTagEmpty("CNPJ", lines[CNPJ_CPF], sb);
                }
                else
                {
                    AddTag("CPF", lines[CNPJ_CPF], sb, ConhecimentoInfCTeNormInfCteSubTomaICMSRefNF, "<refNF>");
                }

                AddTag("mod", lines[mod], sb, ConhecimentoInfCTeNormInfCteSubTomaICMSRefNF, "<refNF>");
                AddTag("serie", lines[serie], sb, ConhecimentoInfCTeNormInfCteSubTomaICMSRefNF, "<refNF>");
                AddOptionalTag("subserie", lines[subserie], sb);
                AddTag("nro", lines[nro], sb, ConhecimentoInfCTeNormInfCteSubTomaICMSRefNF, "<refNF>");
                AddTag("valor", lines[valor], sb, ConhecimentoInfCTeNormInfCteSubTomaICMSRefNF, "<refNF>");
                AddTag("dEmi", lines[dEmi], sb, ConhecimentoInfCTeNormInfCteSubTomaICMSRefNF, "<refNF>");
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeNormInfCteSub, "<refNF>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeNormInfCteSub, "<refNF>", "", "Problema não identificado", ex.Message));
            }
            finally
            {
                sb.Append("</refNF>");
            }
        }
    }
}
