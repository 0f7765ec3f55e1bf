/*
 * Converts one delimited text record into an lacUnidTransp XML element, whose nLacre child comes
 * from the record's second field, and appends it to the caller's StringBuilder; field problems go
 * to Engine.CreateError with the record's line number instead of propagating.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeInfDocInfMunDescargaInfUnidTranspLacUnidTranspCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {

        /// <summary>
        /// Index 0 of the split record holds the identifier passed with each tag and error.
        /// </summary>
        private static readonly int id = 0;

        private static readonly int nLacre = 1;

        public MDFeInfDocInfMunDescargaInfUnidTranspLacUnidTranspCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<lacUnidTransp>");

            // Split yields at least one element, so dados[id] stays readable inside both catch
            // blocks.
            var dados = Data.Split(AbstractTransformToXml.Separator);
            try
            {
                // A record with a single field makes dados[nLacre] throw, which is reported as
                // "Falta Campos".
                AddTag("nLacre", dados[nLacre], sb, dados[id], "<lacUnidTransp>");
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, dados[id], "<lacUnidTransp>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, dados[id], "<lacUnidTransp>", "", "Problema não identificado", ex.Message));
            }
            finally
            {
                // Closing in finally keeps the element closed even when nLacre could not be
                // written.
                sb.Append("</lacUnidTransp>");
            }
        }
    }
}
