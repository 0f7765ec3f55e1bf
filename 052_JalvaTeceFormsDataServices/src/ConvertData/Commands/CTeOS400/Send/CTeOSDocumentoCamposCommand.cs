/*
 * Adds one named field under the documento data. The split line gives the tag name at index 1 and
 * the value at index 2, and AddTag receives DocumentoDados as the section. Lines with fewer than
 * three fields are reported through Engine.CreateError with NumberLine and write nothing.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    public class CTeOSDocumentoCamposCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        private static readonly int nType = 1;
        private static readonly int nValue = 2;

        public CTeOSDocumentoCamposCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var linha = Data.Split(Separator);

            try
            {
                // The tag name comes from the input line itself, not from a constant in this
                // class.
                AddTag(linha[nType], linha[nValue], sb, DocumentoDados, "<campo>");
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
    }
}
