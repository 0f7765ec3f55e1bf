/*
 * Writes a complete aereo element from the first line of a delimited record. It adds six required
 * tags, nac, matr, nVoo, cAerEmb, cAerDes and dVoo, taken from fields 1 to 6 in that order. Each
 * tag goes through AddTag with the ManifestoInfModalAereo group, and problems are reported to the
 * engine rather than thrown. The end tag is appended in finally, so the element closes even when
 * fields are missing.
 */
using System;
using System.Text;
using System.IO;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeInfModalAereoCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        /// <summary>
        /// Indices follow the output order. Index 0 is not read, so a record must split into at
        /// least seven parts.
        /// </summary>
        private static readonly int nac = 1;
        private static readonly int matr = 2;
        private static readonly int nVoo = 3;
        private static readonly int cAerEmb = 4;
        private static readonly int cAerDes = 5;
        private static readonly int dVoo = 6;

        public MDFeInfModalAereoCommand(string data)
            : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(this.Data))
            {
                sb.Append("<aereo>");
                string[] fields = sr.ReadLine().Split(Separator);

                try
                {
                    // Every child here is required; none of these values goes through
                    // AddOptionalTag.
                    AddTag("nac", fields[nac], sb, AbstractTransformToXmlMDFe300.ManifestoInfModalAereo,  "<aereo>");
                    AddTag("matr", fields[matr], sb, AbstractTransformToXmlMDFe300.ManifestoInfModalAereo,  "<aereo>");
                    AddTag("nVoo", fields[nVoo], sb, AbstractTransformToXmlMDFe300.ManifestoInfModalAereo,  "<aereo>");
                    AddTag("cAerEmb", fields[cAerEmb], sb, AbstractTransformToXmlMDFe300.ManifestoInfModalAereo,  "<aereo>");
                    AddTag("cAerDes", fields[cAerDes], sb, AbstractTransformToXmlMDFe300.ManifestoInfModalAereo,  "<aereo>");
                    // With a six-field record, the five earlier tags are already in the builder
                    // when fields[6] throws. The output then keeps a partial aereo element before
                    // the end tag.
                    AddTag("dVoo", fields[dVoo], sb, AbstractTransformToXmlMDFe300.ManifestoInfModalAereo,  "<aereo>");
                }
                catch (IndexOutOfRangeException e)
                {
                    // The message uses the fixed ManifestoInfModalAereo group rather than a value
                    // from the record.
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlMDFe300.ManifestoInfModalAereo,  "<aereo>", "", "Falta Campos", e.Message));
                }
                catch (Exception f)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlMDFe300.ManifestoInfModalAereo,  "<aereo>", "", "Problema não identificado", f.Message));
                }
                finally 
                {
                    sb.Append("</aereo>");
                }
            }
        }
    }
}
