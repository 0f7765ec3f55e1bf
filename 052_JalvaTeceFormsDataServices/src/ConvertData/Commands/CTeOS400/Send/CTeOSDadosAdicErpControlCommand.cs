/*
 * Writes the ErpControl element from field 1 through AddOptionalTag, which, unlike AddTag, is
 * given no record label or bracketed tag. A line missing field 1 leaves the builder unchanged and
 * records the 'missing fields' error under DadosAdicErpControl.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
   public class CTeOSDadosAdicErpControlCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        /// <summary>
        /// Position of the ERP control value after splitting Data.
        /// </summary>
        static readonly int ErpControl = 1;

        public CTeOSDadosAdicErpControlCommand(string data) : base(data)
        {
            
        }

        public void Execute( StringBuilder sb)
        {
            var head = Data.Split(Separator);
            try
            {
                AddOptionalTag("ErpControl", head[ErpControl], sb);
            }
            catch (IndexOutOfRangeException ioore)
            {
                Engine.CreateError(new TransformError(NumberLine, DadosAdicErpControl, "<ErpControl>", "", "Faltou campos necessários", ioore.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, DadosAdicErpControl, "<ErpControl>", "", "Erro não identificado", ex.Message));
            }
        }
    }
}
