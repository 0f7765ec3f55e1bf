/*
 * Writes refCteAnu from field 1 through AddTag, passing infCteSub as the context for error
 * reports. It emits no wrapper of its own, so it has to run while an infCteSub element is open.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    public class CTeOSInfCTeInfCTeNormInfCteSubRefCteAnuCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeInfCTeNormInfCteSubRefCteAnuCommand(string data) : base(data)
        {
        }

        #region Constants

        private static readonly int refCteAnu = 1;
        #endregion

        public void Execute(StringBuilder sb)
        {
            var lines = Data.Split(Separator);

            try
            {
                // A record with fewer than two parts throws on lines[refCteAnu] before anything is
                // written, so the builder is unchanged when the error is logged.
                AddTag("refCteAnu", lines[refCteAnu], sb, ConhecimentoInfCTeNormInfCteSubRefCteAnu, "<infCteSub>");
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeNormInfCteSubRefCteAnu, "<infCteSub>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeNormInfCteSubRefCteAnu, "<infCteSub>", "", "Problema não identificado", ex.Message));
            }
        }
    }
}
