/*
 * Turns one separated data line into a seg element. Fields 1 and 2 become xSeg and CNPJ inside a
 * nested infSeg, and fields 3 and 4 become nApol and nAver after it. Each value goes through
 * AddTag with the ConhecimentoMultimodalSeg group and the "<seg>" label that the error entries
 * also carry. Index errors and other exceptions are recorded through Engine.CreateError, and the
 * finally block closes seg.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using AbstractTransformToXmlCTe400 = JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe.AbstractTransformToXmlCTe400;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormMultimodalSegCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeInfCTeNormMultimodalSegCommand(string data) : base(data)
        {
        }

        /// <summary>
        /// These are field positions in the split line, and index 0 is not read. The output order
        /// comes from the order of the AddTag calls below, not from these numbers.
        /// </summary>
        private static readonly int xSeg = 1;
        private static readonly int CNPJ = 2;
        private static readonly int nApol = 3;
        private static readonly int nAver = 4;

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                sb.Append("<seg>");
                var fields = reader.ReadLine().Split(Separator);

                try
                {
                    // infSeg wraps only xSeg and CNPJ, so it is closed before nApol is written.
                    sb.Append("<infSeg>");

                    AddTag("xSeg", fields[xSeg], sb,
                        AbstractTransformToXmlCTe400.ConhecimentoMultimodalSeg, "<seg>");

                    AddTag("CNPJ", fields[CNPJ], sb,
                        AbstractTransformToXmlCTe400.ConhecimentoMultimodalSeg, "<seg>");

                    sb.Append("</infSeg>");

                    AddTag("nApol", fields[nApol], sb,
                        AbstractTransformToXmlCTe400.ConhecimentoMultimodalSeg, "<seg>");

                    AddTag("nAver", fields[nAver], sb,
                        AbstractTransformToXmlCTe400.ConhecimentoMultimodalSeg, "<seg>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(
                        this.NumberLine,
                        AbstractTransformToXmlCTe400.ConhecimentoMultimodalSeg,
                        "<seg>", "",
                        "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(
                        this.NumberLine,
                        AbstractTransformToXmlCTe400.ConhecimentoMultimodalSeg,
                        "<seg>", "",
                        "Problema não identificado", ex.Message));
                }
                finally
                {
                    // This runs after either catch too, so seg is closed even when fields are
                    // missing.
                    sb.Append("</seg>");
                }
            }
        }
    }
}
