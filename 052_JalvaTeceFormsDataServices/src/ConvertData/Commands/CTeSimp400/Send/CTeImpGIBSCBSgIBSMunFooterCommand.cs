/*
 * Finishes the gIBSMun group opened by CTeImpGIBSCBSgIBSMunHeaderCommand. It writes vIBSMun from
 * field index 2 of its first data line and appends the gIBSMun end tag in a finally, so the group
 * closes even when vIBSMun cannot be written. No start tag is emitted here, so the header command
 * has to run first for the XML to nest.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeImpGIBSCBSgIBSMunFooterCommand : TransformEngines.TxtToXml.CTeSimp.AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Index 1 is skipped. A two-field line makes splitted[2] throw and is logged as Falta
        /// Campos.
        /// </summary>
        private static readonly int vIBSMun = 2;
        public CTeImpGIBSCBSgIBSMunFooterCommand(string data) : base(data)
        {
        }
        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                var splitted = reader.ReadLine().Split(Separator);
                try
                {
                    AddTag("vIBSMun", splitted[vIBSMun], sb, ConhecimentoImpGIBSCBSgIBSMun, headerReference: "<gIBSMun>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgIBSMun, "<gIBSMun>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgIBSMun, "<gIBSMun>", "", "Problema não identificado", ex.Message));
                }
                finally
                {
                    sb.AppendLine("</gIBSMun>");
                }
            }
        }
    }
}
