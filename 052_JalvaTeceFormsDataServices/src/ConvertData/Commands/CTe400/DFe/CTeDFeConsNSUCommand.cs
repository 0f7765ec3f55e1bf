/*
 * Builds the consNSU element of a CTe DFe request from one text line. The line is split on the
 * shared separator, and the field at index 1 goes into an NSU tag inside consNSU. Missing or
 * failing input is not thrown to the caller; it is sent to the engine as a transform error tagged
 * with the line number.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.Linq;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.DFe
{
    public class CTeDFeConsNSUCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private int _NSU = 1;

        public CTeDFeConsNSUCommand(String data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] comp = Data.Split(Separator);

            try
            {
                sb.Append(@"<consNSU>");
				AddTag("NSU", comp[_NSU], sb, NotaDFeConsNSU, "<consNSU>");
                sb.Append(@"</consNSU>");
            }
            catch (IndexOutOfRangeException ioore)
            {
                // Reached when the line has only one field, so comp[_NSU] does not exist.
                this.Engine.CreateError(new TransformError(NumberLine, NotaDFeConsNSU, "<consNSU>", "", "Faltou campos necessários", ioore.Message));
            }
            catch (Exception ex)
            {
                this.Engine.CreateError(new TransformError(NumberLine, NotaDFeConsNSU, "<consNSU>", "", "Erro não identificado", ex.Message));
            }
        }
    }
}
