/*
 * Emits the PISST element with qBCProd, vAliqProd and vPIS, plus indSomaPISST when the line has a
 * fifth field. It shares the element name with NFeDetImpostoPisStACommand, which writes vBC and
 * pPIS instead. This command reports its errors under NotaDetImpostoPISSTB.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoPisStBCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions in the split line; index 0 is never read.
        /// </summary>
        private static readonly int qBCProd = 1;
        private static readonly int vAliqProd = 2;
        private static readonly int vPIS = 3;
        private static readonly int indSomaPISST = 4;

        public NFeDetImpostoPisStBCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var sr = new StringReader(Data))
            {
                sb.Append("<PISST>");
                var fields = sr.ReadLine().Split(Separator);
                try
                {
                    AddTag("qBCProd", fields[qBCProd], sb, AbstractTransformToXmlNFe400.NotaDetImpostoPISSTB, "<PISST>");
                    AddTag("vAliqProd", fields[vAliqProd], sb, AbstractTransformToXmlNFe400.NotaDetImpostoPISSTB, "<PISST>");
                    AddTag("vPIS", fields[vPIS], sb, AbstractTransformToXmlNFe400.NotaDetImpostoPISSTB, "<PISST>");
                    // Example: a line of exactly four fields skips indSomaPISST without error. A
                    // line with five or more fields passes field 4 to AddOptionalTag.
                    if (fields.Length > 4)
                        AddOptionalTag("indSomaPISST", fields[indSomaPISST], sb);
                }
                catch (IndexOutOfRangeException e)
                {
                    // A line with fewer than four fields throws before the length check is
                    // reached. The error is recorded, and the tags written so far remain.
                    Engine.CreateError(new TransformEngines.TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostoPISSTB, "<PISST>", "",
                        "Faltou campos necessários", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformEngines.TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostoPISSTB, "<PISST>", "",
                        "Erro não identificado", e.Message));
                }
                finally
                {
                    // Closes PISST on every path.
                    sb.Append("</PISST>");
                }
            }
        }
    }
}
