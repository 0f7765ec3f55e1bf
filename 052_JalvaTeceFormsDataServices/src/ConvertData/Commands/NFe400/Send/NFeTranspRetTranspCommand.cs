/*
 * Writes a retTransp element with vServ, vBCRet, pICMSRet, vICMSRet, CFOP and cMunFG taken from
 * fields 1 to 6 of the input line. All six are required tags, written in that fixed order.
 */
using System;
using System.Linq;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeTranspRetTranspCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int vServ = 1;
        private static readonly int vBCRet = 2;
        private static readonly int pICMSRet = 3;
        private static readonly int vICMSRet = 4;
        private static readonly int CFOP = 5;
        private static readonly int cMunFG = 6;

        public NFeTranspRetTranspCommand(string data) : base(data)
        {
            /* Intentionally Blank */
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<retTransp>");
            var c = Data.Split(AbstractTransformToXml.Separator);
            try
            {
                // Each field is indexed directly, so when the line stops early the tags before the
                // gap are already in sb when the IndexOutOfRangeException is caught. For example,
                // a line of four fields yields vServ, vBCRet and pICMSRet only.
                AddTag("vServ", c[vServ], sb, NotaTranspRetTransp, "<retTransp>");
                AddTag("vBCRet", c[vBCRet], sb, NotaTranspRetTransp, "<retTransp>");
                AddTag("pICMSRet", c[pICMSRet], sb, NotaTranspRetTransp, "<retTransp>");
                AddTag("vICMSRet", c[vICMSRet], sb, NotaTranspRetTransp, "<retTransp>");
                AddTag("CFOP", c[CFOP], sb, NotaTranspRetTransp, "<retTransp>");
                AddTag("cMunFG", c[cMunFG], sb, NotaTranspRetTransp, "<retTransp>");

            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaTranspRetTransp, "<retTransp>", "", "Faltou campos necessários", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaTranspRetTransp, "<retTransp>", "", "Erro não identificado", e.Message));
            }
            finally
            {
                // retTransp is closed in finally, so a partial element is still balanced.
                sb.Append("</retTransp>");
            }
        }
    }
}
