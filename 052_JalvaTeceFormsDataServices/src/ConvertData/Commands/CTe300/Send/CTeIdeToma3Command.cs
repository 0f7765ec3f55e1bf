/*
 * Writes the <toma3> group from the first line of its record. It opens the element, emits the toma
 * value from position 1 through AddTag under ConhecimentoIdeToma3, and closes it. Errors go to
 * Engine.CreateError rather than propagating.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TransformUtils;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeIdeToma3Command : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeIdeToma3Command(string data) 
            : base(data)
        { }



        private static readonly int toma = 1;

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                string[] field = reader.ReadLine().Split(Separator);

                try
                {
                    sb.Append("<toma3>");

                    AddTag("toma", field[toma], sb, ConhecimentoIdeToma3, "<toma3>");

                    // The closing tag sits inside the try, so if the toma step throws, the error
                    // is recorded and </toma3> is not appended.
                    sb.Append("</toma3>");
                }
                catch (System.IndexOutOfRangeException ioorex)
                {
                    // A record with fewer than two positions (no index 1) ends up here.
                    Engine.CreateError(new TransformEngines.TransformError(NumberLine, ConhecimentoIdeToma3, "<toma3>", "", "Falta Campos", ioorex.Message));
                }
                catch (System.Exception ex)
                {
                    Engine.CreateError(new TransformEngines.TransformError(NumberLine, ConhecimentoIdeToma3, "<toma3>", "", "Problema não identificado", ex.Message));

                }

            }

        }

    }
}
