/*
 * Builds an ObsFisco element from one record: field 1 goes into the xCampo attribute and field 2
 * into the xTexto child. The element is skipped entirely when field 2 is empty. Missing fields and
 * other exceptions are passed to Engine.CreateError with the ConhecimentoComplObsFisco register.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeComplObsFiscoCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private static readonly int xCampo = 1;
        private static readonly int xTexto = 2;

        public CTeComplObsFiscoCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {

            var _tagsData = Data.Split(Separator);

            try
            {
                // Example: fields [code, campo, ""] write nothing; fields [code, campo] throw here
                // and are logged as "Falta Campos".
                if (!string.IsNullOrEmpty(_tagsData[xTexto]))
                {

                    AddAttributes("ObsFisco", "xCampo", _tagsData[xCampo], sb, AbstractTransformToXmlCTe400.ConhecimentoComplObsFisco);
                    AddTag("xTexto", _tagsData[xTexto], sb, AbstractTransformToXmlCTe400.ConhecimentoComplObsFisco, "<ObsFisco>");

                    // The closing tag is appended only after AddAttributes and AddTag both
                    // succeed.
                    sb.Append("</ObsFisco>");
                }
            }
            catch (IndexOutOfRangeException iEx)
            {
                Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTe400.ConhecimentoComplObsFisco, "<ObsFisco>", "", "Falta Campos", iEx.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTe400.ConhecimentoComplObsFisco, "<ObsFisco>", "", "Problema não identificado", ex.Message));
            }

        }

    }
}
