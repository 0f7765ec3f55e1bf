/*
 * Converts one delimited text record into the ICMS DIFAL destination-state XML group and appends
 * it to the caller's StringBuilder. Execute reads only the first line of Data and splits it on the
 * inherited Separator. It then opens the group, writes seven required values through AddTag in a
 * fixed order, and closes the group in a finally block. Failures are not rethrown: they are
 * reported to Engine with the current NumberLine, so the caller can go on to later records.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeImpICMSUFFimCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions of each value in the split record. Index 0 is never read here, so values start
        /// at 1 and a complete record needs at least eight entries.
        /// </summary>
        private static readonly int vBCUFFim = 1;
        private static readonly int pFCPUFFim = 2;
        private static readonly int pICMSUFFim = 3;
        private static readonly int pICMSInter = 4;
        private static readonly int vFCPUFFim = 5;
        private static readonly int vICMSUFFim = 6;
        private static readonly int vICMSUFIni = 7;

        public CTeImpICMSUFFimCommand(string data)
                   : base(data)
        { }

        public void Execute(StringBuilder sb)
        {
            var line = string.Empty;
            using (var sr = new StringReader(Data))
            {
                line = sr.ReadLine();
                var items = line.Split(Separator);
                sb.Append(OpenTag.IcmsIcmsDifalUfFimTag);
                // Tags are appended in the order listed. With only five entries (indexes 0–4), the
                // first four tags are written, items[5] throws, and a "Falta Campos" error is
                // recorded while the partial tags stay in sb.
                try
                {
                    AddTag(Tag.VBCUFFim, items[vBCUFFim], sb, ConhecimentoImpICMSUFFim, OpenTag.IcmsIcmsDifalUfFimTag);
                    AddTag(Tag.PFCPUFFim, items[pFCPUFFim], sb, ConhecimentoImpICMSUFFim, OpenTag.IcmsIcmsDifalUfFimTag);
                    AddTag(Tag.PICMSUFFim, items[pICMSUFFim], sb, ConhecimentoImpICMSUFFim, OpenTag.IcmsIcmsDifalUfFimTag);
                    AddTag(Tag.PICMSInter, items[pICMSInter], sb, ConhecimentoImpICMSUFFim, OpenTag.IcmsIcmsDifalUfFimTag);
                    AddTag(Tag.VFCPUFFim, items[vFCPUFFim], sb, ConhecimentoImpICMSUFFim, OpenTag.IcmsIcmsDifalUfFimTag);
                    AddTag(Tag.VICMSUFFim, items[vICMSUFFim], sb, ConhecimentoImpICMSUFFim, OpenTag.IcmsIcmsDifalUfFimTag);
                    AddTag(Tag.VICMSUFIni, items[vICMSUFIni], sb, ConhecimentoImpICMSUFFim, OpenTag.IcmsIcmsDifalUfFimTag);
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMSUFFim, OpenTag.IcmsIcmsDifalUfFimTag, "", "Falta Campos",
                            ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMSUFFim, OpenTag.IcmsIcmsDifalUfFimTag, "", "Problema não identificado",
                            ex.Message));
                }
                finally
                {
                    // Because this runs in finally, the closing tag is written on success, after
                    // either handled error, and even if CreateError throws.
                    sb.Append(CloseTag.IcmsIcmsDifalUfFimTag);
                }
            }
        }
    }
}
