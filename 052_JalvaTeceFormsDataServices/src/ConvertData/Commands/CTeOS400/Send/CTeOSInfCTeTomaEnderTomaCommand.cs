/*
 * Writes the enderToma address element from columns 1 to 10 of the data line, in a fixed order.
 * Required tags go through AddTag with the ConhecimentoTomaEnderToma section, while xCpl, CEP,
 * cPais and xPais go through AddOptionalTag. The opening tag is appended before the split and the
 * end tag in finally, so once the split succeeds the element is closed in the builder.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    public class CTeOSInfCTeTomaEnderTomaCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeTomaEnderTomaCommand(String data) : base(data)
        {

        }

        private static readonly int xLgr = 1;
        private static readonly int nro = 2;
        private static readonly int xCpl = 3;
        private static readonly int xBairro = 4;
        private static readonly int cMun = 5;
        private static readonly int xMun = 6;
        private static readonly int CEP = 7;
        private static readonly int UF = 8;
        private static readonly int cPais = 9;
        private static readonly int xPais = 10;

        public void Execute(StringBuilder sb)
        {
            sb.Append("<enderToma>");
            var columns = Data.Split(Separator);
            try
            {
                AddTag("xLgr", columns[xLgr], sb, ConhecimentoTomaEnderToma, "<enderToma>");
                AddTag("nro", columns[nro], sb, ConhecimentoTomaEnderToma, "<enderToma>");
                AddOptionalTag("xCpl", columns[xCpl], sb);
                AddTag("xBairro", columns[xBairro], sb, ConhecimentoTomaEnderToma, "<enderToma>");
                AddTag("cMun", columns[cMun], sb, ConhecimentoTomaEnderToma, "<enderToma>");
                AddTag("xMun", columns[xMun], sb, ConhecimentoTomaEnderToma, "<enderToma>");
                AddOptionalTag("CEP", columns[CEP], sb);
                AddTag("UF", columns[UF], sb, ConhecimentoTomaEnderToma, "<enderToma>");

                // cPais and xPais are indexed even when they would be empty, so the line needs
                // eleven fields (indices 0 to 10). A ten-field line writes every tag up to cPais,
                // then columns[10] throws and a "Falta Campos" error is recorded.
                AddOptionalTag("cPais", columns[cPais], sb);
                AddOptionalTag("xPais", columns[xPais], sb);
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoEmitEnderEmit, "<enderToma>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoEmitEnderEmit, "<enderToma>", "", "Problema não identificado", e.Message));
            }
            finally
            {
                sb.Append("</enderToma>");
            }
        }
    }
}
