/*
 * Builds the <ICMSOutraUF> XML element from one separated text record and appends it to the
 * caller's StringBuilder. CST, vBCOutraUF, pICMSOutraUF and vICMSOutraUF are required through
 * AddTag. pRedBCOutraUF is optional. vICMSDeson and cBenef are passed as a pair to
 * AddOptionalMandatoryTagGroup. Errors in the try are logged on Engine as TransformErrors with
 * NumberLine and ConhecimentoImpICMSOutraUF.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeImpIcmsICMSOutraUfCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private static readonly int CST = 1;
        private static readonly int pRedBCOutraUF = 2;
        private static readonly int vBCOutraUF = 3;
        private static readonly int pICMSOutraUF = 4;
        private static readonly int vICMSOutraUF = 5;

        /// <summary>
        /// These two are the last positions, so a complete record has eight fields (indices 0 to
        /// 7).
        /// </summary>
        private static readonly int vICMSDeson = 6;
        private static readonly int cBenef = 7;


        public CTeImpIcmsICMSOutraUfCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                sb.Append("<ICMSOutraUF>");
                // The split runs after the opening tag and outside the try, so an exception here
                // escapes with <ICMSOutraUF> already in sb.
                var values = reader.ReadLine().Split(Separator);
                try
                {
                    AddTag("CST", values[CST], sb, ConhecimentoImpICMSOutraUF, "<ICMSOutraUF>");
                    // pRedBCOutraUF may be absent from the output, depending on AddOptionalTag.
                    AddOptionalTag("pRedBCOutraUF", values[pRedBCOutraUF], sb);
                    AddTag("vBCOutraUF", values[vBCOutraUF], sb, ConhecimentoImpICMSOutraUF, "<ICMSOutraUF>");
                    AddTag("pICMSOutraUF", values[pICMSOutraUF], sb, ConhecimentoImpICMSOutraUF, "<ICMSOutraUF>");
                    AddTag("vICMSOutraUF", values[vICMSOutraUF], sb, ConhecimentoImpICMSOutraUF, "<ICMSOutraUF>");
                    // Each Tag receives the values array and its index, so the pair is read from
                    // the same split record.
                    AddOptionalMandatoryTagGroup(sb, ConhecimentoImpICMS20, "<ICMSOutraUF>", new Tag("vICMSDeson", values, vICMSDeson, false), new Tag("cBenef", values, cBenef, false));
                }
                catch (IndexOutOfRangeException ex)
                {
                    // A record with four fields (indices 0 to 3) writes CST, pRedBCOutraUF and
                    // vBCOutraUF. values[4] then throws and is recorded here.
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMSOutraUF, "<ICMSOutraUF>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMSOutraUF, "<ICMSOutraUF>", "", "Problema não identificado", ex.Message));
                }
                // Not inside a finally. It still runs after either catch, because both handlers
                // swallow the exception, but not if Engine.CreateError throws.
                sb.Append("</ICMSOutraUF>");
            }
        }
    }
}
