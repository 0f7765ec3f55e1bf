/*
 * Builds a seg element from one data line. Fields 1 and 2 go inside a nested infSeg, and fields 3
 * and 4 follow it as siblings, in that order. Errors are recorded through Engine rather than
 * thrown. The finally block appends </seg> on every path, so the closing tag is never lost.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormMultimodalSegCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        private static readonly int xSeg = 1;
        private static readonly int CNPJ = 2;
        private static readonly int nApol = 3;
        private static readonly int nAver = 4;

        public CTeInfCTeNormMultimodalSegCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                sb.Append("<seg>");
                var linha = reader.ReadLine().Split(Separator);
                try
                {
                    sb.Append("<infSeg>");
                    AddTag("xSeg", linha[xSeg], sb, ConhecimentoMultimodalSeg, "<seg>");
                    AddTag("CNPJ", linha[CNPJ], sb, ConhecimentoMultimodalSeg, "<seg>");
                    // infSeg closes here so that nApol and nAver are written directly under seg.
                    sb.Append("</infSeg>");
                    AddTag("nApol", linha[nApol], sb, ConhecimentoMultimodalSeg, "<seg>");
                    AddTag("nAver", linha[nAver], sb, ConhecimentoMultimodalSeg, "<seg>");

                }
                catch (IndexOutOfRangeException ex)
                {
                    // With only 3 fields (indices 0 to 2), reading nApol throws, and the xSeg,
                    // CNPJ and </infSeg> text already appended stays in the builder.
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoMultimodalSeg, "<seg>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoMultimodalSeg, "<seg>", "", "Problema não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</seg>");
                }
            }
        }
    }
}
