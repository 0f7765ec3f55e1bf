/*
 * Finishes the emit element. It writes CRT from field 6 of its own line and then appends "</emit>"
 * in finally. The opening "<emit>" is left open by the emit header command, so this command must
 * run after that header and after any address element that goes inside emit.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    public class CTeOSInfCTeEmitFooterCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        /// <summary>
        /// Field 6 holds CRT, so the line needs at least seven fields; unlike the other index
        /// fields here, this one is public.
        /// </summary>
        public static readonly int CRT = 6;

        public CTeOSInfCTeEmitFooterCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            var field = Data.Split(Separator);

            try
            {
                AddTag("CRT", field[CRT], sb, ConhecimentoEmit, "<emit>");
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoEmit, "<emit>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoEmit, "<emit>", "", "Problema não identificado", e.Message));
            }
            finally
            {
                // Closes emit even when CRT could not be read, so the tag opened by the header is
                // always balanced.
                sb.Append("</emit>");
            }
        }
    }
}
