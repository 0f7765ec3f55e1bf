/*
 * Writes one complete <lacUnidCarga> element holding nLacre from field 1 of the record. Opening
 * and closing happen in the same call, so each record yields one self-contained element.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeInfDocInfMunDescargaInfUnidTranspInfUnidCargaLacUnidCargaCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        private static readonly int id = 0;
        private static readonly int nLacre = 1;
        public MDFeInfDocInfMunDescargaInfUnidTranspInfUnidCargaLacUnidCargaCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<lacUnidCarga>");
            string[] array = Data.Split(Separator);
            try
            {
                // A record with only the id field makes this lookup throw. The error is logged and
                // the empty element is still closed below.
                AddTag("nLacre", array[nLacre], sb, array[id], "<lacUnidCarga>");
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, array[id], "<lacUnidCarga>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex2)
            {
                Engine.CreateError(new TransformError(NumberLine, array[id], "<lacUnidCarga>", "", "Problema não identificado", ex2.Message));
            }
            finally
            {
                // In finally, so the open tag appended before the try is always matched, even on
                // failure.
                sb.Append("</lacUnidCarga>");
            }
        }
    }
}
