/*
 * Converts a delimited text record into the <CIDE> XML element and appends it to a shared
 * StringBuilder. Fields 1–3 are written as qBCProd, vAliqProd and vCIDE. Any exception raised
 * while those fields are written is recorded with the engine under section NotaDetCombustivelCide
 * and is not rethrown. The closing tag is appended in finally.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.IO;
using System.Text;
using static JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetProdCombCideCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions in the split record. Index 0 is not read here, so a complete line has 4
        /// fields.
        /// </summary>
        private static readonly int qBCProd = 1,
            vAliqProd = 2,
            vCIDE = 3;

        public NFeDetProdCombCideCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var sr = new StringReader(Data))
            {
                sb.Append("<CIDE>");
                // Only the first line of Data is split. Separator comes from the base class.
                string[] arr = sr.ReadLine().Split(Separator);

                try
                {
                    AddTag("qBCProd", arr[qBCProd], sb, NotaDetCombustivelCide, "<CIDE>");
                    AddTag("vAliqProd", arr[vAliqProd], sb, NotaDetCombustivelCide, "<CIDE>");
                    AddTag("vCIDE", arr[vCIDE], sb, NotaDetCombustivelCide, "<CIDE>");
                }
                catch (IndexOutOfRangeException e)
                {
                    // A record with fewer than 4 fields ends up here. The error is stored with the
                    // current line number, and any tags already appended stay in sb.
                    Engine.CreateError(new TransformError(NumberLine,
                        NotaDetCombustivelCide,
                        "<CIDE>",
                        "",
                        "Faltou campos necessários",
                        e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine,
                        NotaDetCombustivelCide,
                        "<CIDE>",
                        "",
                        "Erro não identificado",
                        e.Message));
                }
                finally
                {
                    // This also runs after either catch, so an error still leaves <CIDE> closed.
                    sb.Append("</CIDE>");
                }
            }
        }
    }
}
