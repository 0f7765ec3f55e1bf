/*
 * Writes ErpControl from field 1 of the split record through AddOptionalTag, which, unlike the
 * AddTag calls in the neighbouring commands, is given no error code or context label. Errors
 * raised while indexing or inside that call are still recorded on the engine under
 * DadosAdicErpControl with the current line number and the exception message.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeDadosAdicErpControlCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Index of the ERP control value; index 0 is not read.
        /// </summary>
        private static readonly int ErpControl = 1;

        public CTeDadosAdicErpControlCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] dados = Data.Split(Separator);

            try
            {
                AddOptionalTag("ErpControl", dados[ErpControl], sb);
            }
            catch (IndexOutOfRangeException up)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTeSimp400.DadosAdicErpControl, "<ErpControl>", "", "Faltou campos necessários", up.Message));
            }
            catch (Exception e)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTeSimp400.DadosAdicErpControl, "<ErpControl>", "", "Erro não identificado", e.Message));
            }
        }

    }
}
