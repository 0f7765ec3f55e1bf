/*
 * Opens the toma element and writes its leading fields from columns 1 to 5 of the data line. These
 * are CNPJ or CPF chosen by length, IE and xNome as required tags, then optional xFant and fone.
 * No end tag is written here, because the toma footer command appends the email tag and </toma>
 * afterwards.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    public class CTeOSInfCTeTomaHeaderCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeTomaHeaderCommand(String data) : base(data)
        {

        }

        private static readonly int CNPJ_CPF = 1;
        private static readonly int IE = 2;
        private static readonly int xNome = 3;
        private static readonly int xFant = 4;
        private static readonly int fone = 5;

        public void Execute(StringBuilder sb)
        {
            var columns = Data.Split(Separator);
            try
            {
                sb.Append("<toma>");
                // Same length rule as the prop command: more than 11 characters or an empty value
                // go to AddTagEmpty as CNPJ, and 1 to 11 characters go to AddTag as CPF. For
                // example, 14 digits give CNPJ and 11 give CPF.
                if (columns[CNPJ_CPF].Length > 11 || columns[CNPJ_CPF].Length == 0)
                {
                    AddTagEmpty("CNPJ", columns[CNPJ_CPF], sb);
                }
                else
                {
                    AddTag("CPF", columns[CNPJ_CPF], sb, ConhecimentoToma, "<toma>");
                }
                AddTag("IE", columns[IE], sb, ConhecimentoEmit, "<toma>");
                AddTag("xNome", columns[xNome], sb, ConhecimentoEmit, "<toma>");
                AddOptionalTag("xFant", columns[xFant], sb);
                AddOptionalTag("fone", columns[fone], sb);

            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoEmit, "<toma>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoEmit, "<toma>", "", "Problema não identificado", e.Message));
            }
        }
    }
}
