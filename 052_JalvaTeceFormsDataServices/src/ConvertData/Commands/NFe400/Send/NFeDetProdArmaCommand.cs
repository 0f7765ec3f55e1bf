/*
 * Writes the arma element with tpArma, nSerie, nCano and descr taken from fields 1 to 4 of Data,
 * inside an <arma> wrapper that is closed in finally. Out-of-range lookups and other failures go
 * to Engine as TransformErrors keyed by NotaDetArmamento.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetProdArmaCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Field positions in the split array. Field 0 is not read, so at least five fields are
        /// needed.
        /// </summary>
        private static readonly int tpArma = 1;
        private static readonly int nSerie = 2;
        private static readonly int nCano = 3;
        private static readonly int descr = 4;

        public NFeDetProdArmaCommand(string data) : base(data)
        {
        }

        public new void Execute(StringBuilder sb)
        {
            using (var strStream = new StringReader(Data))
            {
                sb.Append("<arma>");

                // The line read here is discarded. The split below runs over the whole of Data, so
                // any text after the first line break also becomes part of the array.
                strStream.ReadLine();

                string[] lnItens = Data.Split(Separator);

                try
                {
                    AddTag("tpArma", lnItens[tpArma], sb, NotaDetArmamento, "<arma>");
                    AddTag("nSerie", lnItens[nSerie], sb, NotaDetArmamento, "<arma>");
                    AddTag("nCano", lnItens[nCano], sb, NotaDetArmamento, "<arma>");
                    AddTag("descr", lnItens[descr], sb, NotaDetArmamento, "<arma>");

                }
                catch (System.IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetArmamento, "<arma>", "", "Faltou campos necessários", e.Message));
                }
                catch (System.Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetArmamento, "<arma>", "", "Erro não identificado", e.Message));
                }
                finally
                {
                    // Closes <arma> after success or after either caught error.
                    sb.Append("</arma>");
                }
            }
        }
    }
}
