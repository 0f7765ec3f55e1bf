/*
 * Writes the ICMS60 group for one record into the shared StringBuilder. After the opening tag it
 * emits, in order: CST and three further required values through AddTag, VCred through
 * AddOptionalTag, and the VICMSDeson/CBenef pair through AddOptionalMandatoryTagGroup. Exceptions
 * from these writes become Engine errors carrying NumberLine, and the closing tag follows the try.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeImpIcmsICMS60Command : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Field positions; the required values at 1–4 need a line of at least five entries to
        /// avoid a "Falta Campos" error.
        /// </summary>
        private static readonly int CST = 1;
        private static readonly int vBCSTRet = 2;
        private static readonly int vICMSSTRet = 3;
        private static readonly int pICMSSTRet = 4;
        private static readonly int vCred = 5;
        private static readonly int vICMSDeson = 6;
        private static readonly int cBenef = 7;

        public CTeImpIcmsICMS60Command(string data)
                   : base(data)
        { }

        public void Execute(StringBuilder sb)
        {
            var line = string.Empty;
            using (var sr = new StringReader(Data))
            {
                sb.Append(OpenTag.IcmsIcms60Tag);

                line = sr.ReadLine();
                var items = line.Split(Separator);
                try
                {
                    AddTag(Tag.CST, items[CST], sb, ConhecimentoImpICMS60, OpenTag.IcmsIcms60Tag);
                    AddTag(Tag.VBCSTRet, items[vBCSTRet], sb, ConhecimentoImpICMS60, OpenTag.IcmsIcms60Tag);
                    AddTag(Tag.VICMSSTRet, items[vICMSSTRet], sb, ConhecimentoImpICMS60, OpenTag.IcmsIcms60Tag);
                    AddTag(Tag.PICMSSTRet, items[pICMSSTRet], sb, ConhecimentoImpICMS60, OpenTag.IcmsIcms60Tag);
                    // VCred is fetched with the indexer before the optional helper runs. A line of
                    // five entries therefore throws here, leaving VCred and the group below
                    // unwritten.
                    AddOptionalTag(Tag.VCred, items[vCred], sb);
                    // VICMSDeson and CBenef are passed as array-plus-index Tag objects, so their
                    // lookup happens inside the helper.
                    AddOptionalMandatoryTagGroup(sb, ConhecimentoImpICMS20, OpenTag.IcmsIcms60Tag
                                                   , new Tag(Tag.VICMSDeson, items, vICMSDeson, false)
                                                   , new Tag(Tag.CBenef, items, cBenef, false));

                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS60, OpenTag.IcmsIcms60Tag, "", "Falta Campos",
                            ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS60, OpenTag.IcmsIcms60Tag, "", "Problema não identificado",
                            ex.Message));
                }
                // Appended after the try and its catches, so the group is closed whether or not
                // every field was emitted.
                sb.Append(CloseTag.IcmsIcms60Tag);
            }
        }
    }
}
