/*
 * Writes the ICMSSN group for one text record. The group holds the opening tag, the two required
 * values CST and IndSN through AddTag, and the closing tag. A missing field or any other exception
 * is reported to Engine with NumberLine, and the group is still closed.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeImpIcmsICMSSNCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions in the split line; index 0 is not read, so both values need a line of at least
        /// three entries.
        /// </summary>
        private static readonly int CST = 1;
        private static readonly int indSN = 2;

        public CTeImpIcmsICMSSNCommand(string data)
                   : base(data)
        { }

        public void Execute(StringBuilder sb)
        {
            var line = string.Empty;
            using (var sr = new StringReader(Data))
            {
                sb.Append(OpenTag.IcmsIcmsSnTag);

                line = sr.ReadLine();
                var items = line.Split(Separator);
                try
                {
                    // With a two-entry line, CST is written, items[indSN] throws, and a "Falta
                    // Campos" error is recorded.
                    AddTag(Tag.CST, items[CST], sb, ConhecimentoImpICMSSN, OpenTag.IcmsIcmsSnTag);
                    AddTag(Tag.IndSN, items[indSN], sb, ConhecimentoImpICMSSN, OpenTag.IcmsIcmsSnTag);
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMSSN, OpenTag.IcmsIcmsSnTag, "", "Falta Campos",
                            ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMSSN, OpenTag.IcmsIcmsSnTag, "", "Problema não identificado",
                            ex.Message));
                }
                // Follows the catches, so the opened group is closed in every handled case.
                sb.Append(CloseTag.IcmsIcmsSnTag);
            }
        }
    }
}
