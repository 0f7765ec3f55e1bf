/*
 * Builds the exped element from a header line, an address group and a footer line. The header
 * opens exped and writes the CNPJ or CPF, IE, name and phone. The address command inherited from
 * CTeUtilExecuteAddress writes its own group. The footer writes the optional email and closes
 * exped in finally. Header and footer read only the first line of their Data, and failures are
 * reported to Engine under ConhecimentoExped instead of being thrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeExpedEnderExpedCommand : CTeUtilExecuteAddress
    {
        public CTeExpedEnderExpedCommand(string data, string grupo)
            : base(data, grupo) { }
    }

    public class CTeExpedFooterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        private static readonly int email = 5;

        public CTeExpedFooterCommand(string data) : base(data)
        { }

        public void Execute(StringBuilder sb)
        {
            using var strRd = new StringReader(Data);
            string str = strRd.ReadLine();
            var array = str.Split(Separator);
            try
            {
                // A line with five or fewer fields reaches the IndexOutOfRangeException branch,
                // and exped is still closed by the finally block.
                AddOptionalTag("email", array[email], sb);
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoExped, "<exped>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoExped, "<exped>", "", "Problema não identificado", e.Message));
            }
            finally
            {
                sb.Append("</exped>");
            }           
        }
    }

    public class CTeExpedHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        private static readonly int CNPJ_CPF = 1;
        private static readonly int IE = 2;
        private static readonly int xNome = 3;
        private static readonly int fone = 4;

        public CTeExpedHeaderCommand(string data) : base(data)
        { }

        public void Execute(StringBuilder sb)
        {
            using var strRd = new StringReader(Data);
            // exped is opened before the line is read and outside try, so it appears even when the
            // fields cannot be parsed.
            sb.Append("<exped>");
            string str = strRd.ReadLine();
            strRd.ReadLine();
            // Only the first line is split, so text after the first line break never reaches the
            // tags.
            var array = str.Split(Separator);
            try
            {
                // The rule matches the dest header: more than 11 characters, or an empty field,
                // selects CNPJ through AddTagEmpty, while 1 to 11 characters selects CPF.
                if (array[CNPJ_CPF].Length > 11 || array[CNPJ_CPF].Length == 0)
                {
                    AddTagEmpty("CNPJ", array[CNPJ_CPF], sb);
                }
                else 
                {
                    AddTag("CPF", array[CNPJ_CPF], sb, ConhecimentoExped, "<exped>");
                }
                AddOptionalTag("IE", array[IE], sb);
                AddTag("xNome", array[xNome], sb, ConhecimentoExped, "<exped>");
                AddOptionalTag("fone", array[fone], sb);
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoExped, "<exped>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoExped, "<exped>", "", "Problema não identificado", e.Message));
            }
        }
    }
}
