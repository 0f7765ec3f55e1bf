/*
 * Opens an <emiDocAnt> element and fills its identifying tags from the first line of Data, but
 * never closes it. The closing tag comes from CTeInfCTeNormDocAntEmiFooterCommand, so nested
 * content can be appended between the two commands. Field 1 becomes CNPJ or CPF depending on its
 * length. IE and UF are optional, and xNome is required.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormDocAntEmiHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeInfCTeNormDocAntEmiHeaderCommand(string data) : base(data) { }

        private static readonly int CNPJ_CPF = 1;
        private static readonly int IE = 2;
        private static readonly int UF = 3;
        private static readonly int xNome = 4;

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                sb.Append("<emiDocAnt>");

                string[] campos = reader.ReadLine().Split(Separator);
                try
                {
                    // Length decides the tag. Example: 14 characters (more than 11) gives CNPJ, 11
                    // characters gives CPF, and an empty field goes to the CNPJ branch through
                    // AddTagEmpty rather than the required CPF path.
                    if (campos[CNPJ_CPF].Length > 11 || campos[CNPJ_CPF].Length == 0)
                    {
                        AddTagEmpty("CNPJ", campos[CNPJ_CPF], sb);
                    }
                    else
                    {
                        AddTag("CPF", campos[CNPJ_CPF], sb, ConhecimentoDocAntEmiDocAnt, "<emiDocAnt>");
                    }

                    AddOptionalTag("IE", campos[IE], sb);
                    AddOptionalTag("UF", campos[UF], sb);
                    // Index 4 is the highest read, so a line with fewer than five parts throws
                    // here or earlier and is logged as missing fields.
                    AddTag("xNome", campos[xNome], sb, ConhecimentoDocAntEmiDocAnt, "<emiDocAnt>");
                }
                catch (IndexOutOfRangeException ex)
                {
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
