/*
 * Opens the rem element and writes CNPJ or CPF, IE, xNome, xFant and fone from fields 1 to 5 of
 * the first data line, in that order, leaving rem open for the rem footer command to close. The
 * length of field 1 decides between CNPJ and CPF, and failures are logged through Engine rather
 * than thrown.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeRemHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        private readonly int cnpj_cpf = 1;
        private readonly int IE = 2;
        private readonly int xNome = 3;
        private readonly int xFant = 4;
        private readonly int fone = 5;

        public CTeRemHeaderCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                sb.Append("<rem>");
                var linha = reader.ReadLine().Split(Separator);
                try
                {
                    // This follows the same rule as the receb header: more than 11 characters, or
                    // none, goes to AddTagEmpty as CNPJ. A value of 1 to 11 characters, for
                    // example an 11-digit CPF, goes to AddTag as CPF.
                    if (linha[cnpj_cpf].Length > 11 || linha[cnpj_cpf].Length == 0)
                    {
                        AddTagEmpty("CNPJ", linha[cnpj_cpf], sb);
                    }
                    else
                    {
                        AddTag("CPF", linha[cnpj_cpf], sb, ConhecimentoRem, "<rem>");
                    }
                    AddOptionalTag("IE", linha[IE], sb);
                    // Of the five fields, only xNome and the CPF branch use AddTag; IE, xFant and
                    // fone go through AddOptionalTag.
                    AddTag("xNome", linha[xNome], sb, ConhecimentoRem, "<rem>");
                    AddOptionalTag("xFant", linha[xFant], sb);
                    AddOptionalTag("fone", linha[fone], sb);
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoRem, "<rem>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoRem, "<rem>", "", "Problema não identificado", ex.Message));
                }
            }
        }
    }
}
