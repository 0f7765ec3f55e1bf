/*
 * Writes one delimited text line into the shared StringBuilder as a <distNSU> element holding a
 * single ultNSU tag. When the line is too short or any step throws, it records an error for this
 * line number through Engine.CreateError instead.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.DFe
{
    public class CTeDFeDistNSUCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Index of the field read as the ultNSU value after splitting on Separator; field 0 is not
        /// read here.
        /// </summary>
        private int _ultNSU = 1;

        public CTeDFeDistNSUCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var param = Data.Split(Separator);
            try
            {
                sb.Append("<distNSU>");
                // For a line with only one field, param[1] throws IndexOutOfRangeException, and
                // the first catch reports the line as missing fields.
                AddTag("ultNSU", param[_ultNSU], sb, NotaDFeDistNSU, "<distNSU>");
                sb.Append("</distNSU>");
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaDFeDistNSU, "<distNSU>", "",
                    "Faltou campos necessários", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaDFeDistNSU, "<distNSU>", "",
                    "Erro não identificado", ex.Message));
            }
        }
    }
}
