/*
 * Writes an autXML element that holds one identifier taken from field 1 of Data, and picks the
 * child tag from the value's length. The whole Data string is split, not only its first line.
 * Errors are recorded through Engine.CreateError rather than thrown, and the closing tag is
 * appended in finally, so the element is closed even on failure.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeAutXMLCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int cnpjCpf = 1;

        public NFeAutXMLCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<autXML>");

            string[] SN = Data.Split(Separator);

            try
            {
                // A length of 14 selects CNPJ, and any other length selects CPF. For example,
                // "12345678000199" gives CNPJ, while an 11-character value or an empty field gives
                // CPF.
                if (SN[cnpjCpf].Length == 14)
                {
                    AddTag("CNPJ", SN[cnpjCpf], sb, NotaDest, "<autXML>");
                }
                else
                {
                    AddTag("CPF", SN[cnpjCpf], sb, NotaDest, "<autXML>");
                }
            }
            catch (IndexOutOfRangeException exception)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaExporta, "<autXML>", string.Empty, "Faltou campos necessários", exception.Message));
            }
            catch (Exception exception)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaExporta, "<autXML>", string.Empty, "Erro não identificado", exception.Message));
            }
            finally
            {
                sb.Append("</autXML>");
            }
        }
    }
}
