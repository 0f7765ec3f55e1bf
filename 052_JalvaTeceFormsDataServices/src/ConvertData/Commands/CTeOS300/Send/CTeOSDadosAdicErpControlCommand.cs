/*
 * Writes ErpControl from field 1 through AddOptionalTag, which, unlike AddTag here, takes no error
 * code or parent name. A record without field 1 is still reported to the engine under
 * DadosAdicErpControl, so the field must exist even when its value is empty.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    public class CTeOSDadosAdicErpControlCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        /// <summary>
        /// Index of the ERP control value; index 0 is not read.
        /// </summary>
        static readonly int ErpControl = 1;

        public CTeOSDadosAdicErpControlCommand(String data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var line = this.Data.Split(Separator);

            try
            {
                AddOptionalTag("ErpControl", line[ErpControl], sb);
            }
            catch (IndexOutOfRangeException ioex)
            {
                Engine.CreateError(new TransformError(NumberLine, DadosAdicErpControl, "<ErpControl>", "", "Faltou campos necessários", ioex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, DadosAdicErpControl, "<ErpControl>", "", "Erro não identificado", ex.Message));
            }
        }
    }
}
