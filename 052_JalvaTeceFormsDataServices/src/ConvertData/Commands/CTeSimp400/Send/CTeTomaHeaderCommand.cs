/*
 * Reads the first line of its data, splits it on Separator and appends a toma element to the
 * shared StringBuilder, taking each taker field from a fixed position. Required fields go through
 * AddTag with the ConhecimentoToma context and optional ones through AddOptionalTag. A single
 * document-number field is written as CNPJ or CPF depending on its length. If the line has too few
 * fields, or anything else fails, the error goes to Engine.CreateError with NumberLine instead of
 * being thrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System;
using System.Text;
using System.IO;
using System.Linq;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeTomaHeaderCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions within the split line. Index 0 is never read here, so a usable line needs at
        /// least eight parts.
        /// </summary>
        private static readonly int toma = 1,
                                    indIEToma = 2,
                                    cnpj_cpf = 3,
                                    IE = 4,
                                    xNome = 5,
                                    ISUF = 6,
                                    fone = 7;

        public CTeTomaHeaderCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (StringReader range = new StringReader(Data))
            {
                // This is appended before the try, so the opening tag stays in sb even when
                // reading the fields below fails.
                sb.Append("<toma>");
                var line = range.ReadLine();
                var fields = line.Split(Separator);

                try
                {
                    AddTag(nameof(toma), fields[toma], sb, ConhecimentoToma, "<toma>");
                    AddTag(nameof(indIEToma), fields[indIEToma], sb, ConhecimentoToma, "<toma>");

                    // Values of 1 to 11 characters become CPF. For example, an 11-digit value goes
                    // to CPF, while a 14-digit value or an empty field goes to CNPJ.
                    if (fields[cnpj_cpf].Length > 11 || fields[cnpj_cpf].Length == 0)
                    {
                        AddTagEmpty("CNPJ", fields[cnpj_cpf], sb);
                    }
                    else
                    {
                        AddTag("CPF", fields[cnpj_cpf], sb, ConhecimentoToma, "<toma>");
                    }

                    AddOptionalTag("IE", fields[IE], sb);

                    AddTag(nameof(xNome), fields[xNome], sb, ConhecimentoToma, "<xNome>");

                    AddOptionalTag(nameof(ISUF), fields, ISUF, sb);
                    AddOptionalTag(nameof(fone), fields, fone, sb);
                }
                catch (IndexOutOfRangeException e)
                {
                    // This catch is reached when the split line has fewer parts than an index used
                    // above. For example, a line of six parts fails at fields[ISUF] unless that
                    // overload guards the index itself.
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoToma, "<toma>", "", "Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoToma, "<toma>", "", "Problema não identificado", e.Message));
                }
            }
        }
    }

}
