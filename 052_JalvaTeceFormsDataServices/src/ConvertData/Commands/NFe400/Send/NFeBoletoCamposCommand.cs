/*
 * Appends one tag into a boleto block. Field 1 of Data gives the tag name and field 2 gives its
 * content, so the record itself decides which tag is written. Any failure, including a record with
 * fewer than three fields, is recorded through Engine.CreateError with BoletoDados and the boleto
 * context instead of being thrown.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeBoletoCamposCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int nType = 1;
        private static readonly int nValue = 2;

        public NFeBoletoCamposCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] SN = Data.Split(Separator);
            try
            {
                // For example, a record split into [X, linha, 123] yields a linha tag with content
                // 123.
                AddTag(SN[nType], SN[nValue], sb, BoletoDados, "<boleto>");
            }
            catch (IndexOutOfRangeException exception)
            {
                Engine.CreateError(new TransformError(NumberLine, BoletoDados, "<boleto>", string.Empty, "Faltou campos necessários", exception.Message));
            }
            catch (Exception exception)
            {
                Engine.CreateError(new TransformError(NumberLine, BoletoDados, "<boleto>", string.Empty, "Erro não identificado", exception.Message));
            }
        }
    }
}
