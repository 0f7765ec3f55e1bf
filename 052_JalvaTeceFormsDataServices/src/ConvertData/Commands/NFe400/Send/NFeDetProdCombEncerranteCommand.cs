/*
 * Turns the first line of Data into an <encerrante> element, writing fields 1–5 as nBico, nBomba,
 * nTanque, vEncIni and vEncFin in that order. nBomba goes through AddOptionalTag. The other four
 * go through AddTag, which also receives the error section and element tag. Exceptions during
 * field writing are recorded through Engine.CreateError and not rethrown, and the closing tag is
 * appended in finally.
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
    public class NFeDetProdCombEncerranteCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions in the split record. A line needs at least 6 fields (indexes 0–5) to reach
        /// vEncFin without an IndexOutOfRangeException.
        /// </summary>
        private static readonly int nBico = 1,
            nBomba = 2,
            nTanque = 3,
            vEncIni = 4,
            vEncFin = 5;

        public NFeDetProdCombEncerranteCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var sr = new StringReader(Data))
            {
                sb.Append("<encerrante>");
                string[] arr = sr.ReadLine().Split(Separator);

                try
                {
                    AddTag("nBico", arr[nBico], sb, NotaDetCombustivelCide, "<encerrante>");
                    // Only this field uses the optional helper, which takes no section or element
                    // for error reporting.
                    AddOptionalTag("nBomba", arr[nBomba], sb);
                    AddTag("nTanque", arr[nTanque], sb, NotaDetCombustivelCide, "<encerrante>");
                    AddTag("vEncIni", arr[vEncIni], sb, NotaDetCombustivelCide, "<encerrante>");
                    AddTag("vEncFin", arr[vEncFin], sb, NotaDetCombustivelCide, "<encerrante>");
                }
                catch (IndexOutOfRangeException e)
                {
                    // Errors here are filed under NotaDetCombustivelCide, the same section
                    // constant the CIDE command uses. The element tag <encerrante> tells them
                    // apart.
                    Engine.CreateError(new TransformError(NumberLine,
                        NotaDetCombustivelCide,
                        "<encerrante>",
                        "",
                        "Faltou campos necessários",
                        e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine,
                        NotaDetCombustivelCide,
                        "<encerrante>",
                        "",
                        "Erro não identificado",
                        e.Message));
                }
                finally
                {
                    sb.Append("</encerrante>");
                }
            }
        }
    }
}
