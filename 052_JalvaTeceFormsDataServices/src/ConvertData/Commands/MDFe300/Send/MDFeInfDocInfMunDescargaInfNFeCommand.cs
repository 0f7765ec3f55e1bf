/*
 * Opens an infNFe element and writes the required chNFe plus optional SegCodBarra and indReentrega
 * values, all taken from the first line of a delimited record. Record errors are reported to the
 * engine under the ManifestoInfDocInfMunDescargaInfNFe group instead of propagating. The element
 * stays open until MDFeInfDocInfMunDescargaInfNFeFooterCommand appends </infNFe>.
 */
using System;
using System.Text;
using System.IO;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeInfDocInfMunDescargaInfNFeCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions 1 to 3 of the split line; position 0 is never read, so four fields make a
        /// complete record.
        /// </summary>
        private static readonly int chNFe = 1;
        private static readonly int SegCodBarra = 2;
        private static readonly int indReentrega = 3;

        public MDFeInfDocInfMunDescargaInfNFeCommand(string data)
            : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(this.Data))
            {
                sb.Append("<infNFe>");
                string[] fields = sr.ReadLine().Split(Separator);

                try
                {
                    AddTag("chNFe", fields[chNFe], sb, AbstractTransformToXmlMDFe300.ManifestoInfDocInfMunDescargaInfNFe,  "<infNFe>");
                    // Reaching this line needs at least three fields even when the value is blank,
                    // because the array is indexed before AddOptionalTag is called.
                    AddOptionalTag("SegCodBarra", fields[SegCodBarra], sb);
                    AddOptionalTag("indReentrega", fields[indReentrega], sb);
                }
                catch (IndexOutOfRangeException e)
                {
                    // For a record like key-only, chNFe is written, the next index throws, and the
                    // error is logged with this line's number.
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlMDFe300.ManifestoInfDocInfMunDescargaInfNFe,  "<infNFe>", "", "Falta Campos", e.Message));
                }
                catch (Exception f)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlMDFe300.ManifestoInfDocInfMunDescargaInfNFe,  "<infNFe>", "", "Problema não identificado", f.Message));
                }
            }
        }
    }
}
