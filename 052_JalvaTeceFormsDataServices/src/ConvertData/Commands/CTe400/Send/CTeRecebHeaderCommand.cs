/*
 * Opens a receb element and writes its identification children from one separated data line. Field
 * 1 becomes CNPJ or CPF depending on its length, followed by IE, xNome and fone from fields 2 to
 * 4. No closing tag is written here; CTeRecebFooterCommand appends </receb>. Errors are logged
 * through Engine.CreateError with the ConhecimentoReceb group.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using AbstractTransformToXmlCTe400 = JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe.AbstractTransformToXmlCTe400;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeRecebHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeRecebHeaderCommand(string data) : base(data)
        {
        }

        /// <summary>
        /// Field 1 can hold either identifier, and the branch below decides which tag name it gets.
        /// </summary>
        private static readonly int CNPJ_CPF = 1;
        private static readonly int IE = 2;
        private static readonly int xNome = 3;
        private static readonly int fone = 4;

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                sb.Append("<receb>");
                var fields = reader.ReadLine().Split(Separator);

                try
                {
                    // Example: a 14-character value or an empty value goes to the CNPJ branch
                    // through AddTagEmpty. An 11-character value is written as CPF through AddTag,
                    // and so is any length from 1 to 11.
                    if (fields[CNPJ_CPF].Length > 11 || fields[CNPJ_CPF].Length == 0)
                    {
                        AddTagEmpty("CNPJ", fields[CNPJ_CPF], sb);
                    }
                    else
                    {
                        AddTag("CPF", fields[CNPJ_CPF], sb,
                            AbstractTransformToXmlCTe400.ConhecimentoReceb, "<receb>");
                    }

                    // IE and fone use AddOptionalTag, while xNome uses AddTag with the group and
                    // label.
                    AddOptionalTag("IE", fields[IE], sb);

                    AddTag("xNome", fields[xNome], sb,
                        AbstractTransformToXmlCTe400.ConhecimentoReceb, "<receb>");

                    AddOptionalTag("fone", fields[fone], sb);
                }
                catch (IndexOutOfRangeException ex)
                {
                    // Example: a line of three fields writes the identifier and IE, then fields[3]
                    // throws at xNome and "Falta Campos" is recorded. receb stays open for the
                    // footer.
                    Engine.CreateError(
                        new TransformError(this.NumberLine,
                            AbstractTransformToXmlCTe400.ConhecimentoReceb,
                            "<receb>", "",
                            "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(
                        this.NumberLine,
                        AbstractTransformToXmlCTe400.ConhecimentoReceb,
                        "<receb>", "",
                        "Problema não identificado", ex.Message));
                }
            }
        }
    }
}
