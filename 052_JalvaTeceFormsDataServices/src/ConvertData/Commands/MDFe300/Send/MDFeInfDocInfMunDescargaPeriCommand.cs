/*
 * Builds a complete peri element from one delimited record of six values. nONU and qTotProd are
 * required tags, while xNomeAE, xClaRisco, grEmb and qVolTipo go through AddOptionalTag. The whole
 * Data string is split, and the end tag is written in finally. A record that fails inside the try
 * therefore still yields balanced XML plus an engine error.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeInfDocInfMunDescargaPeriCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        /// <summary>
        /// Index 0 feeds the group argument of AddTag and TransformError rather than any element.
        /// The values sit at 1 to 6, so seven fields are needed.
        /// </summary>
        private static readonly int id = 0;
        private static readonly int nONU = 1;
        private static readonly int xNomeAE = 2;
        private static readonly int xClaRisco = 3;
        private static readonly int grEmb = 4;
        private static readonly int qTotProd = 5;
        private static readonly int qVolTipo = 6;

        public MDFeInfDocInfMunDescargaPeriCommand(string data)
            : base(data) { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<peri>");
            string[] fields = this.Data.Split(Separator);

            try
            {
                // Tags appear in the order these calls run, so the required qTotProd sits between
                // grEmb and qVolTipo in the output.
                AddTag("nONU", fields[nONU], sb, fields[id],  "<peri>");
                AddOptionalTag("xNomeAE", fields[xNomeAE], sb);
                AddOptionalTag("xClaRisco", fields[xClaRisco], sb);
                AddOptionalTag("grEmb", fields[grEmb], sb);
                AddTag("qTotProd", fields[qTotProd], sb, fields[id],  "<peri>");
                AddOptionalTag("qVolTipo", fields[qVolTipo], sb);
            }
            catch (IndexOutOfRangeException e)
            {
                // A five-field record writes nONU through xClaRisco before fields[5] throws. The
                // output then ends with these partial tags and the closing </peri>.
                this.Engine.CreateError(new TransformError(this.NumberLine, fields[id],  "<peri>", "", "Falta Campos", e.Message));
            }
            catch (Exception f)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, fields[id],  "<peri>", "", "Problema não identificado", f.Message));
            }
            finally 
            {
                sb.Append("</peri>");
            }
        }
    }
}
