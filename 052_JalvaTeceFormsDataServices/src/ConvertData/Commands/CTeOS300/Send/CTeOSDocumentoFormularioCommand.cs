/*
 * Writes the formulario element of a documento from field 1 of a record split on Separator. A
 * missing field or any AddTag failure is reported through Engine.CreateError with NumberLine and
 * the DocumentoFormulario section instead of being thrown.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    public class CTeOSDocumentoFormularioCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        public CTeOSDocumentoFormularioCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var campos = Data.Split(Separator);

            try
            {
                // Index 1 is written inline rather than kept in a named field as the other
                // commands do. A record with no separator yields one item and fails here.
                AddTag("formulario", campos[1], sb, DocumentoFormulario, "<documento>");
            }
            catch (IndexOutOfRangeException err)
            {
                Engine.CreateError(new TransformError(
                    NumberLine,
                    DocumentoFormulario,
                    "<documento>",
                    "",
                    $"Faltou campos necessários",
                    err.Message
                ));
            }
            catch (Exception err)
            {
                Engine.CreateError(new TransformError(NumberLine, DocumentoFormulario, "<documento>", "",
                    "Erro não identificado", err.Message));
            }
        }
    }
}
