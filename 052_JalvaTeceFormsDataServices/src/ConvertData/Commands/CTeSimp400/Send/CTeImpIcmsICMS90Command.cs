/*
 * Writes the ICMS90 group for one text record. It mixes required values written through AddTag
 * with optional ones through AddOptionalTag, ending with the VICMSDeson/CBenef pair through
 * AddOptionalMandatoryTagGroup. The calls run in field order, so an exception stops output at the
 * first failing field. The exception is then reported to Engine with NumberLine, and the closing
 * tag is appended in finally.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeImpIcmsICMS90Command : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions in the split line. CST, vBC, pICMS and vICMS are required; pRedBC and vCred
        /// are optional; index 0 is not read.
        /// </summary>
        private static readonly int CST = 1;
        private static readonly int pRedBC = 2;
        private static readonly int vBC = 3;
        private static readonly int pICMS = 4;
        private static readonly int vICMS = 5;
        private static readonly int vCred = 6;
        private static readonly int vICMSDeson = 7;
        private static readonly int cBenef = 8;

        public CTeImpIcmsICMS90Command(string data)
                   : base(data)
        { }

        public void Execute(StringBuilder sb)
        {
            var line = string.Empty;
            using (var sr = new StringReader(Data))
            {
                sb.Append(OpenTag.IcmsIcms90Tag);

                line = sr.ReadLine();
                var items = line.Split(Separator);
                try
                {
                    AddTag(Tag.CST, items[CST], sb, ConhecimentoImpICMS90, OpenTag.IcmsIcms90Tag);
                    // PRedBC is optional in content but still read through items[pRedBC]. A line
                    // with only two entries therefore throws here after CST is written.
                    AddOptionalTag(Tag.PRedBC, items[pRedBC], sb);
                    AddTag(Tag.VBC, items[vBC], sb, ConhecimentoImpICMS90, OpenTag.IcmsIcms90Tag);
                    AddTag(Tag.PICMS, items[pICMS], sb, ConhecimentoImpICMS90, OpenTag.IcmsIcms90Tag);
                    AddTag(Tag.VICMS, items[vICMS], sb, ConhecimentoImpICMS90, OpenTag.IcmsIcms90Tag);
                    // Example: a six-entry line (0–5) writes CST through VICMS, then items[6]
                    // throws here. VCred and the pair are skipped, and a "Falta Campos" error is
                    // recorded.
                    AddOptionalTag(Tag.VCred, items[vCred], sb);
                    AddOptionalMandatoryTagGroup(sb, ConhecimentoImpICMS20, OpenTag.IcmsIcms90Tag
                                                   , new Tag(Tag.VICMSDeson, items, vICMSDeson, false)
                                                   , new Tag(Tag.CBenef, items, cBenef, false));

                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS90, OpenTag.IcmsIcms90Tag, "", "Falta Campos",
                            ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS90, OpenTag.IcmsIcms90Tag, "", "Problema não identificado",
                            ex.Message));
                }
                finally
                {
                    // Finally keeps the group closed after success, either catch, or an exception
                    // from CreateError.
                    sb.Append(CloseTag.IcmsIcms90Tag);
                }
            }
        }
    }
}
