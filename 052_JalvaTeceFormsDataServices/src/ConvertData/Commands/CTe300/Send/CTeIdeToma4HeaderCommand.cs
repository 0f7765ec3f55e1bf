/*
 * Opens the <toma4> group and writes its identification tags from the first line of the record:
 * toma, then either CNPJ or CPF, then IE, xNome, xFant and fone. Errors are reported under
 * ConhecimentoIdeToma4. The element is left open here and CTeIdeToma4FooterCommand appends
 * </toma4>, so this header has to run first.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TransformUtils;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeIdeToma4HeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeIdeToma4HeaderCommand(string data) 
            : base(data)
        { }


        private static readonly int toma = 1,
            cnpjCpf = 2,
            IE = 3,
            xNome = 4,
            xFant = 5,
            fone = 6;

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                string line = reader.ReadLine();
                reader.ReadLine();
                string[] field = line.Split(Separator);



                try
                {
                    sb.Append("<toma4>");

                    AddTag("toma", field[toma], sb, ConhecimentoIdeToma4, "<toma4>");

                    // The length of the document number picks the tag. A 14-digit value (length
                    // over 11) and an empty value both go to AddTagEmpty as CNPJ. Any length from
                    // 1 to 11, such as an 11-digit value, is written as CPF through AddTag.
                    if (field[cnpjCpf].Length > 11 || field[cnpjCpf].Length == 0)
                    {
                        AddTagEmpty("CNPJ", field[cnpjCpf], sb);
                    }
                    else
                    {
                        AddTag("CPF", field[cnpjCpf], sb, ConhecimentoIdeToma4, "<toma4>");
                    }

                    AddOptionalTag("IE", field[IE], sb);

                    AddTag("xNome", field[xNome], sb, ConhecimentoIdeToma4, "<toma4>");

                    AddOptionalTag("xFant", field[xFant], sb);

                    AddOptionalTag("fone", field[fone], sb);
                   
                }
                catch (System.IndexOutOfRangeException ioorex)
                {
                    // A record with fewer than seven positions (0–6) ends here, and the tags
                    // written so far stay in sb.
                    Engine.CreateError(new TransformEngines.TransformError(NumberLine, ConhecimentoIdeToma4, "<toma4>", "", "Falta Campos", ioorex.Message));
                }
                catch (System.Exception ex)
                {
                    Engine.CreateError(new TransformEngines.TransformError(NumberLine, ConhecimentoIdeToma4, "<toma4>", "", "Problema não identificado", ex.Message));

                }

            }

        }

    }
}
