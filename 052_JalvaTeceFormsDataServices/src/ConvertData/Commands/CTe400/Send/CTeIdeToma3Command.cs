/*
 * Writes the complete toma3 group in a single command: the opening tag, the toma value from field
 * 1 of the record's first line, and the closing tag.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeIdeToma3Command : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private static readonly int toma = 1;
        
        public CTeIdeToma3Command(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var sr = new StringReader(Data))
            {
                var lineTag = sr.ReadLine();
                // Only the first line of Data is split. If Data is empty, the null from ReadLine
                // makes this call throw outside the try.
                var v = lineTag.Split(Separator);

                try
                {
                    // The opening tag is appended before field 1 is read. With a one-field line,
                    // <toma3> is written, the read throws, and </toma3> is skipped.
                    sb.Append("<toma3>");
                    AddTag("toma", v[toma], sb, ConhecimentoIdeToma3, "<toma3>");
                    sb.Append("</toma3>");
                }
                catch (IndexOutOfRangeException err)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoIdeToma3, "<toma3>", "", "Falta Campos", err.Message));
                }
                catch (Exception erro)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoIdeToma3, "<toma3>", "", "Problema não identificado", erro.Message));
                }
            }
        }
    }
}
