/*
 * Wraps one nLacre value, field 1 of a delimited line, in a lacUnidCarga element, with the end tag
 * appended in a finally block so the wrapper closes after an error inside the try. Errors go to
 * Engine.CreateError against the ConhecimentoDetInfNFeInfUnidCargaLacUnidCarga group and are not
 * rethrown.
 */
using System;
using System.Linq;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeDetInfInfUnidCargaLacUnidCargaCommand
        : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly int nLacre = 1;

        public CTeDetInfInfUnidCargaLacUnidCargaCommand(string data) : base(data)
        {
        }

        
        /// <summary>
        /// Hides the inherited Execute with new; the method that runs depends on the reference type
        /// used for the call.
        /// </summary>
        public new void Execute(StringBuilder sb)
        {
            sb.Append("<lacUnidCarga>");

            // A one-field line has only index 0, so split[nLacre] throws IndexOutOfRangeException,
            // the missing-fields error is recorded and this command outputs an empty lacUnidCarga
            // pair.
            String[] split = Data.Split(AbstractTransformToXml.Separator);
            try
            {
                AddTag("nLacre", split[nLacre], sb, AbstractTransformToXmlCTeSimp400.ConhecimentoDetInfNFeInfUnidCargaLacUnidCarga,
                    "<infUnidCarga>");


            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTeSimp400.ConhecimentoDetInfNFeInfUnidCargaLacUnidCarga
                                    , "<lacUnidCarga>", "", "Faltou campos necessários", e.Message));
            }

            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTeSimp400.ConhecimentoDetInfNFeInfUnidCargaLacUnidCarga
                                    , "<lacUnidCarga>", "", "Erro não identificado", e.Message));
            }
            finally
            {
                sb.Append("</lacUnidCarga>");


            }
        }

    }
}
