/*
 * Writes one free-form element whose tag name and content both come from the record line: field 1
 * is the name and field 2 is the value. Missing fields or other failures are recorded with
 * Engine.CreateError under the DocumentoDados section and are not thrown, so the output goes on
 * without this element.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeDocumentoCamposCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        static readonly int nType = 1;
        static readonly int nValue = 2;

        public MDFeDocumentoCamposCommand(string data)
            : base(data)
        {
        }

        public void Execute(System.Text.StringBuilder sb)
        {
            string[] fields = Data.Split(Separator);
            try
            {
                // The element name comes from the data, so whatever text field 1 holds becomes the
                // tag name. Index 0 is never read.
                AddTag(fields[nType], fields[nValue], sb, DocumentoDados, "<campo>");
            }
            catch (IndexOutOfRangeException exIndex)
            {
                Engine.CreateError(new TransformError(NumberLine, DocumentoDados, "<boleto>", "", "Faltou campos necessários", exIndex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, DocumentoDados, "<boleto>", "", "Erro não identificado", ex.Message));
            }
        }
    }
}
