/*
 * Builds the dest element from a header record and a footer record, with an address subclass that
 * carries its own group tag. The header opens dest and writes the CNPJ or CPF, IE, name, phone and
 * ISUF fields. The footer writes the optional email and closes dest. Header and footer must run as
 * a pair in that order, because each writes only one side of the element. Field errors are
 * recorded on Engine under ConhecimentoDest and the dest tag instead of being thrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    /// <summary>
    /// Adds nothing to CTeUtilExecuteAddress; it only forwards the record text and the group tag.
    /// </summary>
    public class CTeDestEnderDestCommand : CTeUtilExecuteAddress
    {
        public CTeDestEnderDestCommand(string data, string grupo)
            : base(data, grupo) { }
    }

    public class CTeDestFooterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        private static readonly int email = 6;

        public CTeDestFooterCommand(string data)
            : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using var strRd = new StringReader(Data);
            string str = strRd.ReadLine();
            // Only the first line of Data is split; email sits at index 6 of that line.
            var array = str.Split(Separator);
            try
            {
                AddOptionalTag("email", array[email], sb);
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoDest, "<dest>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoDest, "<dest>", "", "Problema não identificado", e.Message));
            }
            finally
            {
                // Closing in finally keeps dest balanced even when the email field is missing and
                // the error branch has run.
                sb.Append("</dest>");
            }

        }
    }

    public class CTeDestHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        private static readonly int cnpj_cpf = 1;
        private static readonly int IE = 2;
        private static readonly int xNome = 3;
        private static readonly int fone = 4;
        private static readonly int ISUF = 5;

        public CTeDestHeaderCommand(string data)
            : base(data) { }

        public void Execute(StringBuilder sb)
        {
            var array = Data.Split(Separator);
            try
            {
                // dest is opened inside try after Split; if a later index fails, the partly
                // written element is left for the footer to close.
                sb.Append("<dest>");
                // Example: a 14-character value goes to CNPJ and an 11-character one to CPF. An
                // empty field is routed to CNPJ through AddTagEmpty rather than to the required
                // AddTag.
                if (array[cnpj_cpf].Length > 11 || array[cnpj_cpf].Length == 0)
                {
                    AddTagEmpty("CNPJ", array[cnpj_cpf], sb);
                }
                else
                {
                    AddTag("CPF", array[cnpj_cpf], sb, ConhecimentoDest, "<dest>");
                }

                AddOptionalTag("IE", array[IE], sb);
                AddTag("xNome", array[xNome], sb, ConhecimentoDest, "<dest>");
                AddOptionalTag("fone", array[fone], sb);
                AddOptionalTag("ISUF", array[ISUF], sb);
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoDest, "<dest>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoDest, "<dest>", "", "Problema não identificado", e.Message));
            }
        }
    }
}
