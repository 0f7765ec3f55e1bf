/*
 * Writes qtdRat from field 3 of a record and closes the <infUnidTransp> element left open by the
 * matching header command.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeInfDocInfMunDescargaInfUnidTranspFooterCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        private static readonly int id = 0;
        /// <summary>
        /// Fields 1 and 2 are skipped. The record still needs at least four fields, even though
        /// qtdRat goes through AddOptionalTag; a three-field record fails the index 3 lookup and is
        /// logged as missing fields.
        /// </summary>
        private static readonly int qtdRat = 3;
        public MDFeInfDocInfMunDescargaInfUnidTranspFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] array = Data.Split(Separator);
            try
            {
                AddOptionalTag("qtdRat", array[qtdRat], sb);
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, array[id], "<infUnidTransp>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex2)
            {
                Engine.CreateError(new TransformError(NumberLine, array[id], "<infUnidTransp>", "", "Problema não identificado", ex2.Message));
            }
            finally
            {
                // Runs even after an error, so the element opened earlier stays balanced in the
                // output.
                sb.Append("</infUnidTransp>");
            }
        }
    }
}
