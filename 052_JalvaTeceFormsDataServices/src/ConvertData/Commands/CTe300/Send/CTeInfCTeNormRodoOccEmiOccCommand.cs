/*
 * Writes an emiOcc element from fields 1 to 5 of the first data line, in the fixed order CNPJ,
 * cInt, IE, UF, fone. Three of the fields go through AddTag, which also receives the group
 * constant and tag used in error reports. cInt and fone go through AddOptionalTag, which gets only
 * the name, value and builder. Failures are logged to Engine, and </emiOcc> is appended in finally
 * on every path.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormRodoOccEmiOccCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        private static readonly int CNPJ = 1;
        private static readonly int cInt = 2;
        private static readonly int IE = 3;
        private static readonly int UF = 4;
        private static readonly int fone = 5;

        public CTeInfCTeNormRodoOccEmiOccCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                sb.Append("<emiOcc>");
                // Only the first line of Data is read. Split yields every field, so index 5 needs
                // at least six fields, including the unused field 0.
                var linha = reader.ReadLine().Split(Separator);
                try
                {
                    AddTag("CNPJ", linha[CNPJ], sb, ConhecimentoRodoEmiOcc, "<emiOcc>");
                    AddOptionalTag("cInt", linha[cInt], sb);
                    AddTag("IE", linha[IE], sb, ConhecimentoRodoEmiOcc, "<emiOcc>");
                    AddTag("UF", linha[UF], sb, ConhecimentoRodoEmiOcc, "<emiOcc>");
                    AddOptionalTag("fone", linha[fone], sb);
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoRodoEmiOcc, "<emiOcc>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoRodoEmiOcc, "<emiOcc>", "", "Problema não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</emiOcc>");
                }
            }
        }
    }
}
