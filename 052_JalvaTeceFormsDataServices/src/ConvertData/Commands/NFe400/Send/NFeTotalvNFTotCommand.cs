/*
 * Writes vNFTot from field 1 of Data's first line with no wrapper element of its own, so it lands
 * inside whatever element is open in sb. The "<total>" string is passed to AddTag and
 * TransformError but is never appended here.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeTotalvNFTotCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Field 0 is not read, so the line needs at least two fields.
        /// </summary>
        private static readonly int vNFTot = 1;
        public NFeTotalvNFTotCommand(string data) : base(data)
        {
        }

        public new void Execute(StringBuilder sb)
        {
            using (var strStream = new StringReader(Data))
            {
                string ln = strStream.ReadLine();
                string[] lnItens = ln.Split(Separator);

                try
                {
                    AddTag("vNFTot", lnItens[vNFTot], sb, NotaTotalvNFTot, "<total>");
                }
                catch (System.IndexOutOfRangeException e)
                {
                    // The index lookup fails before AddTag runs and nothing else is appended, so
                    // this error leaves sb unchanged by this command.
                    Engine.CreateError(new TransformError(NumberLine, NotaTotalvNFTot, "<total>", "", "Faltou campos necessários", e.Message));
                }
                catch (System.Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaTotalvNFTot, "<total>", "", "Erro não identificado", e.Message));
                }
            }
        }
    }
}
