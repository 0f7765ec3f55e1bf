/*
 * Closes the <toma4> group that CTeIdeToma4HeaderCommand opens. It writes the optional email from
 * position 7 first, so the email lands inside the element before it is closed.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TransformUtils;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeIdeToma4FooterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeIdeToma4FooterCommand(string data) 
            : base(data)
        { }


        private static readonly int email = 7;


        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                // Only the first line of Data is split, and the email position is the only one
                // this command reads.
                string[] field = reader.ReadLine().Split(Separator);

                try
                {
                    // Position 7 is optional; a record without it leaves email out and still
                    // closes the group.
                    AddOptionalTag("email", field, email, sb);

                    // This is appended inside the try. If the email step throws, the error is
                    // recorded under ConhecimentoIdeToma4 and </toma4> is not written.
                    sb.Append("</toma4>");
                }
                catch (System.IndexOutOfRangeException ioorex)
                {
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
