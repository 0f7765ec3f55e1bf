using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    /// <summary>
    /// Opens the transport unit group. The closing tag comes from the footer record, so this method
    /// never closes it.
    /// </summary>
    public class CTeInfCTeNormInfDocInfUnidTranspHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        private static readonly int id = 0;
        private static readonly int tpUnidTransp = 1;
        private static readonly int idUnidTransp = 2;

        public CTeInfCTeNormInfDocInfUnidTranspHeaderCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            // Appended before the split and the try, so the opening tag is in the output even when
            // the fields fail.
            sb.Append("<infUnidTransp>");
            string[] text4 = this.Data.Split(new char[] { Separator });
            try
            {
                // Field 0 is the record identifier and is passed so that validation errors can
                // name the record.
                AddTag("tpUnidTransp", text4[tpUnidTransp], sb, text4[id], "<infUnidTransp>");
                AddTag("idUnidTransp", text4[idUnidTransp], sb, text4[id], "<infUnidTransp>");
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(base.NumberLine, text4[id], "<infUnidTransp>", "", "Falta Campos", e.Message));
            }
            catch (Exception e1)
            {
                Engine.CreateError(new TransformError(base.NumberLine, text4[id], "<infUnidTransp>", "", "Problema não identificado", e1.Message));
            }
        }

    }
}
