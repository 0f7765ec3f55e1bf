/*
 * Writes one tag whose name and value both come from the record, with column 1 as the tag name and
 * column 2 as its value. For example, "X;nDoc;123" passes AddTag the name nDoc and the value 123.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeDocumentoCamposCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        #region Attributes
        //colunas por ordem separadas por ";"
        private static readonly int nType = 1;
        private static readonly int nValue = 2;
        #endregion

        public CTeDocumentoCamposCommand(string data) : base(data)
        {
        }

        #region Methods
        public void Execute(StringBuilder sb)
        {
            string[] campos = Data.Split(Separator);
            try
            {
                // AddTag gets the campo section for its own error reporting, while the catches
                // below record failures under boleto. A record with fewer than three fields lands
                // in the first catch.
                AddTag(campos[nType], campos[nValue], sb, DocumentoDados, "<campo>");
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, DocumentoDados, "<boleto>", "", "Faltou campos necessários", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, DocumentoDados, "<boleto>", "", "Erro não identificado", e.Message));
            }
        }
        #endregion
    }
}
