/*
 * Opens the gIBSCBS group, writes its vBC value from the second field of the command's first data
 * line, and leaves the group open. CTeImpGIBSCBSFooterCommand appends the matching end tag. Field
 * problems go to the engine as TransformError entries instead of being thrown.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeImpGIBSCBSCommand : TransformEngines.TxtToXml.CTeSimp.AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Field index 1 holds vBC; index 0 is not read by this command.
        /// </summary>
        private static readonly int vBC = 1;
        public CTeImpGIBSCBSCommand(string data) : base(data)
        {
        }
        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                // Only the first line of Data is split. This happens outside the try, so the
                // catches below cover only the tag writing.
                var splitted = reader.ReadLine().Split(Separator);
                sb.Append("<gIBSCBS>");
                try
                {
                    AddTag("vBC", splitted[vBC], sb, ConhecimentoImpGIBSCBS, headerReference: "<gIBSCBS>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    // A line split into a single field makes splitted[1] throw, and the error is
                    // logged here with the gIBSCBS header reference.
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBS, "<gIBSCBS>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBS, "<gIBSCBS>", "", "Problema não identificado", ex.Message));
                }
            }
        }
    }
}
