/*
 * Writes the ICMS group for the other-state case (OutraUF) for one text record into the shared
 * StringBuilder. The opening tag is written first, then CST, an optional reduction value, three
 * required OutraUF values, and the VICMSDeson/CBenef pair through AddOptionalMandatoryTagGroup.
 * Exceptions from these writes are reported to Engine with NumberLine instead of propagating. The
 * closing tag is appended after the catches.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeImpIcmsICMSOutraUfCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions in the split line; index 0 is not read. A line reaching cBenef has eight
        /// entries.
        /// </summary>
        private static readonly int CST = 1;
        private static readonly int pRedBCOutraUF = 2;
        private static readonly int vBCOutraUF = 3;
        private static readonly int pICMSOutraUF = 4;
        private static readonly int vICMSOutraUF = 5;
        private static readonly int vICMSDeson = 6;
        private static readonly int cBenef = 7;

        public CTeImpIcmsICMSOutraUfCommand(string data)
                   : base(data)
        { }

        public void Execute(StringBuilder sb)
        {
            var line = string.Empty;
            using (var sr = new StringReader(Data))
            {
                sb.Append(OpenTag.IcmsIcmsOutraUfTag);

                line = sr.ReadLine();
                var items = line.Split(Separator);
                try
                {
                    AddTag(Tag.CST, items[CST], sb, ConhecimentoImpICMSOutraUF, OpenTag.IcmsIcmsOutraUfTag);
                    // The optional value is still taken with items[pRedBCOutraUF]. A line of two
                    // entries throws here after CST, so only CST ends up inside the group.
                    AddOptionalTag(Tag.PRedBCOutraUF, items[pRedBCOutraUF], sb);
                    // The three required OutraUF values follow in field order; the first absent
                    // one stops all later writes, including the optional pair.
                    AddTag(Tag.VBCOutraUF, items[vBCOutraUF], sb, ConhecimentoImpICMSOutraUF, OpenTag.IcmsIcmsOutraUfTag);
                    AddTag(Tag.PICMSOutraUF, items[pICMSOutraUF], sb, ConhecimentoImpICMSOutraUF, OpenTag.IcmsIcmsOutraUfTag);
                    AddTag(Tag.VICMSOutraUF, items[vICMSOutraUF], sb, ConhecimentoImpICMSOutraUF, OpenTag.IcmsIcmsOutraUfTag);
                    // The pair is passed as array-plus-index Tag objects, so their lookup is left
                    // to the helper rather than this indexer.
                    AddOptionalMandatoryTagGroup(sb, ConhecimentoImpICMS20, OpenTag.IcmsIcmsOutraUfTag
                                                   , new Tag(Tag.VICMSDeson, items, vICMSDeson, false)
                                                   , new Tag(Tag.CBenef, items, cBenef, false));

                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMSOutraUF, OpenTag.IcmsIcmsOutraUfTag, "", "Falta Campos",
                            ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMSOutraUF, OpenTag.IcmsIcmsOutraUfTag, "", "Problema não identificado",
                            ex.Message));
                }
                // Runs after the try or either catch, closing the group even when a field was
                // missing.
                sb.Append(CloseTag.IcmsIcmsOutraUfTag);
            }
        }
    }
}
