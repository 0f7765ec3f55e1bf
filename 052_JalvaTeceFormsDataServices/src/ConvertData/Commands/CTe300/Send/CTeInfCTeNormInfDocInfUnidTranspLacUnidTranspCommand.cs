using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    /// <summary>
    /// Writes one seal of a transport unit. Its layout matches the cargo unit seal record: id at 0,
    /// nLacre at 1.
    /// </summary>
    public class CTeInfCTeNormInfDocInfUnidTranspLacUnidTranspCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        private static readonly int id = 0;
        private static readonly int nLacre = 1;

        public CTeInfCTeNormInfDocInfUnidTranspLacUnidTranspCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<lacUnidTransp>");
            string[] text5 = this.Data.Split(new char[] { Separator });
            try
            {
                AddTag("nLacre", text5[nLacre], sb, text5[id], "<lacUnidTransp>");
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(base.NumberLine, text5[id], "<lacUnidTransp>", "", "Falta Campos", e.Message));
            }
            catch (Exception e1)
            {
                Engine.CreateError(new TransformError(base.NumberLine, text5[id], "<lacUnidTransp>", "", "Problema não identificado", e1.Message));
            }
            finally
            {
                sb.Append("</lacUnidTransp>");
            }
        }

    }
}
