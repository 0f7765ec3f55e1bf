/*
 * Finishes the aquav element opened by MDFeInfModalAquavHeaderCommand. It may add an MMSI tag from
 * field 10 of its own record's first line and then appends </aquav>. Failures are reported to the
 * engine under the ManifestoInfModalAquav group. The end tag is written in finally, so it follows
 * even a failed lookup.
 */
using System;
using System.Text;
using System.IO;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeInfModalAquavFooterCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        /// <summary>
        /// Continues the header's field numbering, whose last index is 9.
        /// </summary>
        private static readonly int MMSI = 10;

        public MDFeInfModalAquavFooterCommand(string data)
            : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(this.Data))
            {
                string[] fields = sr.ReadLine().Split(Separator);

                try
                {
                    // This AddOptionalTag overload takes the array and the index instead of an
                    // already-read value, unlike the single-value calls used elsewhere.
                    AddOptionalTag("MMSI", fields, MMSI, sb);
                }
                catch (IndexOutOfRangeException e)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlMDFe300.ManifestoInfModalAquav,  "<aquav>", "", "Falta Campos", e.Message));
                }
                catch (Exception f)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlMDFe300.ManifestoInfModalAquav,  "<aquav>", "", "Problema não identificado", f.Message));
                }
                finally 
                {
                    // This end tag is the only closing tag for the start tag the header command
                    // writes.
                    sb.Append("</aquav>");
                }
            }
        }
    }
}
