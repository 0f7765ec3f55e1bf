/*
 * Opens the rodoOS element and writes one registration field from column 1 of the separator-split
 * data line. The tag is TAF or NroRegEstadual depending on the value's length. The element is left
 * open here. The rodoOS footer command appends the end tag, so it must run later on the same
 * builder.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    public class CTeOSInfCTeInfCTeNormInfModalRodoOSHeaderCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeInfCTeNormInfModalRodoOSHeaderCommand(String data) : base(data)
        {

        }

        private static readonly int TAF_NroRegEstadual = 1;

        public void Execute(StringBuilder sb)
        {
            var columns = Data.Split(Separator);
            try
            {
                sb.Append("<rodoOS>");
                // Only a length of exactly 12 selects TAF: a 12-character value gives a TAF tag,
                // while 11 characters or an empty field fall through to NroRegEstadual.
                if (columns[TAF_NroRegEstadual].Length == 12)
                {
                    AddTag("TAF", columns[TAF_NroRegEstadual], sb, ConhecimentoRodoOS, "<rodoOS>");
                }
                else
                {
                    AddTag("NroRegEstadual", columns[TAF_NroRegEstadual], sb, ConhecimentoRodoOS, "<rodoOS>");
                }
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoRodoOS, "<rodoOS>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoRodoOS, "<rodoOS>", "", "Problema não identificado", e.Message));
            }
        }
    }
}
