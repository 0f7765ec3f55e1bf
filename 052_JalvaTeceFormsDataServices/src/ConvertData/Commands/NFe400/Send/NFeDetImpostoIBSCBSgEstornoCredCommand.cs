/*
 * Converts one text record into a <gEstornoCred> group holding vIBSEstCred and vCBSEstCred, read
 * from positions 1 and 2 of the first Separator-delimited line of Data. Field errors become
 * TransformError entries passed to Engine.CreateError with the current NumberLine, so conversion
 * continues rather than stopping. The opening tag and the finally block together keep the group
 * balanced in the shared builder.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoIBSCBSgEstornoCredCommand: AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeDetImpostoIBSCBSgEstornoCredCommand(string data) : base(data) { }

        #region Constantes
        private static readonly int vIBSEstCred = 1;
        private static readonly int vCBSEstCred = 2;
        #endregion

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {

                // The tag is opened before the split. Together with the finally block, this keeps
                // the element balanced even when fields are missing.
                sb.Append("<gEstornoCred>");

                string[] line = reader.ReadLine().Split(Separator);

                try
                {
                    AddTag("vIBSEstCred", line[vIBSEstCred], sb, NotaDetImpostoIBSCBSgEstornoCred, "<gEstornoCred>");
                    AddTag("vCBSEstCred", line[vCBSEstCred], sb, NotaDetImpostoIBSCBSgEstornoCred, "<gEstornoCred>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    // Given a line with two fields, vIBSEstCred is appended, line[2] throws, and
                    // this entry is recorded before </gEstornoCred> closes the group.
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIBSCBSgEstornoCred, "<gEstornoCred>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIBSCBSgEstornoCred, "<gEstornoCred>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</gEstornoCred>");
                }
            }
        }
    }
}
