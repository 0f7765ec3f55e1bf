/*
 * Opens an infDocAnt element and fills it with chCTe and tpPrest, fields 1 and 2 of a delimited
 * line, without closing it; its end tag is appended by CTeDetInfDocAntNFeFooterCommand. Because
 * the opening tag goes out before the try, it stays in sb even when the fields are missing. Errors
 * are recorded through Engine.CreateError with NumberLine and are not rethrown.
 */
using System;
using System.Linq;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeDetInfDocAntNFeHeaderCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly int chCTe = 1;
        private static readonly int tpPrest = 2;

        public CTeDetInfDocAntNFeHeaderCommand(string data) : base(data)
        {
        }

        public new void Execute(StringBuilder sb)
        {
            sb.Append("<infDocAnt>");

            // A line with only two fields, indices 0 and 1, passes chCTe on and then throws at
            // split[2], so the missing-fields error is recorded with chCTe already handled.
            String[] split = Data.Split(AbstractTransformToXml.Separator);
            try
            {
                AddTag("chCTe", split[chCTe], sb, AbstractTransformToXmlCTeSimp400.ConhecimentoDetInfDocAnt,
                    "<infDocAnt>");
                AddTag("tpPrest", split[tpPrest], sb, AbstractTransformToXmlCTeSimp400.ConhecimentoDetInfDocAnt,"<infDocAnt>");
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTeSimp400.ConhecimentoDetInfDocAnt
                                    , "<infDocAnt>", "", "Faltou campos necessários", e.Message));
            }

            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTeSimp400.ConhecimentoDetInfDocAnt
                                    , "<infDocAnt>", "", "Erro não identificado", e.Message));
            }

        }

    }
}
