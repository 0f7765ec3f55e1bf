/*
 * Opens an occ element and writes serie, nOcc and dEmi from fields 1 to 3 of the first data line,
 * leaving the element open for the occ footer command to close. serie goes through AddOptionalTag,
 * while the other two use AddTag with the occ group for error reporting.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormRodoOccHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        private static readonly int serie = 1;
        private static readonly int nOcc = 2;
        private static readonly int dEmi = 3;

        public CTeInfCTeNormRodoOccHeaderCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                sb.Append("<occ>");
                var linha = reader.ReadLine().Split(Separator);
                try
                {
                    AddOptionalTag("serie", linha[serie], sb);
                    AddTag("nOcc", linha[nOcc], sb, ConhecimentoRodoOcc, "<occ>");
                    AddTag("dEmi", linha[dEmi], sb, ConhecimentoRodoOcc, "<occ>");

                }
                catch (IndexOutOfRangeException ex)
                {
                    // A line with only 3 fields writes serie and nOcc, then fails on dEmi; the
                    // error is logged and occ is left open, as on the success path.
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoRodoOcc, "<occ>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoRodoOcc, "<occ>", "", "Problema não identificado", ex.Message));
                }
            }
        }
    }
}
