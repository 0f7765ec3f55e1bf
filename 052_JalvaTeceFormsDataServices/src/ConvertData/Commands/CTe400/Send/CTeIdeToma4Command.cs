/*
 * Builds the toma4 group across three commands. The header opens <toma4> and writes toma, the CNPJ
 * or CPF, IE, xNome, xFant and fone from fields 1 to 6 of its line. The address command forwards
 * its data and group name to CTeUtilExecuteAddress. The footer writes email from field 7 and
 * closes <toma4>. Because the tag stays open until the footer runs, anything appended in between
 * lands inside toma4.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeIdeToma4HeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private static readonly int toma = 1;
        private static readonly int cnpjCpf = 2;
        private static readonly int IE = 3;
        private static readonly int xNome = 4;
        private static readonly int xFant = 5;
        private static readonly int fone = 6;

        public CTeIdeToma4HeaderCommand(string data) : base(data)
        {
        }
        public void Execute(StringBuilder sb)
        {
            using (var sr = new StringReader(Data))
            {
                var lineTag = sr.ReadLine();
                // The second line of Data is read and discarded; only the first line's fields are
                // used.
                sr.ReadLine();

                var v = lineTag.Split(Separator);

                try
                {
                    sb.Append("<toma4>");
                    AddTag("toma", v[toma], sb, ConhecimentoIdeToma4, "<toma4>");

                    // Length picks the tag. A 14-character field is over 11 and goes to CNPJ,
                    // while an 11-character field goes to CPF. An empty field also goes to CNPJ,
                    // through AddTagEmpty rather than AddTag.
                    if (v[cnpjCpf].Length > 11 || v[cnpjCpf].Length == 0)
                    {
                        AddTagEmpty("CNPJ", v[cnpjCpf], sb);
                    }
                    else
                    {
                        AddTag("CPF", v[cnpjCpf], sb, ConhecimentoIdeToma4, "<toma4>");
                    }

                    // IE, xFant and fone go through AddOptionalTag; xNome goes through AddTag.
                    AddOptionalTag("IE", v[IE], sb);
                    AddTag("xNome", v[xNome], sb, ConhecimentoIdeToma4, "<toma4>");
                    AddOptionalTag("xFant", v[xFant], sb);
                    AddOptionalTag("fone", v[fone], sb);
                }
                catch (IndexOutOfRangeException err)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoIdeToma4, "<toma4>", "", "Falta Campos", err.Message));
                }
                catch (Exception erro)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoIdeToma4, "<toma4>", "", "Problema não identificado", erro.Message));
                }
            }
        }
    }

    /// <summary>
    /// Adds no members; it only forwards the data and group name to the CTeUtilExecuteAddress
    /// constructor.
    /// </summary>
    public class CTeIdeToma4EnderTomaCommand : CTeUtilExecuteAddress
    {
        public CTeIdeToma4EnderTomaCommand(string data, string grupo) : base(data, grupo)
        {
        }
    }

    public class CTeIdeToma4FooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private static readonly int email = 7;

        public CTeIdeToma4FooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var sr = new StringReader(Data))
            {
                var lineTag = sr.ReadLine();

                var v = lineTag.Split(Separator);

                try
                {
                    // Email is read at index 7, after the header's last index 6, through the
                    // array-and-index overload. </toma4> follows, and it is skipped if that call
                    // throws.
                    AddOptionalTag("email", v, email, sb);
                    sb.Append("</toma4>");
                }
                catch (IndexOutOfRangeException err)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoIdeToma4, "<toma4>", "", "Falta Campos", err.Message));
                }
                catch (Exception erro)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoIdeToma4, "<toma4>", "", "Problema não identificado", erro.Message));
                }
            }
        }
    }
}
