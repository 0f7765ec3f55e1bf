/*
 * Appends an opening <gCredPresOper> tag followed by vBCCredPres and cCredPres children, taken
 * from positions 1 and 2 of the first Separator-delimited line of Data. Unlike most of its sibling
 * groups, it leaves the element open. The closing </gCredPresOper> is written by
 * NFeDetImpostoIBSCBSgCredPresOperFooterCommand, so that command has to run afterwards, and
 * anything appended in between ends up inside this group.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoIBSCBSgCredPresOperCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeDetImpostoIBSCBSgCredPresOperCommand(string data) : base(data) { }

        #region Constantes
        private static readonly int vBCCredPres = 1;
        private static readonly int cCredPres = 2;
        #endregion

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {

                sb.Append("<gCredPresOper>");

                // ReadLine and Split run before the try. An exception from them is therefore not
                // turned into a TransformError and reaches the caller, with the opening tag
                // already appended.
                string[] line = reader.ReadLine().Split(Separator);

                try
                {
                    AddTag("vBCCredPres", line[vBCCredPres], sb, NotaDetImpostoIBSCBSgCredPresOper, "<gCredPresOper>");
                    AddTag("cCredPres", line[cCredPres], sb, NotaDetImpostoIBSCBSgCredPresOper, "<gCredPresOper>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIBSCBSgCredPresOper, "<gCredPresOper>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIBSCBSgCredPresOper, "<gCredPresOper>", "", "Erro não identificado", ex.Message));
                }
            }
        }
    }
}
