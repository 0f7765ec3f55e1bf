/*
 * Writes the optional chDFePagAnt tag from column 1 of the record. It writes no enclosing element
 * of its own, although its errors name gPagAntecipado.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeIdeChPagAntecipadoCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        #region Attributes
        private static readonly int chDFePagAnt = 1;
        #endregion

        public CTeIdeChPagAntecipadoCommand(string data) : base(data) { }

        #region Methods
        public void Execute(StringBuilder sb)
        {
            string[] campos = Data.Split(Separator);
            try
            {
                // The value is optional, but the column must exist: a record with no second field
                // throws on the index and is recorded as a missing-field error rather than being
                // skipped.
                AddOptionalTag("chDFePagAnt", campos[chDFePagAnt], sb);
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoIdeChPagAnt, "<gPagAntecipado>", "", "Faltou campos necessários", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoIdeChPagAnt, "<gPagAntecipado>", "", "Erro não identificado", e.Message));
            }
        }
        #endregion
    }
}
