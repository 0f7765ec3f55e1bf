/*
 * Opens the total element and writes the service totals from the first line of Data, split on
 * Separator and read by fixed position. vTPrest and vTRec are required under the ConhecimentoTotal
 * context, and vTotDFe is optional. Missing fields or other failures become TransformErrors at
 * NumberLine rather than exceptions.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeVPrestHeaderCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly int vTPrest = 1,
                                    vTRec = 2,
                                    vTotDFe = 3;

        public CTeVPrestHeaderCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (StringReader range = new StringReader(Data))
            {
                // The element is not closed here, because CTeVPrestFooterCommand appends the end
                // tag. This opening tag stays in sb even when the fields below fail.
                sb.Append("<total>");
                var line = range.ReadLine();
                var fields = line.Split(Separator);

                try
                {
                    AddTag(nameof(vTPrest), fields[vTPrest], sb, ConhecimentoTotal, "<vPrest>");
                    AddTag(nameof(vTRec), fields[vTRec], sb, ConhecimentoTotal, "<vPrest>");

                    AddOptionalTag(nameof(vTotDFe), fields[vTotDFe], sb);
                }
                catch (IndexOutOfRangeException e)
                {
                    // This catch is reached when the line splits into fewer than four parts. For
                    // example, with three parts there is no index 3 for vTotDFe.
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoTotal, "<vPrest>", "", "Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoTotal, "<vPrest>", "", "Problema não identificado", e.Message));
                }
            }
        }
    }
}
