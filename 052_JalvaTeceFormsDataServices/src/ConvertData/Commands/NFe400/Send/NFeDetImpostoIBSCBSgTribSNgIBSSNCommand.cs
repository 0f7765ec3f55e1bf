/*
 * Turns one delimited line into a <gIBSSN> element, with pIBSSN from field 1 and vIBSSN from field
 * 2, both required and written in that order, and field 0 not read. Errors are not rethrown: a
 * missing field or any other exception becomes a TransformError carrying NumberLine and the gIBSSN
 * group, and the finally block still appends </gIBSSN>.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.Tags;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoIBSCBSgTribSNgIBSSNCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// These are indices into the split line, so a complete line has at least three fields.
        /// </summary>
        private static readonly int pIBSSN = 1;
        private static readonly int vIBSSN = 2;

        public NFeDetImpostoIBSCBSgTribSNgIBSSNCommand(string data) : base(data)
        {
        }
        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(Data))
            {
                sb.Append("<gIBSSN>");

                string[] arrFields = sr.ReadLine().Split(AbstractTransformToXml.Separator);

                try
                {
                    AddTag("pIBSSN", arrFields[pIBSSN], sb, NotaDetImpostoIBSCBSgTribSNgIBSSN, "<gIBSSN>");
                    AddTag("vIBSSN", arrFields[vIBSSN], sb, NotaDetImpostoIBSCBSgTribSNgIBSSN, "<gIBSSN>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIBSCBSgTribSNgIBSSN, "<gIBSSN>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIBSCBSgTribSNgIBSSN, "<gIBSSN>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</gIBSSN>");
                }
            }
        }

    }
}
