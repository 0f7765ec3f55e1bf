/*
 * Closes an infUnidCarga element opened by the matching header command, after first writing the
 * optional qtdRat from field 3. The closing tag is appended in a finally, so it appears whether or
 * not qtdRat could be read.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaFooterCommand
        : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private readonly static int id = 0;
        /// <summary>
        /// Fields 1 and 2 belong to the header command and are not read here.
        /// </summary>
        private readonly static int qtdRat = 3;

        public CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] dttes = Data.Split(Separator);
            try
            {
                AddOptionalTag("qtdRat", dttes[qtdRat], sb);
            }
            catch (IndexOutOfRangeException ex)
            {
                // Field 0 serves as the record code. Split always returns at least one element, so
                // this lookup cannot fail itself.
                Engine.CreateError(new TransformError(NumberLine, dttes[id],
                    "<infUnidCarga>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, dttes[id],
                    "<infUnidCarga>", "", "Problema não identificado", ex.Message));
            }
            finally
            {
                sb.Append("</infUnidCarga>");
            }
        }
    }
}
