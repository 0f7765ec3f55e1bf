/*
 * Opens the IBSCBSTot element and writes vBCIBSCBS from field 1 of Data's first line. Unlike the
 * sibling group commands it has no finally and appends no closing tag, so the element stays open
 * in sb. Errors are recorded through Engine instead of thrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeTotalIBSCBSTotHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Field 0 is skipped, so the line needs at least two fields.
        /// </summary>
        private static readonly int vBCIBSCBS = 1;
        public NFeTotalIBSCBSTotHeaderCommand(string data) : base(data)
        {
        }

        public new void Execute(StringBuilder sb)
        {
            using (var strStream = new StringReader(Data))
            {
                sb.Append("<IBSCBSTot>");  
                string ln = strStream.ReadLine();
                string[] lnItens = ln.Split(Separator);   

                try
                {
                    AddTag("vBCIBSCBS", lnItens[vBCIBSCBS], sb, NotaTotalIBSCBSTot, "<IBSCBSTot>");
                }
                catch (System.IndexOutOfRangeException e)
                {
                    // After a caught error the opening <IBSCBSTot> remains in sb, and nothing here
                    // closes it.
                    Engine.CreateError(new TransformError(NumberLine, NotaTotalIBSCBSTot, "<IBSCBSTot>", "", "Faltou campos necessários", e.Message));
                }
                catch (System.Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaTotalIBSCBSTot, "<IBSCBSTot>", "", "Erro não identificado", e.Message));
                }
            }
        }
    }
}
