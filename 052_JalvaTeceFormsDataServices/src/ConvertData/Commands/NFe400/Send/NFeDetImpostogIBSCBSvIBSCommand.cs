/*
 * Writes a single vIBS value from field 1 of the line, with no wrapping element. The value goes
 * into whatever element is open in the StringBuilder at that moment. Errors are reported with the
 * label <gIBSCBS> and the current NumberLine.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostogIBSCBSvIBSCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Field 1 of the split line. Index 0 is not read.
        /// </summary>
        private static readonly int vIBS = 1;

        public NFeDetImpostogIBSCBSvIBSCommand(string data) : base(data) { }
        public void Execute(StringBuilder sb)
        {
            using (System.IO.StringReader yc = new System.IO.StringReader(this.Data))
            {
                // Nothing is appended before the try, so a failure here leaves no partial element
                // behind.
                string[] args = yc.ReadLine().Split(AbstractTransformToXml.Separator);
                try
                {
                    AddTag("vIBS", args[vIBS], sb, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSvIBS, "<gIBSCBS>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    // A line with a single field produces no vIBS output, only this error.
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSvIBS, "<gIBSCBS>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSvIBS, "<gIBSCBS>", "", "Erro não identificado", ex.Message));
                }
            }
        }
    }
}
