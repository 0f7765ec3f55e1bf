/*
 * Writes the ICMS20 group for one text record into the shared StringBuilder. The opening tag goes
 * out before the record is read. Five required values follow through AddTag, and then VICMSDeson
 * and CBenef are handed together to AddOptionalMandatoryTagGroup. Any exception from the field
 * writes becomes an Engine error tagged with NumberLine. The closing tag is appended after the try
 * once a catch has handled the error.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeImpIcmsICMS20Command : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Field positions in the split line. Index 0 is skipped, so a line carrying every field
        /// through cBenef has eight entries.
        /// </summary>
        private static readonly int CST = 1;
        private static readonly int pRedBC = 2;
        private static readonly int vBC = 3;
        private static readonly int pICMS = 4;
        private static readonly int vICMS = 5;
        private static readonly int vICMSDeson = 6;
        private static readonly int cBenef = 7;

        public CTeImpIcmsICMS20Command(string data)
                   : base(data)
        { }

        public void Execute(StringBuilder sb)
        {
            var line = string.Empty;
            using (var sr = new StringReader(Data))
            {
                sb.Append(OpenTag.IcmsIcms20Tag);

                line = sr.ReadLine();
                var items = line.Split(Separator);
                try
                {
                    AddTag(Tag.CST, items[CST], sb, ConhecimentoImpICMS20, OpenTag.IcmsIcms20Tag);
                    AddTag(Tag.PRedBC, items[pRedBC], sb, ConhecimentoImpICMS20, OpenTag.IcmsIcms20Tag);
                    AddTag(Tag.VBC, items[vBC], sb, ConhecimentoImpICMS20, OpenTag.IcmsIcms20Tag);
                    AddTag(Tag.PICMS, items[pICMS], sb, ConhecimentoImpICMS20, OpenTag.IcmsIcms20Tag);
                    AddTag(Tag.VICMS, items[vICMS], sb, ConhecimentoImpICMS20, OpenTag.IcmsIcms20Tag);
                    // These two are built as Tag objects that hold the whole items array and an
                    // index rather than items[i]. Reading those positions is therefore left to the
                    // group helper instead of failing at an indexer here.
                    AddOptionalMandatoryTagGroup(sb, ConhecimentoImpICMS20, OpenTag.IcmsIcms20Tag
                                                   , new Tag(Tag.VICMSDeson, items, vICMSDeson, false)
                                                   , new Tag(Tag.CBenef, items, cBenef, false));

                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS20, OpenTag.IcmsIcms20Tag, "", "Falta Campos",
                            ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS20, OpenTag.IcmsIcms20Tag, "", "Problema não identificado",
                            ex.Message));
                }
                // Sits outside any finally, so it runs on success or after either catch has
                // recorded the error, closing the group even when some fields were not written.
                sb.Append(CloseTag.IcmsIcms20Tag);
            }
        }
    }
}
