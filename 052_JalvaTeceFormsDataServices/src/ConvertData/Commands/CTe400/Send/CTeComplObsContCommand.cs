/*
 * Turns one record into an ObsCont element. Field 1 becomes the xCampo attribute and field 2 the
 * xTexto child, and nothing is written unless field 2 has text. A short record or any other
 * failure goes to Engine.CreateError rather than out of Execute.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeComplObsContCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions in the split record; field 0 is not read here.
        /// </summary>
        private static readonly int xCampo = 1;
        private static readonly int xTexto = 2;

        public CTeComplObsContCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {

            var _tagsData = Data.Split(Separator);

            try
            {
                // An empty field 2 writes nothing. A record split into only two fields throws at
                // this check and is logged as "Falta Campos".
                if (!string.IsNullOrEmpty(_tagsData[xTexto]))
                {

                    AddAttributes("ObsCont", "xCampo", _tagsData[xCampo], sb, AbstractTransformToXmlCTe400.ConhecimentoComplObsCont);
                    AddTag("xTexto", _tagsData[xTexto], sb, AbstractTransformToXmlCTe400.ConhecimentoComplObsCont, "<ObsCont>");

                    // Reached only when both calls above return without throwing.
                    sb.Append("</ObsCont>");
                }
            }
            catch (IndexOutOfRangeException iEx)
            {
                Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTe400.ConhecimentoComplObsCont, "<ObsCont>", "", "Falta Campos", iEx.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTe400.ConhecimentoComplObsCont, "<ObsCont>", "", "Problema não identificado", ex.Message));
            }

        }

    }
}
