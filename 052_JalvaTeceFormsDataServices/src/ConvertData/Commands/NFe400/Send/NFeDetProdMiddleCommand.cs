/*
 * Writes xPed, nItemPed and nFCI from fields 25–27 of Data, the indexes that
 * NFeDetProdHeaderCommand skips. It opens and closes no element of its own. All three go through
 * the array-and-index overload of AddOptionalTag. Exceptions are reported to the engine under
 * section NotaDet and tag <prod>, then swallowed.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;
using static JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetProdMiddleCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int xPed = 25,
            nItemPed = 26,
            nFCI = 27;

        public NFeDetProdMiddleCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] arr = Data.Split(Separator);

            try
            {
                // The array and index are passed rather than arr[xPed], so this line does no
                // indexing of its own even when the record has fewer than 26 fields.
                AddOptionalTag("xPed", arr, xPed, sb);
                AddOptionalTag("nItemPed", arr, nItemPed, sb);
                AddOptionalTag("nFCI", arr, nFCI, sb);
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(10,
                        AbstractTransformToXmlNFe400.NotaDet,
                        "<prod>",
                        "",
                        "Faltou campos necessários",
                        e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(10,
                        AbstractTransformToXmlNFe400.NotaDet,
                        "<prod>",
                        "",
                        "Erro não identificado",
                        e.Message));
            }
        }
    }
}
