using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    /// <summary>
    /// Writes one seal of a cargo unit as a self-contained group. Each record gives one seal number
    /// at index 1.
    /// </summary>
    public class CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaLacUnidCargaCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        private static readonly int id = 0;
        private static readonly int nLacre = 1;

        public CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaLacUnidCargaCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            // Opening and closing happen in this one method, so a missing seal number still yields
            // a balanced group.
            sb.Append("<lacUnidCarga>");
            string[] text5 = this.Data.Split(new char[] { Separator });
            try
            {
                AddTag("nLacre", text5[nLacre], sb, text5[id], "<lacUnidCarga>");
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(base.NumberLine, text5[id], "<lacUnidCarga>", "", "Falta Campos", e.Message));
            }
            catch (Exception e1)
            {
                Engine.CreateError(new TransformError(base.NumberLine, text5[id], "<lacUnidCarga>", "", "Problema não identificado", e1.Message));
            }
            finally
            {
                sb.Append("</lacUnidCarga>");
            }
        }

    }
}
