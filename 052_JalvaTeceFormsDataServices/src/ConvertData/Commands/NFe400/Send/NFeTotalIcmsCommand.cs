/*
 * Builds the full ICMSTot element from one separated text line with up to 29 fields (indices 1 to
 * 29; index 0 is never read). Most values are written with AddTag and report errors against
 * NotaTotalIcmsTotal. Some are written with AddOptionalTag, either with a value the caller has
 * already indexed or with the whole array and an index. Tags are written in a fixed order that
 * differs from the field order, and the closing tag is always written by the finally block. Any
 * error is logged with the line number instead of being thrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    /// <summary>
    /// NFe400_W24_DadosTotalICMSCommand
    /// </summary>
    public class NFeTotalIcmsCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Field positions in the split line. The output order is set by the sequence of calls in
        /// Execute, not by these numbers.
        /// </summary>
        private static readonly int vBC = 1;
        private static readonly int vICMS = 2;
        private static readonly int vICMSDeson = 3;
        private static readonly int vFCPUFDest = 4;
        private static readonly int vICMSUFDest = 5;
        private static readonly int vICMSUFRemet = 6;
        private static readonly int vFCP = 7;
        private static readonly int vBCST = 8;
        private static readonly int vST = 9;
        private static readonly int vFCPST = 10;
        private static readonly int vFCPSTRet = 11;
        private static readonly int vProd = 12;
        private static readonly int vFrete = 13;
        private static readonly int vSeg = 14;
        private static readonly int vDesc = 15;
        private static readonly int vII = 16;
        private static readonly int vIPI = 17;
        private static readonly int vIPIDevol = 18;
        private static readonly int vPIS = 19;
        private static readonly int vCOFINS = 20;
        private static readonly int vOutro = 21;
        private static readonly int vNF = 22;
        private static readonly int vTotTrib = 23;
        private static readonly int vICMSMono = 24;
        private static readonly int vICMSMonoReten = 25;
        private static readonly int vICMSMonoRet = 26;
        private static readonly int qBCMono = 27;
        private static readonly int qBCMonoReten = 28;
        private static readonly int qBCMonoRet = 29;


        public NFeTotalIcmsCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            // Written before the fields are read, and closed in the finally block below.
            sb.Append(@"<ICMSTot>");
            // Fields 1 to 22 are read by direct indexing, so a complete line needs at least 23
            // fields, even if some optional values are blank.
            string[] tags = Data.Split(Separator);
            try
            {
                // With a 10-field line (indices 0 to 9), vBC through vST are written, reading
                // index 10 for vFCPST throws, and the remaining tags are not written.
                AddTag("vBC", tags[vBC], sb, NotaTotalIcmsTotal, "<ICMSTot>");
                AddTag("vICMS", tags[vICMS], sb, NotaTotalIcmsTotal, "<ICMSTot>");
                AddTag("vICMSDeson", tags[vICMSDeson], sb, NotaTotalIcmsTotal, "<ICMSTot>");
                // The value is read at this call site, so the field must exist even though the tag
                // is optional.
                AddOptionalTag("vFCPUFDest", tags[vFCPUFDest], sb);
                AddOptionalTag("vICMSUFDest", tags[vICMSUFDest], sb);
                AddOptionalTag("vICMSUFRemet", tags[vICMSUFRemet], sb);
                AddTag("vFCP", tags[vFCP], sb, NotaTotalIcmsTotal, "<ICMSTot>");
                AddTag("vBCST", tags[vBCST], sb, NotaTotalIcmsTotal, "<ICMSTot>");
                AddTag("vST", tags[vST], sb, NotaTotalIcmsTotal, "<ICMSTot>");
                AddTag("vFCPST", tags[vFCPST], sb, NotaTotalIcmsTotal, "<ICMSTot>");
                AddTag("vFCPSTRet", tags[vFCPSTRet], sb, NotaTotalIcmsTotal, "<ICMSTot>");
                // Fields 27 to 29 and 24 to 26 are written here, between vFCPSTRet (field 11) and
                // vProd (field 12), as alternating q and v pairs. For example, field 27 is written
                // before field 24. Keep this order if the calls are moved.
                AddOptionalTag("qBCMono", tags, qBCMono, sb);
                AddOptionalTag("vICMSMono", tags, vICMSMono, sb);
                AddOptionalTag("qBCMonoReten", tags, qBCMonoReten, sb);
                AddOptionalTag("vICMSMonoReten", tags, vICMSMonoReten, sb);
                AddOptionalTag("qBCMonoRet", tags, qBCMonoRet, sb);
                AddOptionalTag("vICMSMonoRet", tags, vICMSMonoRet, sb);
                // Required fields resume at index 12. They reach this point only if the earlier
                // reads succeeded, so their positions did not shift.
                AddTag("vProd", tags[vProd], sb, NotaTotalIcmsTotal, "<ICMSTot>");
                AddTag("vFrete", tags[vFrete], sb, NotaTotalIcmsTotal, "<ICMSTot>");
                AddTag("vSeg", tags[vSeg], sb, NotaTotalIcmsTotal, "<ICMSTot>");
                AddTag("vDesc", tags[vDesc], sb, NotaTotalIcmsTotal, "<ICMSTot>");
                AddTag("vII", tags[vII], sb, NotaTotalIcmsTotal, "<ICMSTot>");
                AddTag("vIPI", tags[vIPI], sb, NotaTotalIcmsTotal, "<ICMSTot>");
                AddTag("vIPIDevol", tags[vIPIDevol], sb, NotaTotalIcmsTotal, "<ICMSTot>");
                AddTag("vPIS", tags[vPIS], sb, NotaTotalIcmsTotal, "<ICMSTot>");
                AddTag("vCOFINS", tags[vCOFINS], sb, NotaTotalIcmsTotal, "<ICMSTot>");
                AddTag("vOutro", tags[vOutro], sb, NotaTotalIcmsTotal, "<ICMSTot>");
                AddTag("vNF", tags[vNF], sb, NotaTotalIcmsTotal, "<ICMSTot>");
                // vTotTrib is passed with the index rather than being read here, so a line that
                // ends at field 22 still gets this far without an out-of-range read at this call
                // site.
                AddOptionalTag("vTotTrib", tags, vTotTrib, sb);

            }

            catch (System.IndexOutOfRangeException exc)
            {
                // Logged under NotaTotalIcmsTotal and not rethrown. A partly written element
                // remains in the output.
                Engine.CreateError(new TransformError(NumberLine,
                                                      NotaTotalIcmsTotal,
                                                      "<ICMSTot>",
                                                      string.Empty,
                                                      "Faltou campos necessários",
                                                      exc.Message));
            }
            catch (Exception e)
            {
                // Catches failures from inside AddTag or AddOptionalTag, for example when a value
                // is rejected.
                Engine.CreateError(new TransformError(NumberLine,
                                                      NotaTotalIcmsTotal,
                                                      "<ICMSTot>",
                                                      string.Empty,
                                                      "Erro não identificado",
                                                      e.Message));
            }
            finally
            {
                // Runs on every path, so the opening tag written at the start always gets a
                // matching closing tag.
                sb.Append(@"</ICMSTot>");
            }
        }
    }
}
