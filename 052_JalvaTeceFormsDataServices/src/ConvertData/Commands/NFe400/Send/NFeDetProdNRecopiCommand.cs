/*
 * Appends a single nRECOPI tag from field 1 of the first line of Data, with no wrapping element,
 * so it lands after whatever sb already holds. AddTag receives section NotaDetProdNRecopi and tag
 * <prod> for error reporting. Any exception is recorded through Engine.CreateError rather than
 * rethrown.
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
    public class NFeDetProdNRecopiCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int nRECOPI = 1;

        public NFeDetProdNRecopiCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var sr = new StringReader(Data))
            {
                string[] arr = sr.ReadLine().Split(Separator);

                try
                {
                    // A record with only index 0 makes this indexing throw before AddTag runs, so
                    // nothing is appended, and the record is reported as missing fields.
                    AddTag("nRECOPI", arr[nRECOPI], sb, NotaDetProdNRecopi, "<prod>");
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine,
                        NotaDetProdNRecopi,
                        "<prod>",
                        "",
                        "Faltou campos necessários",
                        e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine,
                        NotaDetProdNRecopi,
                        "<prod>",
                        "",
                        "Erro não identificado",
                        e.Message));
                }
            }
        }
    }
}
