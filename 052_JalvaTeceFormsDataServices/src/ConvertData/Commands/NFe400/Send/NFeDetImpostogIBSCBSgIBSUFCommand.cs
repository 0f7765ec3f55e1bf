/*
 * Opens a gIBSUF element and writes pIBSUF from field 1 of the line, but leaves the element open.
 * NFeDetImpostogIBSCBSgIBSUFFooterCommand later writes vIBSUF and appends </gIBSUF>, so the footer
 * has to run after this command for the XML to balance. Anything appended between the two calls
 * lands inside gIBSUF.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostogIBSCBSgIBSUFCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Field 1 of the split line. Index 0 is not read.
        /// </summary>
        private static readonly int pIBSUF = 1;

        public NFeDetImpostogIBSCBSgIBSUFCommand(string data) : base(data) { }
        public void Execute(StringBuilder sb)
        {

            using (System.IO.StringReader yc = new System.IO.StringReader(this.Data))
            {
                // No finally closes this tag. The closing tag comes from the footer command.
                sb.Append("<gIBSUF>");
                string[] args = yc.ReadLine().Split(AbstractTransformToXml.Separator);
                try
                {
                    AddTag("pIBSUF", args[pIBSUF], sb, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgIBSUF, "<gIBSUF>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    // On a one-field line the error is logged, and gIBSUF stays open, waiting for
                    // the footer.
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgIBSUF, "<gIBSUF>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgIBSUF, "<gIBSUF>", "", "Erro não identificado", ex.Message));
                }
            }
        }
    }
}
