/*
 * Wraps one chNFe value, field 1 of a delimited line, in an infNFeTranspParcial element. The
 * opening tag is appended before the split and the closing tag in a finally block, so the element
 * is balanced in sb whenever the split succeeds, even when the field is missing or AddTag throws.
 * Errors are recorded through Engine.CreateError against the
 * ConhecimentoDetInfDocAntInfNFeTranspParcial group rather than rethrown.
 */
using System;
using System.Linq;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeDetInfDocAntinfNFeTranspParcialCommand 
        : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly int chNFe = 1;



        public CTeDetInfDocAntinfNFeTranspParcialCommand(string data) : base(data)
        {
        }

        
        /// <summary>
        /// Declared with new, so it hides the inherited Execute; which body runs depends on the
        /// static type of the reference used for the call.
        /// </summary>
        public new void Execute(StringBuilder sb)
        {
            sb.Append("<infNFeTranspParcial>");

            String[] split = Data.Split(AbstractTransformToXml.Separator);
            try
            {
                AddTag("chNFe", split[chNFe], sb,
                    AbstractTransformToXmlCTeSimp400.ConhecimentoDetInfDocAntInfNFeTranspParcial,
                    "<infNFeTranspParcial>");

            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine,
                    AbstractTransformToXmlCTeSimp400.ConhecimentoDetInfDocAntInfNFeTranspParcial
                    , "<infNFeTranspParcial>", "", "Faltou campos necessários", e.Message));
            }

            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine,
                    AbstractTransformToXmlCTeSimp400.ConhecimentoDetInfDocAntInfNFeTranspParcial,
                    "<infNFeTranspParcial>", "", "Erro não identificado", e.Message));
            }
            finally
            {
                sb.Append("</infNFeTranspParcial>");

            }

        }
    }
}
