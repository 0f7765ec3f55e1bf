/*
 * Opens an infNFe element and writes chNFe as a required tag and PIN and dPrev as optional ones,
 * taken from fields 1 to 3 of a delimited line; the end tag is appended by
 * CTeDetInfNFeFooterCommand. Errors are caught and recorded through Engine.CreateError with
 * NumberLine, leaving the opening tag in sb.
 */
using System;
using System.Linq;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeDetInfNFeHeaderCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly int chNFe = 1;
        private static readonly int PIN = 2;
        private static readonly int dPrev = 3;

        public CTeDetInfNFeHeaderCommand(string data) : base(data)
        {
        }

        public new void Execute(StringBuilder sb)
        {
            sb.Append("<infNFe>");

            String[] split = Data.Split(AbstractTransformToXml.Separator);
            try
            {
                AddTag("chNFe", split[chNFe], sb, AbstractTransformToXmlCTeSimp400.ConhecimentoDetInfNFe, "<infNFe>");
                // Optional applies only to the tag: the indexing still needs the field to exist,
                // so a three-field line, indices 0 to 2, passes chNFe and PIN on and then throws
                // at split[3], recording the missing-fields error.
                AddOptionalTag("PIN", split[PIN],sb);
                AddOptionalTag("dPrev", split[dPrev],sb);

            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTeSimp400.ConhecimentoDetInfNFe
                                    , "<infNFe>", "", "Faltou campos necessários", e.Message));
            }

            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTeSimp400.ConhecimentoDetInfNFe
                                    , "<infNFe>", "", "Erro não identificado", e.Message));
            }

        }

    }
}
