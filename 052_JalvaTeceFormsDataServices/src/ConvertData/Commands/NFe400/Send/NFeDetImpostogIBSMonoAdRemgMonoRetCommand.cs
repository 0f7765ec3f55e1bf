/*
 * Builds a gMonoRet element holding the single value vIBSMonoRet, taken from field 1 of the line.
 * Errors are logged through Engine.CreateError with NumberLine, and the closing tag is appended in
 * a finally block, so a failed line still leaves a balanced, empty gMonoRet.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostogIBSMonoAdRemgMonoRetCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Field 1 of the split line. A complete line needs at least two fields.
        /// </summary>
        private static readonly int vIBSMonoRet = 1;

        public NFeDetImpostogIBSMonoAdRemgMonoRetCommand(string data) : base(data) { }
        public void Execute(StringBuilder sb)
        {

            using (System.IO.StringReader yc = new System.IO.StringReader(this.Data))
            {
                // Opening here and closing in the finally block means a one-field line still
                // produces <gMonoRet></gMonoRet> around nothing.
                sb.Append("<gMonoRet>");
                string[] args = yc.ReadLine().Split(AbstractTransformToXml.Separator);
                try
                {
                    AddTag("vIBSMonoRet", args[vIBSMonoRet], sb, AbstractTransformToXmlNFe400.NotaDetImpostogIBSMonoAdRemgMonoRet, "<gMonoRet>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    // The short-line case is reported against this group's constant and the
                    // current line number.
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostogIBSMonoAdRemgMonoRet, "<gMonoRet>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostogIBSMonoAdRemgMonoRet, "<gMonoRet>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    // This always closes the element, on success or after either catch.
                    sb.Append("</gMonoRet>");
                }
            }
        }
    }
}
