/*
 * Opens an <emiDocAnt> element and writes the issuer fields from the first line of Data. The
 * element is left open; CTeInfCTeNormDocAntEmiFooterCommand appends </emiDocAnt>. The identifier
 * at position 1 is routed by length to a CNPJ or a CPF tag. IE and UF are optional and xNome is
 * required. Failures inside the try are logged on Engine with ConhecimentoDocAntEmiDocAnt.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormDocAntEmiHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Position 1 holds either identifier, and its length decides which tag name is used.
        /// </summary>
        private static readonly int CNPJ_CPF = 1;
        private static readonly int IE = 2; 
        private static readonly int UF = 3; 
        private static readonly int xNome = 4;

        public CTeInfCTeNormDocAntEmiHeaderCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                sb.Append("<emiDocAnt>");
                var values = reader.ReadLine().Split(Separator);

                try
                {
                    // Length above 11, or zero, picks CNPJ; length 1 to 11 picks CPF. A
                    // 14-character value becomes CNPJ and an 11-character value becomes CPF. An
                    // empty value goes to AddTagEmpty as CNPJ rather than to AddTag as CPF.
                    if (values[CNPJ_CPF].Length > 11 || values[CNPJ_CPF].Length == 0)
                    {
                        AddTagEmpty("CNPJ", values[CNPJ_CPF], sb);
                    }
                    else
                    {
                        AddTag("CPF", values[CNPJ_CPF], sb, ConhecimentoDocAntEmiDocAnt, "<emiDocAnt>");
                    }
                    AddOptionalTag("IE", values[IE], sb);
                    AddOptionalTag("UF", values[UF], sb);
                    // xNome at index 4 is required, so a record needs five fields for every call
                    // to run.
                    AddTag("xNome", values[xNome], sb, ConhecimentoDocAntEmiDocAnt, "<emiDocAnt>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    // No closing tag is written here, so after an error sb holds the opening tag
                    // plus whatever the earlier calls appended.
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoDocAntEmiDocAnt, "<emiDocAnt>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoDocAntEmiDocAnt, "<emiDocAnt>", "", "Problema não identificado", ex.Message));
                }


            }
        }
    }
}
