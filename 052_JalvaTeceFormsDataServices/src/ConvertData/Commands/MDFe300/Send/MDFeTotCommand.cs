/*
 * Writes a complete <tot> element from the first line of the command data. The qCTe, qNFe and
 * qMDFe counts go through AddOptionalTag; vCarga, cUnid and qCarga go through AddTag, which also
 * receives the ManifestoTot label and parent tag. The closing tag is appended in finally, so the
 * element is balanced even when a field is missing.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeTotCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        private static readonly int qCTe = 1;

        private static readonly int qNFe = 2;

        private static readonly int qMDFe = 3;

        private static readonly int vCarga = 4;

        private static readonly int cUnid = 5;

        private static readonly int qCarga = 6;

        public MDFeTotCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader stringReader = new StringReader(Data))
            {
                sb.Append("<tot>");
                string[] array = stringReader.ReadLine().Split(Separator);
                // Fields are read in order and each lookup can throw, so tags written before a
                // failure remain. For example, a five-field line writes qCTe through vCarga; the
                // cUnid lookup at index 5 then throws and a missing-fields error is recorded
                // before </tot>.
                try
                {
                    AddOptionalTag("qCTe", array[qCTe], sb);
                    AddOptionalTag("qNFe", array[qNFe], sb);
                    AddOptionalTag("qMDFe", array[qMDFe], sb);
                    AddTag("vCarga", array[vCarga], sb, ManifestoTot, "<tot>");
                    AddTag("cUnid", array[cUnid], sb, ManifestoTot, "<tot>");
                    AddTag("qCarga", array[qCarga], sb, ManifestoTot, "<tot>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoTot, "<tot>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex2)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoTot, "<tot>", "", "Problema não identificado", ex2.Message));
                }
                finally
                {
                    sb.Append("</tot>");
                }
            }
        }
    }
}
