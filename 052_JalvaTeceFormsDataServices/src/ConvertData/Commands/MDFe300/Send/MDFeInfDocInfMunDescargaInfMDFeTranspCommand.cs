/*
 * Opens an infMDFeTransp element from the first line of a delimited record, adding the required
 * chMDFe and an optional indReentrega. Index and other errors become engine entries labelled with
 * the ManifestoInfDocInfMunDescargaInfMDFeTransp group. The element is left open, and
 * MDFeInfDocInfMunDescargaInfMDFeTranspFooterCommand closes it after any nested content.
 */
using System;
using System.Text;
using System.IO;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeInfDocInfMunDescargaInfMDFeTranspCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        /// <summary>
        /// Index 0 is skipped, so a complete record needs at least three fields.
        /// </summary>
        private static readonly int chMDFe = 1;
        private static readonly int indReentrega = 2;

        public MDFeInfDocInfMunDescargaInfMDFeTranspCommand(string data)
            : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(this.Data))
            {
                sb.Append("<infMDFeTransp>");
                string[] fields = sr.ReadLine().Split(Separator);

                try
                {
                    AddTag("chMDFe", fields[chMDFe], sb, AbstractTransformToXmlMDFe300.ManifestoInfDocInfMunDescargaInfMDFeTransp,  "<infMDFeTransp>");
                    // A record of exactly two fields writes chMDFe and then fails on this index,
                    // producing a 'Falta Campos' error.
                    AddOptionalTag("indReentrega", fields[indReentrega], sb);
                }
                catch (IndexOutOfRangeException e)
                {
                    // The start tag appended above is not closed on this path; closing is left to
                    // the footer command.
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlMDFe300.ManifestoInfDocInfMunDescargaInfMDFeTransp,  "<infMDFeTransp>", "", "Falta Campos", e.Message));
                }
                catch (Exception f)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlMDFe300.ManifestoInfDocInfMunDescargaInfMDFeTransp,  "<infMDFeTransp>", "", "Problema não identificado", f.Message));
                }
            }
        }
    }
}
