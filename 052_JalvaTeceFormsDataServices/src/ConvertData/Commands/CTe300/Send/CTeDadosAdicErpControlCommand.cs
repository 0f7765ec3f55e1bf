/*
 * Writes an ErpControl element from field 1 through AddOptionalTag. A missing field is logged
 * against DadosAdicErpControl.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeDadosAdicErpControlCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        static readonly int ErpControl = 1;

        public CTeDadosAdicErpControlCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var dadosarray = Data.Split(Separator);
            try
            {
                // Unlike AddTag elsewhere, AddOptionalTag receives no record constant or parent
                // tag, only name, value and buffer. Errors therefore carry the record identity
                // only through the handlers here.
                AddOptionalTag("ErpControl", dadosarray[ErpControl], sb);
            }
            catch (IndexOutOfRangeException ex)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, DadosAdicErpControl, "<ErpControl>", "", "Faltou campos necessários", ex.Message));
            }
            catch (Exception ex)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, DadosAdicErpControl, "<ErpControl>", "", "Erro não identificado", ex.Message));
            }
        }
    }
}
