/*
 * Writes qtdRat from field 3 of a record and closes the <infUnidCarga> element left open by the
 * matching command.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeInfDocInfMunDescargaInfUnidTranspInfUnidCargaFooterCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        private static readonly int id = 0;
        /// <summary>
        /// Index 3 must exist even though the value goes through AddOptionalTag. A record with
        /// three fields fails the lookup and is logged as missing fields.
        /// </summary>
        private static readonly int qtdRat = 3;
        public MDFeInfDocInfMunDescargaInfUnidTranspInfUnidCargaFooterCommand(string data) : base(data)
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
                Engine.CreateError(new TransformError(NumberLine, array[id], "<infUnidCarga>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex2)
            {
                Engine.CreateError(new TransformError(NumberLine, array[id], "<infUnidCarga>", "", "Problema não identificado", ex2.Message));
            }
            finally
            {
                // Placed in finally so the element is closed whether or not the field read
                // succeeds.
                sb.Append("</infUnidCarga>");
            }
        }
    }
}
