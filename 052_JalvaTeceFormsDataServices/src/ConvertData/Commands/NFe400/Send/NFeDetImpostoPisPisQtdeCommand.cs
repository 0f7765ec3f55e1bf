/*
 * Emits the PISQtde element from the first delimited line of Data, with CST, qBCProd, vAliqProd
 * and vPIS, all required and in that order. The set of fields matches
 * NFeDetImpostoPisPisOutrBCommand. Only the element name and the record constant used for errors
 * differ.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoPisPisQtdeCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions in the split line; index 0 is never read.
        /// </summary>
        private static readonly int CST = 1;
        private static readonly int qBCProd = 2;
        private static readonly int vAliqProd = 3;
        private static readonly int vPIS = 4;

        public NFeDetImpostoPisPisQtdeCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var sr = new StringReader(Data))
            {
                sb.Append("<PISQtde>");
                var fields = sr.ReadLine().Split(Separator);
                try
                {
                    AddTag("CST", fields[CST], sb, AbstractTransformToXmlNFe400.NotaDetImpostoPISQtde, "<PISQtde>");
                    AddTag("qBCProd", fields[qBCProd], sb, AbstractTransformToXmlNFe400.NotaDetImpostoPISQtde, "<PISQtde>");
                    AddTag("vAliqProd", fields[vAliqProd], sb, AbstractTransformToXmlNFe400.NotaDetImpostoPISQtde, "<PISQtde>");
                    AddTag("vPIS", fields[vPIS], sb, AbstractTransformToXmlNFe400.NotaDetImpostoPISQtde, "<PISQtde>");
                }
                catch (IndexOutOfRangeException e)
                {
                    // A line with fewer than five fields throws at the first missing position. The
                    // error carries NumberLine, and the tags written so far stay in sb.
                    Engine.CreateError(new TransformEngines.TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostoPISQtde, "<PISQtde>", "",
                        "Faltou campos necessários", e.Message));
                }
                catch (Exception e)
                {
                    // Any other exception raised in the try block ends up here, under the
                    // unidentified-error message.
                    Engine.CreateError(new TransformEngines.TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostoPISQtde, "<PISQtde>", "",
                        "Erro não identificado", e.Message));
                }
                finally
                {
                    // Closes the element on every path.
                    sb.Append("</PISQtde>");
                }
            }
        }
    }
}
