/*
 * Writes one <pass> element holding optional xPass from field 1 of one delimited line. The element
 * is self-contained, and the surrounding <fluxo> tags come from the fluxo header and footer
 * commands.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeComplFluxoPassCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Only position 1 is read, so any line with two or more fields is enough.
        /// </summary>
        static readonly int xPass = 1;

        public CTeComplFluxoPassCommand(string data) 
            : base(data)
        {
        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            string[] campos = Data.Split(Separator);
            try
            {
                sb.Append("<pass>");
                AddOptionalTag("xPass", campos[xPass], sb);
                sb.Append("</pass>");
            }
            catch (IndexOutOfRangeException ex)
            {
                // A single-field line has written <pass> when index 1 fails. The failure is
                // recorded as "Falta Campos" under ConhecimentoComplFluxoPass, and any other error
                // is recorded as "Problema não identificado".
                Engine.CreateError(new TransformError(NumberLine,
                                                      ConhecimentoComplFluxoPass, 
                                                      "<pass>", "",
                                                      "Falta Campos",
                                                      ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine,
                                                      ConhecimentoComplFluxoPass, 
                                                      "<pass>", "",
                                                      "Problema não identificado",
                                                      ex.Message));
            }
        }
        #endregion
    }
}
