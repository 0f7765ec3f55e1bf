/*
 * Opens an <infUnidTransp> element and writes tpUnidTransp and idUnidTransp from fields 1 and 2 of
 * one separated record, using field 0 to label errors. The element is left open here; the matching
 * footer command appends the closing tag, so nested content can be written in between.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeInfDocInfMunDescargaInfUnidTranspCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        /// <summary>
        /// Field 0 only labels errors. String.Split always returns at least one element, so reading
        /// index 0 inside the catch blocks cannot itself go out of range.
        /// </summary>
        private static readonly int id = 0;
        private static readonly int tpUnidTransp = 1;

        private static readonly int idUnidTransp = 2;

        public MDFeInfDocInfMunDescargaInfUnidTranspCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<infUnidTransp>");
            string[] array = Data.Split(Separator);
            try
            {
                AddTag("tpUnidTransp", array[tpUnidTransp], sb, array[id], "<infUnidTransp>");
                AddTag("idUnidTransp", array[idUnidTransp], sb, array[id], "<infUnidTransp>");
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, array[id], "<infUnidTransp>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex2)
            {
                Engine.CreateError(new TransformError(NumberLine, array[id], "<infUnidTransp>", "", "Problema não identificado", ex2.Message));
            }
        }
    }
}
