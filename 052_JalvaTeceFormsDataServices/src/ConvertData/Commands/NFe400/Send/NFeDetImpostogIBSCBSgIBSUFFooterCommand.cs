/*
 * Finishes the gIBSUF element that NFeDetImpostogIBSCBSgIBSUFCommand opened. It writes vIBSUF from
 * field 2 of its own line through AddOptionalTag and then always appends </gIBSUF>. Errors are
 * logged through Engine.CreateError under the same gIBSUF constant the opening command uses, so
 * both halves report against one group.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    internal class NFeDetImpostogIBSCBSgIBSUFFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Field 2 of this command's own line. Indices 0 and 1 are not read here.
        /// </summary>
        private static readonly int vIBSUF = 2;

        public NFeDetImpostogIBSCBSgIBSUFFooterCommand(string data) : base(data) { }
        public void Execute(StringBuilder sb)
        {

            using (System.IO.StringReader yc = new System.IO.StringReader(this.Data))
            {
                string[] args = yc.ReadLine().Split(AbstractTransformToXml.Separator);
                try
                {
                    // AddOptionalTag gets the whole array and the index instead of args[vIBSUF],
                    // so this line does not index the array itself.
                    AddOptionalTag("vIBSUF", args, vIBSUF, sb);
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgIBSUF, "<gIBSUF>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgIBSUF, "<gIBSUF>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    // This closes the element opened by the header command, whatever happened
                    // above. It must be called only once per opening.
                    sb.Append("</gIBSUF>");
                }
            }
        }
    }
}
