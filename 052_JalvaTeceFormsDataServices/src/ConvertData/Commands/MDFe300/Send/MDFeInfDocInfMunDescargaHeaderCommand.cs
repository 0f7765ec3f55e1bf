/*
 * Opens an infMunDescarga element and fills its two required children, cMunDescarga and
 * xMunDescarga, from fields 1 and 2 of a delimited record. The start tag is written before parsing
 * and is not closed here. MDFeInfDocInfMunDescargaFooterCommand appends the end tag, so commands
 * that run in between nest their output inside this element. Problems with the record are reported
 * to the engine as TransformError entries rather than thrown.
 */
using System;
using System.Text;
using System.IO;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeInfDocInfMunDescargaHeaderCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions within the split record. Index 0 is never read, so a complete record needs at
        /// least three fields.
        /// </summary>
        private static readonly int cMunDescarga = 1;
        private static readonly int xMunDescarga = 2;

        public MDFeInfDocInfMunDescargaHeaderCommand(string data)
            : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(this.Data))
            {
                sb.Append("<infMunDescarga>");
                // Only the first line of Data is split; anything after a line break is ignored.
                string[] fields = sr.ReadLine().Split(Separator);

                try
                {
                    AddTag("cMunDescarga", fields[cMunDescarga], sb, AbstractTransformToXmlMDFe300.ManifestoInfDocInfMunDescarga,  "<infMunDescarga>");
                    AddTag("xMunDescarga", fields[xMunDescarga], sb, AbstractTransformToXmlMDFe300.ManifestoInfDocInfMunDescarga,  "<infMunDescarga>");
                }
                catch (IndexOutOfRangeException e)
                {
                    // With a two-field record, cMunDescarga is already written when fields[2]
                    // throws. The error carries the line number and group, and the open tag stays
                    // in the builder.
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlMDFe300.ManifestoInfDocInfMunDescarga,  "<infMunDescarga>", "", "Falta Campos", e.Message));
                }
                catch (Exception f)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlMDFe300.ManifestoInfDocInfMunDescarga,  "<infMunDescarga>", "", "Problema não identificado", f.Message));
                }
            }
        }
    }
}
