/*
 * Opens the gIBSMun group, writes pIBSMun from field index 1 of the first data line, and leaves
 * the group open for the gIBSMun footer command, which adds vIBSMun and the end tag. Errors while
 * writing pIBSMun are logged through Engine.CreateError; by then the start tag has already been
 * appended.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeImpGIBSCBSgIBSMunHeaderCommand : TransformEngines.TxtToXml.CTeSimp.AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly int pIBSMun = 1;
        public CTeImpGIBSCBSgIBSMunHeaderCommand(string data) : base(data)
        {
        }
        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                // Reading and splitting happen outside the try, so only failures from indexing and
                // AddTag become TransformError entries.
                var splitted = reader.ReadLine().Split(Separator);
                sb.Append("<gIBSMun>");
                try
                {
                    AddTag("pIBSMun", splitted[pIBSMun], sb, ConhecimentoImpGIBSCBSgIBSMun, headerReference: "<gIBSMun>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgIBSMun, "<gIBSMun>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgIBSMun, "<gIBSMun>", "", "Problema não identificado", ex.Message));
                }
            }
        }
    }
}
