/*
 * Opens infCteSub and writes its required chCte child from field 1, leaving the element open for
 * later records and for the infCteSub footer to close. Errors go to Engine rather than being
 * thrown.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    public class CTeOSInfCTeInfCTeNormInfCteSubHeaderCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeInfCTeNormInfCteSubHeaderCommand(string data) : base(data)
        {
        }

        #region Constants

        private static readonly int chCte = 1;

        #endregion

        public void Execute(StringBuilder sb)
        {
            var lines = Data.Split(Separator);

            try
            {
                // The start tag goes in before the field is read, so a record with a single part
                // still leaves an open infCteSub in the builder when the error is logged; the
                // footer command must still close it.
                sb.Append("<infCteSub>");
                AddTag("chCte", lines[chCte], sb, ConhecimentoInfCTeNormInfCteSub, "<infCteSub>");
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeNormInfCteSub, "<infCteSub>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeNormInfCteSub, "<infCteSub>", "", "Problema não identificado", ex.Message));
            }
        }
    }
}
