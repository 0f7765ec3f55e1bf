/*
 * Writes a complete infGlobalizado element whose single child, xObs, comes from field 1 of the
 * first line of Data, split on Separator. Both exception types are caught and recorded through
 * Engine.CreateError, so the element is opened and closed within this one call.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormInfGlobalizadoCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private static readonly int xObs = 1;

        public CTeInfCTeNormInfGlobalizadoCommand(string data)
            : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader strReader = new StringReader(Data))
            {
                sb.Append("<infGlobalizado>");

                string[] lineSplit = strReader.ReadLine().Split(Separator);
                try
                {
                    AddTag("xObs", lineSplit[xObs], sb, ConhecimentoInfGlobalizado, "<infGlobalizado>");
                }
                catch (IndexOutOfRangeException error)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfGlobalizado, "<infGlobalizado>", "", "Falta Campos", error.Message));
                }
                catch (Exception error)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfGlobalizado, "<infGlobalizado>", "", "Problema não identificado", error.Message));
                }
                // Reached after success or after either catch, so a line without field 1 still
                // yields an empty but closed infGlobalizado element.
                sb.Append("</infGlobalizado>");
            }
        }
    }
}
