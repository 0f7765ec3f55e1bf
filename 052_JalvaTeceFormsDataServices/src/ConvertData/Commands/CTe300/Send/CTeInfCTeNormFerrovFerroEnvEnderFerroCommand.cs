/*
 * Emits an <enderFerro> address block from the first line of Data, reading fields 1 to 8 in order.
 * The xLgr, cMun, xMun, CEP and UF tags are required, while nro, xCpl and xBairro are optional.
 * Tags are appended one after another, so after a failure whatever was already written stays in
 * the builder. The catch handlers log the failure, and finally closes </enderFerro>.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormFerrovFerroEnvEnderFerroCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        /// <summary>
        /// These are eight consecutive positions from 1 to 8, so a full record has at least nine
        /// fields, with index 0 unread.
        /// </summary>
        private static readonly int xLgr = 1;
        private static readonly int nro = 2;
        private static readonly int xCpl = 3;
        private static readonly int xBairro = 4;
        private static readonly int cMun = 5;
        private static readonly int xMun = 6;
        private static readonly int CEP = 7;
        private static readonly int UF = 8;

        public CTeInfCTeNormFerrovFerroEnvEnderFerroCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(this.Data))
            {
                sb.Append("<enderFerro>");
                string[] array = reader.ReadLine().Split(Separator);
                try
                {
                    // Required tags pass the ConhecimentoFerrovFerroEnvEnderFerro section and the
                    // parent string "<enderferro>", the same values the catch handlers pass to
                    // TransformError.
                    AddTag("xLgr", array[xLgr], sb, ConhecimentoFerrovFerroEnvEnderFerro, "<enderferro>");
                    AddOptionalTag("nro", array[nro], sb);
                    AddOptionalTag("xCpl", array[xCpl], sb);
                    AddOptionalTag("xBairro", array[xBairro], sb);
                    AddTag("cMun", array[cMun], sb, ConhecimentoFerrovFerroEnvEnderFerro, "<enderferro>");
                    AddTag("xMun", array[xMun], sb, ConhecimentoFerrovFerroEnvEnderFerro, "<enderferro>");
                    AddTag("CEP", array[CEP], sb, ConhecimentoFerrovFerroEnvEnderFerro, "<enderferro>");
                    AddTag("UF", array[UF], sb, ConhecimentoFerrovFerroEnvEnderFerro, "<enderferro>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    // Example: a six-field record (indexes 0 to 5) writes xLgr, the three optional
                    // tags and cMun. Then array[6] for xMun throws, and this 'Falta Campos' error
                    // is logged before </enderFerro> is appended.
                    Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoFerrovFerroEnvEnderFerro, "<enderferro>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoFerrovFerroEnvEnderFerro, "<enderferro>", "", "Problema não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</enderFerro>");
                }
            }
        }
    }
}
