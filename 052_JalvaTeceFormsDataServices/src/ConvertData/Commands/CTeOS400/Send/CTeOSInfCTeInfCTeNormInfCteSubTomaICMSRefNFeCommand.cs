/*
 * Writes one refNFe element from field 1 with no wrapper, reporting errors against the infCteSub
 * code and the tomaICMS context, so it belongs inside an open tomaICMS element. Exceptions are
 * logged through Engine instead of escaping Execute.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    public class CTeOSInfCTeInfCTeNormInfCteSubTomaICMSRefNFeCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeInfCTeNormInfCteSubTomaICMSRefNFeCommand(string data) : base(data)
        {
        }

        #region Constants

        private static readonly int refNFe = 1;
        #endregion

        public void Execute(StringBuilder sb)
        {
            var lines = Data.Split(Separator);

            try
            {
                // A record with only its first part throws here before anything is appended;
                // otherwise the value goes to AddTag unchanged.
                AddTag("refNFe", lines[refNFe], sb, ConhecimentoInfCTeNormInfCteSub, "<tomaICMS>");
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
