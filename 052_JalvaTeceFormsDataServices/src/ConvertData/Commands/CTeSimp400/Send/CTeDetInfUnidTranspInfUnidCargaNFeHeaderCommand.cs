/*
 * Opens an infUnidCarga element and fills it with tpUnidCarga and idUnidCarga, fields 1 and 2 of a
 * delimited line; the end tag is appended by CTeDetInfUnidTranspInfUnidCargaNFeFooterCommand. The
 * opening tag is written before the try, so it remains in sb when a field is missing or AddTag
 * fails. Errors are recorded through Engine.CreateError with NumberLine and not rethrown.
 */
using System;
using System.Linq;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeDetInfUnidTranspInfUnidCargaNFeHeaderCommand
        : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly int tpUnidCarga = 1;
        private static readonly int idUnidCarga = 2;


        public CTeDetInfUnidTranspInfUnidCargaNFeHeaderCommand(string data) : base(data)
        {
        }

        
        public new void Execute(StringBuilder sb)
        {
            sb.Append("<infUnidCarga>");

            // A two-field line passes tpUnidCarga on and then throws at split[2].
            String[] split = Data.Split(AbstractTransformToXml.Separator);
            try
            {
                AddTag("tpUnidCarga", split[tpUnidCarga], sb,
                    AbstractTransformToXmlCTeSimp400.ConhecimentoDetInfNFeInfUnidTranspInfUnidCarga,
                    "<infUnidTransp>");
                // The group is named here without the class prefix; it resolves to the same
                // inherited static member used in the call above.
                AddTag("idUnidCarga", split[idUnidCarga], sb, ConhecimentoDetInfNFeInfUnidTranspInfUnidCarga,"<infUnidTransp>");

            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTeSimp400.ConhecimentoDetInfNFeInfUnidTranspInfUnidCarga
                                    , "<infUnidTransp>", "", "Faltou campos necessários", e.Message));
            }

            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTeSimp400.ConhecimentoDetInfNFeInfUnidTranspInfUnidCarga
                                    , "<infUnidTransp>", "", "Erro não identificado", e.Message));
            }

        }

    }
}
