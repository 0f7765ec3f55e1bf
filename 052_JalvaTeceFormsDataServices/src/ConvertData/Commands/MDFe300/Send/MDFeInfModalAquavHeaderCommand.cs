/*
 * Opens an aquav element and fills it from the first line of a delimited record. It adds seven
 * required tags from fields 1 to 7, then the optional prtTrans and tpNav from fields 8 and 9. The
 * element is not closed here; MDFeInfModalAquavFooterCommand adds the optional MMSI value and the
 * end tag. Anything emitted between the two commands therefore lands inside aquav. Errors become
 * engine entries with the ManifestoInfModalAquav group.
 */
using System;
using System.Text;
using System.IO;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeInfModalAquavHeaderCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        /// <summary>
        /// Field positions 1 to 9. Index 0 is not read, so a full record splits into ten parts, and
        /// the footer reads index 10 from its own record.
        /// </summary>
        private static readonly int irin = 1;
        private static readonly int tpEmb = 2;
        private static readonly int cEmbar = 3;
        private static readonly int xEmbar = 4;
        private static readonly int nViag = 5;
        private static readonly int cPrtEmb = 6;
        private static readonly int cPrtDest = 7;
        private static readonly int prtTrans = 8;
        private static readonly int tpNav = 9;

        public MDFeInfModalAquavHeaderCommand(string data)
            : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(this.Data))
            {
                // The start tag is written before the record is split. Its matching end tag comes
                // only from the footer command.
                sb.Append("<aquav>");
                string[] fields = sr.ReadLine().Split(Separator);

                try
                {
                    AddTag("irin", fields[irin], sb, AbstractTransformToXmlMDFe300.ManifestoInfModalAquav,  "<aquav>");
                    AddTag("tpEmb", fields[tpEmb], sb, AbstractTransformToXmlMDFe300.ManifestoInfModalAquav,  "<aquav>");
                    AddTag("cEmbar", fields[cEmbar], sb, AbstractTransformToXmlMDFe300.ManifestoInfModalAquav,  "<aquav>");
                    AddTag("xEmbar", fields[xEmbar], sb, AbstractTransformToXmlMDFe300.ManifestoInfModalAquav,  "<aquav>");
                    AddTag("nViag", fields[nViag], sb, AbstractTransformToXmlMDFe300.ManifestoInfModalAquav,  "<aquav>");
                    AddTag("cPrtEmb", fields[cPrtEmb], sb, AbstractTransformToXmlMDFe300.ManifestoInfModalAquav,  "<aquav>");
                    AddTag("cPrtDest", fields[cPrtDest], sb, AbstractTransformToXmlMDFe300.ManifestoInfModalAquav,  "<aquav>");
                    // Optional values are still read by index, so a record that ends after
                    // cPrtDest fails here instead of simply omitting them.
                    AddOptionalTag("prtTrans", fields[prtTrans], sb);
                    AddOptionalTag("tpNav", fields[tpNav], sb);
                }
                catch (IndexOutOfRangeException e)
                {
                    // Tags appended before the failing index stay in the output, and the element
                    // remains open for the footer to close.
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlMDFe300.ManifestoInfModalAquav,  "<aquav>", "", "Falta Campos", e.Message));
                }
                catch (Exception f)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlMDFe300.ManifestoInfModalAquav,  "<aquav>", "", "Problema não identificado", f.Message));
                }
            }
        }
    }
}
