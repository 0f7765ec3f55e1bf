/*
 * Writes one optional chDFePagAnt tag from field 1 of the record and adds no group tags of its
 * own. Errors are reported against gPagAntecipado, whose end tag CTeIdePagAntecipadoFooterCommand
 * appends.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeIdeChPagAntecipadoCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly int chDFePagAnt = 1;

        public CTeIdeChPagAntecipadoCommand(string data)
            : base(data) { }

        public void Execute(StringBuilder sb)
        {
            string[] campos = this.Data.Split(AbstractTransformToXml.Separator);
            try
            {
                // campos[1] is indexed before AddOptionalTag is called. A record with only one
                // field therefore raises IndexOutOfRangeException and is reported as missing
                // fields rather than skipped as optional.
                AddOptionalTag("chDFePagAnt", campos[chDFePagAnt], sb);
            }
            catch (IndexOutOfRangeException e)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoIdeChPagAnt, "<gPagAntecipado>", "", "Faltou campos necessários", e.Message));
            }
            catch (Exception e)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoIdeChPagAnt, "<gPagAntecipado>", "", "Erro não identificado", e.Message));
            }

        }
    }
}
