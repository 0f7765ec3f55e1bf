/*
 * Builds an <ICMSOutraUF> element from the first line of Data, mapping fields 1 to 5 to CST,
 * pRedBCOutraUF, vBCOutraUF, pICMSOutraUF and vICMSOutraUF in that order. Only pRedBCOutraUF goes
 * through AddOptionalTag; the others use AddTag with this record's context and element name.
 * Exceptions inside the try are logged through Engine.CreateError and are not rethrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeImpIcmsICMSOutraUfCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeImpIcmsICMSOutraUfCommand(string data) : base(data) { }

        /// <summary>
        /// Field positions in the split line; index 0 is skipped.
        /// </summary>
        private static readonly int CST = 1;
        private static readonly int pRedBCOutraUF = 2;
        private static readonly int vBCOutraUF = 3;
        private static readonly int pICMSOutraUF = 4;
        private static readonly int vICMSOutraUF = 5;
        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                sb.Append("<ICMSOutraUF>");

                string[] campos = reader.ReadLine().Split(Separator);
                try
                {
                    AddTag("CST", campos[CST], sb, ConhecimentoImpICMSOutraUF, "<ICMSOutraUF>");
                    AddOptionalTag("pRedBCOutraUF", campos[pRedBCOutraUF], sb);
                    AddTag("vBCOutraUF", campos[vBCOutraUF], sb, ConhecimentoImpICMSOutraUF, "<ICMSOutraUF>");
                    AddTag("pICMSOutraUF", campos[pICMSOutraUF], sb, ConhecimentoImpICMSOutraUF, "<ICMSOutraUF>");
                    AddTag("vICMSOutraUF", campos[vICMSOutraUF], sb, ConhecimentoImpICMSOutraUF, "<ICMSOutraUF>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMSOutraUF, "<ICMSOutraUF>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMSOutraUF, "<ICMSOutraUF>", "", "Problema não identificado", ex.Message));
                }

                // Runs after success and after either catch, so an element cut short by a missing
                // field is still closed. Any tags appended before the failure stay inside it.
                sb.Append("</ICMSOutraUF>");
            }
        }
    }
}
