/*
 * Turns the first line of a data record into the opening of a gIBSUF XML element, followed by a
 * pIBSUF child taken from field 1. Only the opening tag is written here; no closing tag is
 * appended. A failure while reading the field is reported through Engine.CreateError rather than
 * thrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.Text;
using static JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe.AbstractTransformToXmlCTe400;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeImpGIBSCBSgIBSUFHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeImpGIBSCBSgIBSUFHeaderCommand(string data) : base(data) { }
        public void Execute(StringBuilder sb)
        {
            using (var lineReader = new System.IO.StringReader(Data))
            {
                // Only the first line of Data is read; any further lines in the record are ignored
                // by this command.
                var headerLine = lineReader.ReadLine();
                var lineFields = headerLine.Split(Separator);
                sb.Append("<gIBSUF>");

                try
                {
                    // Index 0 of the split line is not read here, so field 1 is the first value.
                    // For example, a line with only one field makes this index throw
                    // IndexOutOfRangeException, which is reported as "Falta Campos".
                    AddTag("pIBSUF", lineFields[pIBSUF], sb, ConhecimentoImpGIBSCBSgIBSUF, "<gIBSUF>");
                }
                catch (System.IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgIBSUF, "<gIBSUF>", "", $"Falta Campos", e.Message));
                }
                catch (System.Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgIBSUF, "<gIBSUF>", "", $"Problema não identificado", e.Message));
                }
            }
        }

        /// <summary>
        /// Position of pIBSUF in the separated fields of the line.
        /// </summary>
        private static readonly int pIBSUF = 1;
    }
}
