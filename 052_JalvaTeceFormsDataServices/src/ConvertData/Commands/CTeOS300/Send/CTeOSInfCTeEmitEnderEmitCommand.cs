/*
 * Builds the whole enderEmit address element from fields 1 to 9 of a record split on Separator.
 * Required parts go through AddTag, while xCpl, CEP and fone go through AddOptionalTag. Execute
 * appends both tags itself, the closing one in a finally, so the element stays balanced when an
 * error is reported through Engine.CreateError. The element sits inside the emit element that
 * CTeOSInfCTeEmitHeaderCommand opens and CTeOSInfCTeEmitFooterCommand closes, so this command has
 * to run between them.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    public class CTeOSInfCTeEmitEnderEmitCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions of each address part in the split record. With fone at 9, a complete record
        /// has ten items, and field 0 is not read.
        /// </summary>
        private static readonly int xLgr = 1;
        private static readonly int nro = 2;
        private static readonly int xCpl = 3;
        private static readonly int xBairro = 4;
        private static readonly int cMun = 5;
        private static readonly int xMun = 6;
        private static readonly int CEP = 7;
        private static readonly int UF = 8;
        private static readonly int fone = 9;

        public CTeOSInfCTeEmitEnderEmitCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<enderEmit>");
            var campos = Data.Split(Separator);

            try
            {
                AddTag("xLgr", campos[xLgr], sb, ConhecimentoEmitEnderEmit, "<enderEmit>");
                AddTag("nro", campos[nro], sb, ConhecimentoEmitEnderEmit, "<enderEmit>");
                AddOptionalTag("xCpl", campos[xCpl], sb);
                AddTag("xBairro", campos[xBairro], sb, ConhecimentoEmitEnderEmit, "<enderEmit>");
                AddTag("cMun", campos[cMun], sb, ConhecimentoEmitEnderEmit, "<enderEmit>");
                AddTag("xMun", campos[xMun], sb, ConhecimentoEmitEnderEmit, "<enderEmit>");
                AddOptionalTag("CEP", campos[CEP], sb);
                AddTag("UF", campos[UF], sb, ConhecimentoEmitEnderEmit, "<enderEmit>");
                AddOptionalTag("fone", campos[fone], sb);
            }
            catch (IndexOutOfRangeException err)
            {
                // With eight items, campos[8] throws at UF after xLgr through CEP have been
                // written, and the finally still closes enderEmit.
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoEmitEnderEmit, "<enderEmit>", "",
                    "Falta Campos", err.Message));
            }
            catch (Exception err)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoEmitEnderEmit, "<enderEmit>", "",
                    "Problema não identificado", err.Message));
            }
            finally
            {
                sb.Append("</enderEmit>");
            }
        }
    }
}
