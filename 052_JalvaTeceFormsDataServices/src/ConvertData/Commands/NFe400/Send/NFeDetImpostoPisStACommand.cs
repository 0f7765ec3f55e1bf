/*
 * Emits the PISST element with vBC, pPIS and vPIS as required fields, plus indSomaPISST only when
 * the line has a fifth field. This element has no CST field. The opening tag comes before the try
 * block and the closing tag is in finally.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoPisStACommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions in the split line; index 0 is never read.
        /// </summary>
        private static readonly int vBC = 1;
        private static readonly int pPIS = 2;
        private static readonly int vPIS = 3;
        private static readonly int indSomaPISST = 4;

        public NFeDetImpostoPisStACommand(string data) : base(data)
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
                    AddTag("vBC", fields[vBC], sb, AbstractTransformToXmlNFe400.NotaDetImpostoPISSTA, "<PISST>");
                    AddTag("pPIS", fields[pPIS], sb, AbstractTransformToXmlNFe400.NotaDetImpostoPISSTA, "<PISST>");
                    AddTag("vPIS", fields[vPIS], sb, AbstractTransformToXmlNFe400.NotaDetImpostoPISSTA, "<PISST>");
                    // The length check makes indSomaPISST skippable without error. A four-field
                    // line (indices 0 to 3) writes the three required tags and reports nothing,
                    // while a three-field line throws at fields[vPIS].
                    if (fields.Length > 4)
                        AddOptionalTag("indSomaPISST", fields[indSomaPISST], sb);
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformEngines.TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostoPISSTA, "<PISST>", "",
                        "Faltou campos necessários", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformEngines.TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostoPISSTA, "<PISST>", "",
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
