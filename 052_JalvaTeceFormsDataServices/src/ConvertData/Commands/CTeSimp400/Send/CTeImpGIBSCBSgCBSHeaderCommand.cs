/*
 * Opens the gCBS group, writes its pCBS value from field index 1 of the first data line, and
 * leaves the group open. The gCBS footer command writes vCBS and the end tag, so it has to follow
 * this one. A missing field is logged through Engine.CreateError instead of being thrown.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeImpGIBSCBSgCBSHeaderCommand : TransformEngines.TxtToXml.CTeSimp.AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly int pCBS = 1;
        public CTeImpGIBSCBSgCBSHeaderCommand(string data) : base(data)
        {
        }
        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                var splitted = reader.ReadLine().Split(Separator);
                // The start tag is appended before the try, so it is present even when pCBS fails.
                // There is no finally because closing belongs to the footer.
                sb.Append("<gCBS>");
                try
                {
                    AddTag("pCBS", splitted[pCBS], sb, ConhecimentoImpGIBSCBSgCBS, headerReference: "<gCBS>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgCBS, "<gCBS>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgCBS, "<gCBS>", "", "Problema não identificado", ex.Message));
                }
            }
        }
    }
}
