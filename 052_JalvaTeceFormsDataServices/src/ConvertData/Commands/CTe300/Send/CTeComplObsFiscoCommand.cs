/*
 * Builds an ObsFisco element from a record: field 1 becomes the xCampo attribute and field 2 the
 * xTexto child. Nothing is written when field 2 is null or empty. A record with fewer than three
 * fields is reported as missing fields against ConhecimentoComplObsFisco rather than raising.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.Linq;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeComplObsFiscoCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        static readonly int xCampo = 1;
        static readonly int xTexto = 2;

        public CTeComplObsFiscoCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var dadosarray = Data.Split(Separator);
            try
            {
                // A record with fewer than three fields fails on this index before anything is
                // appended, and lands in the IndexOutOfRangeException handler.
                if (!string.IsNullOrEmpty(dadosarray[xTexto]))
                {
                    AddAttributes("ObsFisco", "xCampo", dadosarray[xCampo], sb, ConhecimentoComplObsFisco);
                    AddTag("xTexto", dadosarray[xTexto], sb, ConhecimentoComplObsFisco, "<ObsFisco>");
                    sb.Append("</ObsFisco>");
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoComplObsFisco, "<ObsFisco>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoComplObsFisco, "<ObsFisco>", "", "Problema não identificado", ex.Message));
            }
        }
    }
}
