/*
 * Writes one Comp element with xNome from column 1 and vComp from column 2 of the data line, both
 * as required tags. Each line yields its own complete element, opened and closed within this call,
 * so several of these commands can follow one another between the vPrest header and footer.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{

    public class CTeOSInfCTeVPrestCompCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeVPrestCompCommand(String data) : base(data)
        {

        }

        private static readonly int xNome = 1;
        private static readonly int vComp = 2;

        public void Execute(StringBuilder sb)
        {
            var columns = Data.Split(Separator);
            try
            {
                sb.Append("<Comp>");
                AddTag("xNome", columns[xNome], sb, ConhecimentoVPrestComp, "<Comp>");
                AddTag("vComp", columns[vComp], sb, ConhecimentoVPrestComp, "<Comp>");
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoVPrestComp, "<Comp>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoVPrestComp, "<Comp>", "", "Problema não identificado", e.Message));
            }
            finally
            {
                // The end tag sits in finally, so a line missing vComp still produces a closed
                // Comp element after the error is recorded.
                sb.Append("</Comp>");
            }
        }

    }
}
