/*
 * Writes the ICMS45 group for one text record. The group holds the opening tag, the required CST
 * value, the VICMSDeson/CBenef pair through AddOptionalMandatoryTagGroup, and a closing tag
 * appended in finally. Only the first line of Data is read. Errors raised while writing the fields
 * are reported to Engine with NumberLine rather than propagated.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeImpIcmsICMS45Command : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions in the split line; index 0 is not read, so CST needs at least two entries.
        /// </summary>
        private static readonly int CST = 1;
        private static readonly int vICMSDeson = 2;
        private static readonly int cBenef = 3;

        public CTeImpIcmsICMS45Command(string data)
                   : base(data)
        { }

        public void Execute(StringBuilder sb)
        {
            var line = string.Empty;
            using (var sr = new StringReader(Data))
            {
                sb.Append(OpenTag.IcmsIcms45Tag);

                line = sr.ReadLine();
                var items = line.Split(Separator);
                try
                {
                    AddTag(Tag.CST, items[CST], sb, ConhecimentoImpICMS45, OpenTag.IcmsIcms45Tag);
                    // The pair is passed as Tag objects holding the array and an index, so a short
                    // line is handed to the helper instead of throwing at an indexer here.
                    AddOptionalMandatoryTagGroup(sb, ConhecimentoImpICMS20, OpenTag.IcmsIcms45Tag
                                                  , new Tag(Tag.VICMSDeson, items, vICMSDeson, false)
                                                  , new Tag(Tag.CBenef, items, cBenef, false));

                }
                catch (IndexOutOfRangeException ex)
                {
                    // A line with only one entry fails at items[CST], writes no value tags, and
                    // lands here.
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS45, OpenTag.IcmsIcms45Tag, "", "Falta Campos",
                            ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS45, OpenTag.IcmsIcms45Tag, "", "Problema não identificado",
                            ex.Message));
                }
                finally
                {
                    // Finally keeps the group closed after success, either catch, or an exception
                    // from CreateError.
                    sb.Append(CloseTag.IcmsIcms45Tag);
                }
            }
        }
    }
}
