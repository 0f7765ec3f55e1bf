/*
 * Writes an ICMS00 element with four required fields, CST, vBC, pICMS and vICMS, read from indices
 * 1 to 4 of the first data line split on Separator. Each goes through AddTag, failures are
 * reported through Engine.CreateError, and finally closes the element. Because of its position
 * between the ICMS header and footer commands, the element ends up inside ICMS.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeImpIcmsICMS00Command : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly int CST = 1;
        private static readonly int vBC = 2;
        private static readonly int pICMS = 3;
        private static readonly int vICMS = 4;

        public CTeImpIcmsICMS00Command(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader stringReader = new StringReader(this.Data))
            {
                // The opening tag is written before the line is read, so it is already in sb when
                // any later step fails.
                sb.Append("<ICMS00>");
                string[] values = stringReader.ReadLine().Split(Separator);

                try
                {
                    AddTag("CST", values[CST], sb, ConhecimentoImpICMS00, "<ICMS00>");
                    AddTag("vBC", values[vBC], sb, ConhecimentoImpICMS00, "<ICMS00>");
                    AddTag("pICMS", values[pICMS], sb, ConhecimentoImpICMS00, "<ICMS00>");
                    // A line of four fields (indices 0 to 3) passes CST, vBC and pICMS to AddTag
                    // and then fails on vICMS. The error goes to Engine.CreateError and the
                    // finally block still closes ICMS00.
                    AddTag("vICMS", values[vICMS], sb, ConhecimentoImpICMS00, "<ICMS00>");
                }
                catch (IndexOutOfRangeException i)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS00, "<ICMS00>", "", "Falta Campos", i.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS00, "<ICMS00>", "", "Problema não identificado", e.Message));
                }
                finally
                {
                    // Append rather than AppendLine, so no line break follows the closing tag.
                    sb.Append("</ICMS00>");
                }
            }
        }
    }

}
