using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    /// <summary>
    /// Opens the cargo unit group; its footer record closes it.
    /// </summary>
    public class CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        private static readonly int id = 0;
        private static readonly int tpUnidCarga = 1;
        private static readonly int idUnidCarga = 2;

        public CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaHeaderCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            // Written before parsing, so a malformed record still leaves an open tag for the
            // footer to close.
            sb.Append("<infUnidCarga>");
            string[] text5 = this.Data.Split(new char[] { Separator });
            try
            {
                AddTag("tpUnidCarga", text5[tpUnidCarga], sb, text5[id], "<infUnidCarga>");
                AddTag("idUnidCarga", text5[idUnidCarga], sb, text5[id], "<infUnidCarga>");
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(base.NumberLine, text5[id], "<infUnidCarga>", "", "Falta Campos", e.Message));
            }
            catch (Exception e1)
            {
                Engine.CreateError(new TransformError(base.NumberLine, text5[id], "<infUnidCarga>", "", "Problema não identificado", e1.Message));
            }
        }

    }
}
