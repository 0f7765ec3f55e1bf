/*
 * Opens an <infUnidCarga> element and writes the cargo unit type and id from fields 1 and 2 of the
 * record, using field 0 to label errors. The closing tag comes from the matching footer command,
 * so child elements such as <lacUnidCarga> can be written in between.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeInfDocInfMunDescargaInfUnidTranspInfUnidCargaCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        private static readonly int id = 0;
        private static readonly int tpUnidCarga = 1;
        private static readonly int idUnidCarga = 2;
        public MDFeInfDocInfMunDescargaInfUnidTranspInfUnidCargaCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<infUnidCarga>");
            string[] array = Data.Split(Separator);
            try
            {
                // If the record has only two fields, tpUnidCarga is already in the builder when
                // the idUnidCarga lookup throws. That partial content stays and a missing-fields
                // error is recorded.
                AddTag("tpUnidCarga", array[tpUnidCarga], sb, array[id], "<infUnidCarga>");
                AddTag("idUnidCarga", array[idUnidCarga], sb, array[id], "<infUnidCarga>");
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, array[id], "<infUnidCarga>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex2)
            {
                Engine.CreateError(new TransformError(NumberLine, array[id], "<infUnidCarga>", "", "Problema não identificado", ex2.Message));
            }
        }
    }
}
