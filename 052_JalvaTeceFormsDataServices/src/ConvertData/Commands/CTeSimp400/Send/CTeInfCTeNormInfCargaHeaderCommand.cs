/*
 * Opens the InfCarga element for one text record and writes its leading values: optional VCarga,
 * the proPred text, and optional XOutCat. No closing tag is written; the footer command appends
 * it. The two commands must therefore be executed in header-then-footer order against one
 * StringBuilder. Errors are reported to Engine with NumberLine.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeInfCTeNormInfCargaHeaderCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions in the split line; index 0 is not read.
        /// </summary>
        private static readonly int vCarga = 1;
        private static readonly int proPred = 2;
        private static readonly int xOutCat = 3;

        public CTeInfCTeNormInfCargaHeaderCommand(string data)
                   : base(data)
        { }

        public void Execute(StringBuilder sb)
        {
            var line = string.Empty;
            using (var sr = new StringReader(Data))
            {
                line = sr.ReadLine();
                var items = line.Split(Separator);
                // Opened before the try, so the element stays open for the footer even when a
                // field below fails.
                sb.Append(OpenTag.InfCargaTag);
                try
                {
                    // VCarga is optional in content but read with the indexer, so a single-entry
                    // line throws here before anything else is written.
                    AddOptionalTag(Tag.VCarga, items[vCarga], sb);
                    // proPred is written with explicit open and close tags and the raw field text,
                    // with no helper call. An empty field gives an empty element rather than an
                    // omitted one.
                    sb.Append($"{OpenTag.ProPredTag}").Append(items[proPred]).Append(CloseTag.ProPredTag);
                    // XOutCat passes the array and an index, so its lookup is left to the helper.
                    AddOptionalTag(Tag.XOutCat, items, xOutCat, sb);
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCarga, OpenTag.InfCargaTag, "", "Falta Campos",
                            ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCarga, OpenTag.InfCargaTag, "", "Problema não identificado",
                            ex.Message));
                }
            }
        }
    }
}
