/*
 * Opens the receb element and writes its identity fields from the first data line: a CNPJ or CPF
 * chosen by the length of field 1, then IE, xNome and fone. No end tag is written here; the receb
 * footer command appends </receb>.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeRecebHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        private static readonly int CNPJ_CPF = 1;
        private static readonly int IE = 2;
        private static readonly int xNome = 3;
        private static readonly int fone = 4;

        public CTeRecebHeaderCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                sb.Append("<receb>");
                var linha = reader.ReadLine().Split(Separator);
                try
                {
                    // A value longer than 11 characters, such as a 14-digit CNPJ, or an empty one
                    // goes to CNPJ through AddTagEmpty. A value of 1 to 11 characters, such as an
                    // 11-digit CPF, goes to CPF through AddTag.
                    if (linha[CNPJ_CPF].Length > 11 || linha[CNPJ_CPF].Length == 0)
                    {
                        AddTagEmpty("CNPJ", linha[CNPJ_CPF], sb);
                    }
                    else
                    {
                        AddTag("CPF", linha[CNPJ_CPF], sb, ConhecimentoReceb, "<receb>");
                    }
                    AddOptionalTag("IE", linha[IE], sb);
                    // xNome is the only field here that is passed to AddTag with the receb group
                    // on every path.
                    AddTag("xNome", linha[xNome], sb, ConhecimentoReceb, "<receb>");
                    AddOptionalTag("fone", linha[fone], sb);
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoReceb, "<receb>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoReceb, "<receb>", "", "Problema não identificado", ex.Message));
                }
            }
        }
    }
}
