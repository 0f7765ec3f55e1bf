/*
 * Writes a single vIBS value from field 1 of the first line of Data into the output, without any
 * wrapping element of its own. Errors are reported with "<gIBSCBS>" as the element context, even
 * though this command does not write that tag. Both kinds of exception are caught and passed to
 * Engine.CreateError, so Execute does not throw for a short line.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.Text;
using static JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe.AbstractTransformToXmlCTe400;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeImpGIBSCBSvIBSCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeImpGIBSCBSvIBSCommand(string data) : base(data) { }
        public void Execute(StringBuilder sb)
        {
            using (var lineReader = new System.IO.StringReader(Data))
            {
                var headerLine = lineReader.ReadLine();
                var lineFields = headerLine.Split(Separator);
                try
                {
                    // No open or close tag surrounds this call; vIBS is written straight into
                    // whatever element is currently open in sb.
                    AddTag("vIBS", lineFields[vIBS], sb, ConhecimentoImpGIBSCBSvIBS, "<gIBSCBS>");
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSvIBS, "<gIBSCBS>", "", $"Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSvIBS, "<gIBSCBS>", "", $"Problema não identificado", e.Message));
                }
            }
        }

        /// <summary>
        /// Field position of vIBS; a line with fewer than two fields triggers the "Falta Campos"
        /// path.
        /// </summary>
        private static readonly int vIBS = 1;
    }
}
