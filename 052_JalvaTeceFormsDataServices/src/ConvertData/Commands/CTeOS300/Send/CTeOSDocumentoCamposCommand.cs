/*
 * Emits one data field of the current documento element, naming it from field 1 and filling it
 * from field 2 of a record split on Separator. Failures while reading fields or adding the tag
 * become TransformError entries passed to Engine.CreateError rather than exceptions.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    public class CTeOSDocumentoCamposCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        private static readonly int nType = 1;
        private static readonly int nValue = 2;


        public CTeOSDocumentoCamposCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var campos = Data.Split(Separator);

            try
            {
                // The element name comes from the data, not from a literal. With split items [x,
                // total, 10], AddTag receives total as the name and 10 as the value.
                AddTag(campos[nType], campos[nValue], sb, DocumentoDados, "<campo>");
            }
            catch (IndexOutOfRangeException err)
            {
                Engine.CreateError(new TransformError(
                    NumberLine,
                    DocumentoDados,
                    "<boleto>",
                    "",
                    $"Faltou campos necessários",
                    err.Message
                ));
            }
            catch (Exception err)
            {
                Engine.CreateError(new TransformError(NumberLine, DocumentoDados, "<boleto>", "",
                    "Erro não identificado", err.Message));
            }
        }
    }
}
