/*
 * Turns one delimited text line into the ISSQN element. The opening tag is written first, then
 * each field in a fixed order, and the closing tag is written in a finally block so the element is
 * closed even when a field is missing. Field errors are recorded through Engine.CreateError
 * instead of being thrown to the caller.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoIssqnCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Each constant is a position in the split line. The AddTag and AddOptionalTag calls below
        /// emit the fields in this same order, which sets the order of the child elements. Index 0
        /// is never read.
        /// </summary>
        private static readonly int vBC = 1;
        private static readonly int vAliq = 2;
        private static readonly int vISSQN = 3;
        private static readonly int cMunFG = 4;
        private static readonly int cListServ = 5;
        private static readonly int vDeducao = 6;
        private static readonly int vOutro = 7;
        private static readonly int vDescIncond = 8;
        private static readonly int vDescCond = 9;
        private static readonly int vISSRet = 10;
        private static readonly int indISS = 11;
        private static readonly int cServico = 12;
        private static readonly int cMun = 13;
        private static readonly int cPais = 14;
        private static readonly int nProcesso = 15;
        private static readonly int indIncentivo = 16;

        public NFeDetImpostoIssqnCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var sr = new StringReader(Data))
            {
                sb.Append("<ISSQN>");
                var fields = sr.ReadLine().Split(Separator);
                try
                {
                    // Fields written with AddTag also carry the record constant and the group
                    // name. Those written with AddOptionalTag receive only the name, the value and
                    // the builder.
                    AddTag("vBC", fields[vBC], sb, AbstractTransformToXmlNFe400.NotaDetImpostoISSQN, "<ISSQN>");
                    AddTag("vAliq", fields[vAliq], sb, AbstractTransformToXmlNFe400.NotaDetImpostoISSQN, "<ISSQN>");
                    AddTag("vISSQN", fields[vISSQN], sb, AbstractTransformToXmlNFe400.NotaDetImpostoISSQN, "<ISSQN>");
                    AddTag("cMunFG", fields[cMunFG], sb, AbstractTransformToXmlNFe400.NotaDetImpostoISSQN, "<ISSQN>");
                    AddTag("cListServ", fields[cListServ], sb, AbstractTransformToXmlNFe400.NotaDetImpostoISSQN, "<ISSQN>");
                    AddOptionalTag("vDeducao", fields[vDeducao], sb);
                    AddOptionalTag("vOutro", fields[vOutro], sb);
                    AddOptionalTag("vDescIncond", fields[vDescIncond], sb);
                    AddOptionalTag("vDescCond", fields[vDescCond], sb);
                    AddOptionalTag("vISSRet", fields[vISSRet], sb);
                    AddTag("indISS", fields[indISS], sb, AbstractTransformToXmlNFe400.NotaDetImpostoISSQN, "<ISSQN>");
                    AddOptionalTag("cServico", fields[cServico], sb);
                    AddOptionalTag("cMun", fields[cMun], sb);
                    AddOptionalTag("cPais", fields[cPais], sb);
                    AddOptionalTag("nProcesso", fields[nProcesso], sb);
                    AddTag("indIncentivo", fields[indIncentivo], sb, AbstractTransformToXmlNFe400.NotaDetImpostoISSQN, "<ISSQN>");
                }
                catch (IndexOutOfRangeException e)
                {
                    // Example: a line of 12 fields (indices 0 to 11) writes vBC through indISS,
                    // and then fields[cServico] at index 12 throws. This records the
                    // missing-fields error, and the finally block still appends the closing tag.
                    Engine.CreateError(new TransformEngines.TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostoISSQN, "<ISSQN>", "",
                        "Faltou campos necessários", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformEngines.TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostoISSQN, "<ISSQN>", "",
                        "Erro não identificado", e.Message));
                }
                finally
                {
                    // Runs on success and after either caught error, which keeps the ISSQN element
                    // balanced.
                    sb.Append("</ISSQN>");
                }
            }
        }
    }
}
