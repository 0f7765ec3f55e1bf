/*
 * Writes an infCTe element from the first line of a delimited record. chCTe is added through
 * AddTag as a required value, while SegCodBarra and indReentrega go through AddOptionalTag. Record
 * errors become engine TransformError entries labelled with the
 * ManifestoInfDocInfMunDescargaInfCTe group. The element is left open, and
 * MDFeInfDocInfMunDescargaInfCTeFooterCommand appends </infCTe> after any nested content.
 */
using System;
using System.Text;
using System.IO;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeInfDocInfMunDescargaInfCTeCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        /// <summary>
        /// Index 0 is not read; the three values sit at 1 to 3, so a full record splits into at
        /// least four parts.
        /// </summary>
        private static readonly int chCTe = 1;
        private static readonly int SegCodBarra = 2;
        private static readonly int indReentrega = 3;

        public MDFeInfDocInfMunDescargaInfCTeCommand(string data)
            : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(this.Data))
            {
                sb.Append("<infCTe>");
                string[] fields = sr.ReadLine().Split(Separator);

                try
                {
                    AddTag("chCTe", fields[chCTe], sb, AbstractTransformToXmlMDFe300.ManifestoInfDocInfMunDescargaInfCTe,  "<infCTe>");
                    // Optional values are still fetched by index. A record that ends after chCTe
                    // therefore raises IndexOutOfRangeException here, even though the tag itself
                    // is optional.
                    AddOptionalTag("SegCodBarra", fields[SegCodBarra], sb);
                    AddOptionalTag("indReentrega", fields[indReentrega], sb);
                }
                catch (IndexOutOfRangeException e)
                {
                    // Tags written before the failing index remain in the builder, followed by
                    // nothing else from this command.
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlMDFe300.ManifestoInfDocInfMunDescargaInfCTe,  "<infCTe>", "", "Falta Campos", e.Message));
                }
                catch (Exception f)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlMDFe300.ManifestoInfDocInfMunDescargaInfCTe,  "<infCTe>", "", "Problema não identificado", f.Message));
                }
            }
        }
    }
}
