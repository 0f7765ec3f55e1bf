/*
 * Closes the InfCarga element that the header command opens, after first adding the optional
 * VCargaAverb value from one text record. The header must therefore run before this command
 * against the same StringBuilder, or the closing tag has no match. Errors are reported to Engine
 * with NumberLine.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeInfCTeNormInfCargaFooterCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Value position in the split line; indexes 0–3 are not read by this command.
        /// </summary>
        private static readonly int vCargaAverb = 4;

        public CTeInfCTeNormInfCargaFooterCommand(string data)
                   : base(data)
        { }

        public void Execute(StringBuilder sb)
        {
            var line = string.Empty;
            using (var sr = new StringReader(Data))
            {
                line = sr.ReadLine();
                var items = line.Split(Separator);
                try
                {
                    // Passes the array and index, so the position lookup is done by the helper
                    // rather than an indexer here.
                    AddOptionalTag(Tag.VCargaAverb, items, vCargaAverb, sb);
                    // The close is inside the try, so it is appended only after the optional value
                    // has been written; when a catch runs, InfCarga is left open in sb.
                    sb.Append(CloseTag.InfCargaTag);
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCarga, OpenTag.InfCargaTag, "", "Falta Campos",
                            ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCarga, OpenTag.InfCargaTag, "", "Problema não identificado",
                            ex.Message));
                }
            }
        }
    }
}
