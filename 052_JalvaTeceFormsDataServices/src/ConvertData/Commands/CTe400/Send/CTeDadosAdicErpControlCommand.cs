/*
 * Passes field 1 of the record to AddOptionalTag under the name ErpControl. Unlike the AddTag
 * callers, no register constant is passed, so DadosAdicErpControl appears only in the error
 * reports.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeDadosAdicErpControlCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        // Indices das propriedade
        private static readonly int ErpControl = 1;

        public CTeDadosAdicErpControlCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var _tagsData = Data.Split(Separator);

            try
            {
                // A record with one field throws here and is logged as "Faltou campos
                // necessários".
                AddOptionalTag("ErpControl", _tagsData[ErpControl], sb);
            }
            catch (IndexOutOfRangeException iEx)
            {
                Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTe400.DadosAdicErpControl, "<ErpControl>", "", "Faltou campos necessários", iEx.Message));
            }
            catch (Exception ex)
            {
                // Any other exception from AddOptionalTag is logged with a generic message.
                Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTe400.DadosAdicErpControl, "<ErpControl>", "", "Erro não identificado", ex.Message));
            }
        }
    }
}
