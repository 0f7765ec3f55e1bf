/*
 * Builds one <adi> element from the first line of Data, writing nAdicao, nSeqAdic, cFabricante,
 * vDescDI and nDraw from fields 1–5. The three optional fields use the overload that takes the
 * whole array and an index instead of an already indexed value. nSeqAdic and cFabricante are
 * indexed here and passed to AddTag with section NotaDetDIAdi. Errors are recorded through the
 * engine, and </adi> is appended in finally.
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
    public class NFeDetProdDIAdiCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int nAdicao = 1,
            nSeqAdic = 2,
            cFabricante = 3,
            vDescDI = 4,
            nDraw = 5;

        public NFeDetProdDIAdiCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var sr = new StringReader(Data))
            {
                sb.Append("<adi>");
                string[] arr = sr.ReadLine().Split(Separator);

                try
                {
                    // The array and index are passed rather than arr[nAdicao], so this line does
                    // no indexing of its own.
                    AddOptionalTag("nAdicao", arr, nAdicao, sb);
                    // Direct indexing means a line shorter than 4 fields fails at this line or the
                    // next. It is then reported as missing fields, and </adi> is still appended.
                    AddTag("nSeqAdic", arr[nSeqAdic], sb, NotaDetDIAdi, "<adi>");
                    AddTag("cFabricante", arr[cFabricante], sb, NotaDetDIAdi, "<adi>");
                    AddOptionalTag("vDescDI", arr, vDescDI, sb);
                    AddOptionalTag("nDraw", arr, nDraw, sb);
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine,
                        NotaDetDIAdi,
                        "<adi>",
                        "",
                        "Faltou campos necessários",
                        e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine,
                        NotaDetDIAdi,
                        "<adi>",
                        "",
                        "Erro não identificado",
                        e.Message));
                }
                finally
                {
                    sb.Append("</adi>");
                }
            }
        }
    }
}
