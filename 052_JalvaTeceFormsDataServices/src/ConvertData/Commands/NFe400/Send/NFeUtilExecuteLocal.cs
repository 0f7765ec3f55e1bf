/*
 * Writes a location element wrapped in the grupo opening tag. Inside it come a CPF or CNPJ, an
 * optional xNome, the required address tags and optional trailing tags, followed by the closing
 * tag derived from grupo. Field 0 is the record identifier that AddTag and the error handlers use
 * when they report a problem. Output order differs from field order, because xNome at index 9 is
 * written before xLgr at index 2.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeUtilExecuteLocal : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int id = 0;
        private static readonly int CNPJCPF = 1;
        private static readonly int xLgr = 2;
        private static readonly int nro = 3;
        private static readonly int xCpl = 4;
        private static readonly int xBairro = 5;
        private static readonly int cMun = 6;
        private static readonly int xMun = 7;
        private static readonly int UF = 8;
        private static readonly int xNome = 9;
        private static readonly int CEP = 10;
        private static readonly int cPais = 11;
        private static readonly int xPais = 12;
        private static readonly int fone = 13;
        private static readonly int email = 14;
        private static readonly int IE = 15;

        /// <summary>
        /// Holds the split fields of the current input line on the instance, so the catch blocks
        /// can read the identifier from them.
        /// </summary>
        private string[] fields;
        private string grupo;

        public NFeUtilExecuteLocal(string data, string grupo) : base(data)
        {
            this.grupo = grupo;
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append(grupo);

            fields = Data.Split(AbstractTransformToXml.Separator);
            try
            {
                // Exactly 11 characters means CPF, and any other length means CNPJ. The tag is
                // built directly rather than through AddTag, so an empty field still yields an
                // empty CNPJ element.
                var tag = fields[CNPJCPF].Length == 11 ? "CPF" : "CNPJ";
                sb.Append(string.Format("<{0}>{1}</{0}>",tag, fields[CNPJCPF]));
                // xNome is written only when the line reaches index 9, so a line that ends right
                // after UF (9 fields) omits it.
                if (fields.Length > xNome)
                {
                AddOptionalTag("xNome", fields[xNome], sb);
                }
                AddTag("xLgr", fields[xLgr], sb, fields[id], grupo);
                AddTag("nro", fields[nro], sb, fields[id], grupo);
                AddOptionalTag("xCpl", fields[xCpl], sb);
                AddTag("xBairro", fields[xBairro], sb, fields[id], grupo);
                AddTag("cMun", fields[cMun], sb, fields[id], grupo);
                AddTag("xMun", fields[xMun], sb, fields[id], grupo);
                AddTag("UF", fields[UF], sb, fields[id], grupo);
                // Each trailing field is written only if the line is long enough. For example, a
                // line of 11 fields gets CEP but not cPais, xPais, fone, email or IE.
                if (fields.Length > CEP)
                {
                    AddOptionalTag("CEP", fields[CEP], sb);
                }
                if (fields.Length > cPais)
                {
                    AddOptionalTag("cPais", fields[cPais], sb);
                }
                if (fields.Length > xPais)
                {
                    AddOptionalTag("xPais", fields[xPais], sb);
                }

                if (fields.Length > fone)
                {
                    AddOptionalTag("fone", fields[fone], sb);
                }

                if (fields.Length > email)
                {
                    AddOptionalTag("email", fields[email], sb);
                }

                if (fields.Length > IE)
                {
                    AddOptionalTag("IE", fields[IE], sb);
                }

            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, fields[id], grupo, "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, fields[id], grupo, "", "Problema não identificado", e.Message));
            }
            finally
            {
                // Replacing "<" with "</" turns the stored opening tag into its closing tag, which
                // also overwrites grupo.
                grupo = grupo.Replace("<", "</");
                sb.Append(grupo);
            }

        }
    }
}
