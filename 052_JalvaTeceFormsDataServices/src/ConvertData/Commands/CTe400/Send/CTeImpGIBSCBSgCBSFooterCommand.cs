/*
 * Writes vCBS from field 2 of the record's first line and then closes the gCBS subgroup; the
 * matching opening tag is not appended in this class.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeImpGIBSCBSgCBSFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private static readonly int vCBS = 2;
        
        public CTeImpGIBSCBSgCBSFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var sr = new StringReader(Data))
            {
                var lineTag = sr.ReadLine();

                var v = lineTag.Split(Separator);
                
                try
                {
                    // Field 1 is skipped. A line of two fields raises at index 2 and reports the
                    // error against gCBS.
                    AddTag("vCBS", v[vCBS], sb, ConhecimentoImpGIBSCBSgCBS, "<gCBS>");
                }
                catch (IndexOutOfRangeException err)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgCBS, "<gCBS>", "", "Falta Campos", err.Message));
                }
                catch (Exception erro)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgCBS, "<gCBS>", "", "Problema não identificado", erro.Message));
                }
                finally
                {
                    // This is in finally, so the closing tag is written whether vCBS succeeds or
                    // fails. AppendLine also adds a line break after it, unlike the other commands
                    // here.
                    sb.AppendLine("</gCBS>");
                }
            }
        }
    }
}
