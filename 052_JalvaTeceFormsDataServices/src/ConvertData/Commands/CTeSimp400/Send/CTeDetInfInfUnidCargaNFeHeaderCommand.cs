/*
 * Opens an infUnidCarga element and fills it with tpUnidCarga and idUnidCarga, fields 1 and 2 of a
 * delimited line; CTeDetInfInfUnidCargaNFeFooterCommand appends the end tag. The opening tag is
 * appended before the try, so it stays in sb on every error. Failures are recorded through
 * Engine.CreateError with NumberLine against the ConhecimentoDetInfNFeInfUnidCarga group and are
 * not rethrown.
 */
using System;
using System.Linq;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeDetInfInfUnidCargaNFeHeaderCommand
        : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly int tpUnidCarga = 1;
        private static readonly int idUnidCarga = 2;


        public CTeDetInfInfUnidCargaNFeHeaderCommand(string data) : base(data)
        {
        }

        
        /// <summary>
        /// Declared with new, hiding the inherited Execute for calls made through this class's
        /// type.
        /// </summary>
        public new void Execute(StringBuilder sb)
        {
            sb.Append("<infUnidCarga>");

            // A two-field line passes tpUnidCarga on and then throws at split[2], recording the
            // missing-fields error with idUnidCarga absent.
            String[] split = Data.Split(AbstractTransformToXml.Separator);
            try
            {
                AddTag("tpUnidCarga", split[tpUnidCarga], sb,
                    AbstractTransformToXmlCTeSimp400.ConhecimentoDetInfNFeInfUnidCarga,
                    "<infUnidCarga>");
                AddTag("idUnidCarga", split[idUnidCarga], sb, AbstractTransformToXmlCTeSimp400.ConhecimentoDetInfNFeInfUnidCarga,"<infUnidCarga>");

            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTeSimp400.ConhecimentoDetInfNFeInfUnidCarga
                                    , "<infUnidCarga>", "", "Faltou campos necessários", e.Message));
            }

            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTeSimp400.ConhecimentoDetInfNFeInfUnidCarga
                                    , "<infUnidCarga>", "", "Erro não identificado", e.Message));
            }

        }

    }
}
