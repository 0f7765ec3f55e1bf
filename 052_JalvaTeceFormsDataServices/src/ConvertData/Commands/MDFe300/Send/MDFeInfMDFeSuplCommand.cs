/*
 * Writes an infMDFeSupl element whose only child, qrCodMDFe, is taken from field 1 of the first
 * line of Data and added as an optional tag. Errors are reported to the engine under the
 * ManifestoInfMDFeSupl group. The end tag is appended in finally, so the element is closed even
 * when field 1 is missing.
 */
using System;
using System.Text;
using System.IO;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeInfMDFeSuplCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        /// <summary>
        /// Field 0 is not read, so the line must contain at least one separator for the value to
        /// exist.
        /// </summary>
        private static readonly int qrCodMDFe = 1;

        public MDFeInfMDFeSuplCommand(string data)
            : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(this.Data))
            {
                sb.Append("<infMDFeSupl>");
                string[] fields = sr.ReadLine().Split(Separator);

                try
                {
                    // A line with no separator splits into one field and throws before
                    // AddOptionalTag runs. The result is an empty <infMDFeSupl></infMDFeSupl> plus
                    // a 'Falta Campos' error.
                    AddOptionalTag("qrCodMDFe", fields[qrCodMDFe], sb);
                }
                catch (IndexOutOfRangeException e)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlMDFe300.ManifestoInfMDFeSupl,  "<infMDFeSupl>", "", "Falta Campos", e.Message));
                }
                catch (Exception f)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlMDFe300.ManifestoInfMDFeSupl,  "<infMDFeSupl>", "", "Problema não identificado", f.Message));
                }
                finally 
                {
                    sb.Append("</infMDFeSupl>");
                }
            }
        }
    }
}
