/*
 * Writes a single refCte element from field 1 with no wrapper, reporting problems against the
 * infCteSub code and the tomaICMS context, so it belongs inside an open tomaICMS element.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    public class CTeOSInfCTeInfCTeNormInfCteSubTomaICMSRefCteCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeInfCTeNormInfCteSubTomaICMSRefCteCommand(string data) : base(data)
        {
        }

        #region Constants

        private static readonly int refCte = 1;
        #endregion

        public void Execute(StringBuilder sb)
        {
            var lines = Data.Split(Separator);

            try
            {
                // With fewer than two parts the index throws before AddTag is reached, so nothing
                // is appended and only the Falta Campos error is recorded; otherwise AddTag
                // receives the value as read.
                AddTag("refCte", lines[refCte], sb, ConhecimentoInfCTeNormInfCteSub, "<tomaICMS>");
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeNormInfCteSub, "<tomaICMS>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeNormInfCteSub, "<tomaICMS>", "", "Problema não identificado", ex.Message));
            }
        }
    }
}
