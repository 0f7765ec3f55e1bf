/*
 * Writes an emiOcc element from one separated data line. CNPJ, IE and UF (fields 1, 3 and 4) go
 * through AddTag with the ConhecimentoRodoEmiOcc group, while cInt and fone (fields 2 and 5) go
 * through AddOptionalTag. The calls run in field order, which is also the order of the output
 * tags. Exceptions are recorded through Engine.CreateError, and the finally block closes emiOcc.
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
    public class CTeInfCTeNormRodoOccEmiOccCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeInfCTeNormRodoOccEmiOccCommand(string data) : base(data)
        {
        }

        /// <summary>
        /// A complete line needs at least six fields, indices 0 to 5, because fone reads index 5.
        /// Index 0 is not read.
        /// </summary>
        private static readonly int CNPJ = 1;
        private static readonly int cInt = 2;
        private static readonly int IE = 3;
        private static readonly int UF = 4;
        private static readonly int fone = 5;

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                sb.Append("<emiOcc>");
                var fields = reader.ReadLine().Split(Separator);

                try
                {
                    AddTag("CNPJ", fields[CNPJ], sb,
                        AbstractTransformToXmlCTe400.ConhecimentoRodoEmiOcc, "<emiOcc>");

                    // AddOptionalTag gets no group or label, unlike AddTag. The index is still
                    // read here, so a short line throws at this point even though the tag is
                    // optional.
                    AddOptionalTag("cInt", fields[cInt], sb);

                    AddTag("IE", fields[IE], sb,
                        AbstractTransformToXmlCTe400.ConhecimentoRodoEmiOcc, "<emiOcc>");

                    AddTag("UF", fields[UF], sb,
                        AbstractTransformToXmlCTe400.ConhecimentoRodoEmiOcc, "<emiOcc>");

                    AddOptionalTag("fone", fields[fone], sb);
                }
                catch (IndexOutOfRangeException ex)
                {
                    // Example: a line of four fields writes CNPJ, cInt and IE, then fields[4]
                    // throws. UF and fone are missing and "Falta Campos" is recorded.
                    Engine.CreateError(new TransformError(
                        this.NumberLine,
                        AbstractTransformToXmlCTe400.ConhecimentoRodoEmiOcc,
                        "<emiOcc>", "",
                        "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(
                        this.NumberLine,
                        AbstractTransformToXmlCTe400.ConhecimentoRodoEmiOcc,
                        "<emiOcc>", "",
                        "Problema não identificado", ex.Message));
                }
                finally
                {
                    // This runs after either catch as well.
                    sb.Append("</emiOcc>");
                }
            }
        }
    }
}
