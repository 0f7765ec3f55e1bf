/*
 * Opens infServico and writes the required xDescServ child from field 1, leaving the element open
 * for the infServico footer command to close. Failures are reported to Engine as TransformError
 * entries rather than thrown.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    public class CTeOSInfCTeInfCTeNormInfServicoHeaderCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeInfCTeNormInfServicoHeaderCommand(string data) : base(data)
        {
        }

        #region Constants

        private static readonly int xDescServ = 1;
        #endregion

        public void Execute(StringBuilder sb)
        {
            var lines = Data.Split(Separator);

            try
            {
                // The start tag goes in before the field is read, so even when lines[xDescServ]
                // throws the builder holds an open infServico that the footer is still needed to
                // close.
                sb.Append("<infServico>");
                AddTag("xDescServ", lines[xDescServ], sb, ConhecimentoInfCTeNormInfServico, "<infServico>");
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeNormInfServico, "<infServico>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeNormInfServico, "<infServico>", "", "Problema não identificado", ex.Message));
            }
        }
    }
}
