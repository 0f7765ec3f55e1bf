/*
 * Wraps one nLacre value, field 1 of a delimited line, in a lacUnidTransp element, appending the
 * end tag in a finally block so the wrapper is closed even when the try fails. Errors are recorded
 * through Engine.CreateError against ConhecimentoDetInfNFeInfUnidTranspLacUnidTransp with
 * NumberLine and are not rethrown.
 */
using System;
using System.Linq;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeDetInfUnidTranspLacUnidTranspCommand
    : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly int nLacre = 1;
        public CTeDetInfUnidTranspLacUnidTranspCommand(string data) : base(data)
        {
        }

        
        /// <summary>
        /// Hides the inherited Execute with new; the method that runs depends on the reference type
        /// used for the call.
        /// </summary>
        public new void Execute(StringBuilder sb)
        {
            sb.Append("<lacUnidTransp>");

            // A line with only field 0 throws at split[nLacre]; the missing-fields error is
            // recorded and this command outputs an empty lacUnidTransp pair.
            String[] split = Data.Split(AbstractTransformToXml.Separator);
            try
            {
                AddTag("nLacre", split[nLacre], sb, AbstractTransformToXmlCTeSimp400.ConhecimentoDetInfNFeInfUnidCargaLacUnidCarga,
                    "<lacUnidTransp>");


            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTeSimp400.ConhecimentoDetInfNFeInfUnidTranspLacUnidTransp
                                    , "<lacUnidTransp>", "", "Faltou campos necessários", e.Message));
            }

            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTeSimp400.ConhecimentoDetInfNFeInfUnidTranspLacUnidTransp
                                    , "<lacUnidTransp>", "", "Erro não identificado", e.Message));
            }
            finally
            {
                sb.Append("</lacUnidTransp>");

            }
        }

    }
}
