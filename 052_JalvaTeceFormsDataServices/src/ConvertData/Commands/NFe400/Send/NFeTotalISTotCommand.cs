/*
 * Writes the ISTot element with vIS from field 1 of Data's first line. The open tag is appended
 * inside the using block and the close tag in finally. Errors are recorded on Engine with
 * NotaTotalISTot instead of thrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeTotalISTotCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Field 0 is skipped. A one-field line throws at this index before AddTag is called,
        /// leaving an empty &lt;ISTot&gt;&lt;/ISTot&gt; in sb.
        /// </summary>
        private static readonly int vIS = 1;
        public NFeTotalISTotCommand(string data) : base(data)
        {
        }

        public new void Execute(StringBuilder sb)
        {
            using (var strStream = new StringReader(Data))
            {
                sb.Append("<ISTot>");
                // Only the first line of Data is split, and any further lines are ignored.
                string ln = strStream.ReadLine();
                string[] lnItens = ln.Split(Separator);

                try                
                {
                    AddTag("vIS", lnItens[vIS], sb, NotaTotalISTot, "<ISTot>");
                }
                catch (System.IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaTotalISTot, "<ISTot>", "", "Faltou campos necessários", e.Message));
                }
                catch (System.Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaTotalISTot, "<ISTot>", "", "Erro não identificado", e.Message));
                }
                finally
                {
                    sb.Append("</ISTot>");
                }
            }
        }
    }
}
