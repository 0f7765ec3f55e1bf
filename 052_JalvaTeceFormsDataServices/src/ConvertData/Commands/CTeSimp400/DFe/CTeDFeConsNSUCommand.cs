/*
 * Writes one delimited text line into the shared StringBuilder as a <consNSU> element holding a
 * single NSU tag. When the line is too short or any step throws, it records an error for this line
 * number through Engine.CreateError instead.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.DFe
{
    public class CTeDFeConsNSUCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Index of the field read as the NSU value after splitting on Separator; field 0 is not
        /// read here.
        /// </summary>
        private int _NSU = 1;

        public CTeDFeConsNSUCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var param = Data.Split(Separator);
            try
            {
                sb.Append("<consNSU>");
                // For a line with only one field, param[1] throws IndexOutOfRangeException, and
                // the first catch reports the line as missing fields.
                AddTag("NSU", param[_NSU], sb, NotaDFeConsNSU, "<consNSU>");
                sb.Append("</consNSU>");
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaDFeConsNSU, "<consNSU>", "",
                    "Faltou campos necessários", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaDFeConsNSU, "<consNSU>", "",
                    "Erro não identificado", ex.Message));
            }
        }
    }
}
