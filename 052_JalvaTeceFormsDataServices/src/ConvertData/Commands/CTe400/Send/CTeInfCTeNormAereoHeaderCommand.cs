/*
 * Opens the aereo element and fills it from the first line of Data. That line is split on
 * Separator, and fields 1 to 3 become nMinu, nOCA and dPrevAereo. The first two go through
 * AddOptionalTag; dPrevAereo goes through AddTag, which also gets the section constant and parent
 * tag. The closing tag is not written here, so the aereo footer command must run later to balance
 * the XML.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormAereoHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions in the split line. Index 0 is never read by this command, so data fields start
        /// at 1.
        /// </summary>
        private static readonly int nMinu = 1;
        private static readonly int nOCA = 2;
        private static readonly int dPrevAereo = 3;

        public CTeInfCTeNormAereoHeaderCommand(string data)
            : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader strReader = new StringReader(Data))
            {
                sb.Append("<aereo>");

                string[] lineSplit = strReader.ReadLine().Split(Separator);
                try
                {
                    AddOptionalTag("nMinu", lineSplit[nMinu], sb);
                    AddOptionalTag("nOCA", lineSplit[nOCA], sb);
                    // With only three fields (indexes 0 to 2), nMinu and nOCA are already in sb
                    // when index 3 throws. Those partial children stay there, and the error is
                    // recorded.
                    AddTag("dPrevAereo", lineSplit[dPrevAereo], sb, ConhecimentoAereo, "<aereo>");
                }
                catch (IndexOutOfRangeException error)
                {
                    // A short record is reported through Engine.CreateError and not rethrown, so
                    // Execute returns normally and the element stays open for the footer.
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAereo, "<aereo>", "", "Falta Campos", error.Message));
                }
                catch (Exception error)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAereo, "<aereo>", "", "Problema não identificado", error.Message));
                }
            }
        }
    }
}
