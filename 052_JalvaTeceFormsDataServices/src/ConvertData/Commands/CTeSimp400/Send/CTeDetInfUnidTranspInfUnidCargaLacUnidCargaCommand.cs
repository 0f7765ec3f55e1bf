/*
 * Wraps one nLacre value, field 1 of a delimited line, in a lacUnidCarga element, with
 * </lacUnidCarga> appended in a finally block so the wrapper is closed after any error raised
 * inside the try. Errors are recorded through Engine.CreateError against
 * ConhecimentoDetInfNFeInfUnidTranspInfUnidCargaLacUnidCarga and are not rethrown.
 */
using System;
using System.Linq;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeDetInfUnidTranspInfUnidCargaLacUnidCargaCommand
        : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly int nLacre = 1;

        public CTeDetInfUnidTranspInfUnidCargaLacUnidCargaCommand(string data) : base(data)
        {
        }

        
        /// <summary>
        /// Hides the inherited Execute with new; the method that runs depends on the reference type
        /// used for the call.
        /// </summary>
        public new void Execute(StringBuilder sb)
        {
            sb.Append("<lacUnidCarga>");

            // With a one-field line split[nLacre] throws, the missing-fields error is recorded,
            // and the output is an empty lacUnidCarga pair from this command.
            String[] split = Data.Split(AbstractTransformToXml.Separator);
            try
            {
                AddTag("nLacre", split[nLacre], sb, AbstractTransformToXmlCTeSimp400.ConhecimentoDetInfNFeInfUnidTranspInfUnidCargaLacUnidCarga,
                    "<infUnidCarga>");


            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTeSimp400.ConhecimentoDetInfNFeInfUnidTranspInfUnidCargaLacUnidCarga
                                    , "<lacUnidTransp>", "", "Faltou campos necessários", e.Message));
            }

            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTeSimp400.ConhecimentoDetInfNFeInfUnidTranspInfUnidCargaLacUnidCarga
                                    , "<lacUnidTransp>", "", "Erro não identificado", e.Message));
            }
            finally
            {
                sb.Append("</lacUnidCarga>");


            }
        }

    }
}
