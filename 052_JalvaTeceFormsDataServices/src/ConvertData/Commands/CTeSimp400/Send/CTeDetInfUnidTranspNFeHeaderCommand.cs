/*
 * Opens an infUnidTransp element and fills it with tpUnidTransp and idUnidTransp, fields 1 and 2
 * of a delimited line; CTeDetInfUnidTranspNFeFooterCommand appends the end tag. The opening tag is
 * written before the try, so it remains in sb on any error. Failures are recorded through
 * Engine.CreateError with NumberLine against ConhecimentoDetInfNFeInfUnidTransp and are not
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
    public class CTeDetInfUnidTranspNFeHeaderCommand
        : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly int tpUnidTransp = 1;
        private static readonly int idUnidTransp = 2;


        public CTeDetInfUnidTranspNFeHeaderCommand(string data) : base(data)
        {
        }

        
        /// <summary>
        /// Declared with new, hiding the inherited Execute for calls made through this class's
        /// type.
        /// </summary>
        public new void Execute(StringBuilder sb)
        {
            sb.Append("<infUnidTransp>");

            // Field 0 is not read; a two-field line passes tpUnidTransp on and then throws at
            // split[2], recording the missing-fields error.
            String[] split = Data.Split(AbstractTransformToXml.Separator);
            try
            {
                AddTag("tpUnidTransp", split[tpUnidTransp], sb,
                    AbstractTransformToXmlCTeSimp400.ConhecimentoDetInfNFeInfUnidCarga,
                    "<infUnidTransp>");
                AddTag("idUnidTransp", split[idUnidTransp], sb, AbstractTransformToXmlCTeSimp400.ConhecimentoDetInfNFeInfUnidCarga,"<infUnidTransp>");

            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTeSimp400.ConhecimentoDetInfNFeInfUnidTransp
                                    , "<infUnidTransp>", "", "Faltou campos necessários", e.Message));
            }

            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTeSimp400.ConhecimentoDetInfNFeInfUnidTransp
                                    , "<infUnidTransp>", "", "Erro não identificado", e.Message));
            }

        }

    }
}
