/*
 * Writes an <ICMSSN> element holding CST and indSN, taken from fields 1 and 2 of the first line of
 * Data. Both values go through AddTag with the ConhecimentoImpICMSSN context. A line with fewer
 * than three parts is logged as missing fields and still produces the closing tag.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeImpIcmsICMSSNCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeImpIcmsICMSSNCommand(string data) : base(data) { }

        /// <summary>
        /// Index 0 is not read; a line needs at least three parts for both tags.
        /// </summary>
        private static readonly int CST = 1;
        private static readonly int indSN = 2;
        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                sb.Append("<ICMSSN>");

                string[] campos = reader.ReadLine().Split(Separator);
                try
                {
                    AddTag("CST", campos[CST], sb, ConhecimentoImpICMSSN, "<ICMSSN>");
                    AddTag("indSN", campos[indSN], sb, ConhecimentoImpICMSSN, "<ICMSSN>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMSSN, "<ICMSSN>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMSSN, "<ICMSSN>", "", "Problema não identificado", ex.Message));
                }

                // Appended after either catch as well as after success, which keeps the opening
                // and closing tags balanced.
                sb.Append("</ICMSSN>");
            }
        }
    }
}
