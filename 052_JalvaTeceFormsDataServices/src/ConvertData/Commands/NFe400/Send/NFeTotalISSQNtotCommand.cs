/*
 * Builds the complete ISSQNtot element from one separated text line, reading fields 1 to 12.
 * Fields 1 to 5 are read by direct indexing, so they must be present, although their values go
 * through AddOptionalTag. dCompet at field 6 is written with AddTag, which also receives a group
 * and context. Fields 7 to 12 are passed to AddOptionalTag together with the whole array and the
 * index. The closing tag is written in a finally block, so the element is always closed, even
 * after an error.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    /// <summary>
    /// NFe400_W24_DadosTotalIssQnCommand
    /// </summary>
    public class NFeTotalISSQNtotCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Field positions. Index 0 is never read.
        /// </summary>
        private static readonly int vServ = 1;
        private static readonly int vBC = 2;
        private static readonly int vISS = 3;
        private static readonly int vPIS = 4;
        private static readonly int vCOFINS = 5;
        private static readonly int dCompet = 6;
        private static readonly int vDeducao = 7;
        private static readonly int vOutro = 8;
        private static readonly int vDescIncond = 9;
        private static readonly int vDescCond = 10;
        private static readonly int vISSRet = 11;
        private static readonly int cRegTrib = 12;

        public NFeTotalISSQNtotCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append(@"<ISSQNtot>");
            // On a six-field line, indices 0 to 5 exist. All five values are written and reading
            // index 6 for dCompet then throws.
            string[] tags = Data.Split(Separator);
            try
            {
                AddOptionalTag("vServ", tags[vServ], sb);
                AddOptionalTag("vBC", tags[vBC], sb);
                AddOptionalTag("vISS", tags[vISS], sb);
                AddOptionalTag("vPIS", tags[vPIS], sb);
                AddOptionalTag("vCOFINS", tags[vCOFINS], sb);
                // The only field passed to AddTag. Its group and context are used for errors
                // raised inside AddTag.
                AddTag("dCompet", tags[dCompet], sb, NotaTotalISSQNtot,
                                                   "<ISSQNtot>");
                // From here on the whole array and the index are passed, so no out-of-range read
                // happens at this call site. How a missing trailing field is handled is left to
                // that overload.
                AddOptionalTag("vDeducao", tags, vDeducao, sb);
                AddOptionalTag("vOutro", tags, vOutro, sb);
                AddOptionalTag("vDescIncond", tags, vDescIncond, sb);
                AddOptionalTag("vDescCond", tags, vDescCond, sb);
                AddOptionalTag("vISSRet", tags, vISSRet, sb);
                AddOptionalTag("cRegTrib", tags, cRegTrib, sb);


            }

            catch (System.IndexOutOfRangeException exc)
            {
                // Logged under NotaTotalISSQNtot and not rethrown. Tags written before the failure
                // stay in the output.
                Engine.CreateError(new TransformError(NumberLine,
                                                      NotaTotalISSQNtot,
                                                      "<ISSQNtot>",
                                                      string.Empty,
                                                      "Faltou campos necessários",
                                                      exc.Message));
            }
            catch (Exception e)
            {
                // Catches any other exception, for example one from AddTag for dCompet.
                Engine.CreateError(new TransformError(NumberLine,
                                                      NotaTotalISSQNtot,
                                                      "<ISSQNtot>",
                                                      string.Empty,
                                                      "Erro não identificado",
                                                      e.Message));
            }
            finally
            {
                // Runs on success and after either catch, so the output always has a closing tag
                // for the opening tag written at the start.
                sb.Append(@"</ISSQNtot>");
            }
        }
    }
}
