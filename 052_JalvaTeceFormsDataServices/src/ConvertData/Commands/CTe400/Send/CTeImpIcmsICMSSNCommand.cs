/*
 * Builds a <ICMSSN> element holding the required CST and indSN fields from the first line of Data,
 * appended to the caller's StringBuilder. A short record or other failure inside the try is logged
 * on Engine with ConhecimentoImpICMSSN as context. The closing tag is then written after the
 * handlers.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeImpIcmsICMSSNCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private static readonly int CST = 1;
        /// <summary>
        /// Two required positions, so a record needs at least three fields.
        /// </summary>
        private static readonly int indSN = 2;

        public CTeImpIcmsICMSSNCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                sb.Append("<ICMSSN>");
                // Split after the opening tag and outside the try. An exception here leaves
                // <ICMSSN> in sb without being logged.
                var values = reader.ReadLine().Split(Separator);

                try
                {
                    AddTag("CST", values[CST], sb, ConhecimentoImpICMSSN, "<ICMSSN>");
                    AddTag("indSN", values[indSN], sb, ConhecimentoImpICMSSN, "<ICMSSN>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    // A record with two fields writes CST, then fails on indSN and is recorded
                    // here. The element then holds only CST.
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMSSN, "<ICMSSN>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMSSN, "<ICMSSN>", "", "Problema não identificado", ex.Message));
                }

                // Written after the handlers rather than in a finally. It runs whenever both
                // catches swallow the exception.
                sb.Append("</ICMSSN>");
            }
        }
    }
}
