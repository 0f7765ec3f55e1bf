/*
 * Writes the gIBSCBS group. CTeImpGIBSCBSCommand opens it and adds vBC from field 1 of the first
 * line of its record, and CTeImpGIBSCBSFooterCommand appends the closing tag. The group stays open
 * between the two commands, so anything appended in between becomes its content.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeImpGIBSCBSCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private static readonly int vBC = 1;
        
        public CTeImpGIBSCBSCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var sr = new StringReader(Data))
            {
                var lineTag = sr.ReadLine();

                var v = lineTag.Split(Separator);

                // This is appended outside the try, so the opening tag is written even when vBC is
                // missing, and only the footer closes it.
                sb.Append("<gIBSCBS>");

                try
                {
                    AddTag("vBC", v[vBC], sb, ConhecimentoImpGIBSCBS, "<gIBSCBS>");
                }
                catch (IndexOutOfRangeException err)
                {
                    // A line with only field 0 ends here with no vBC written.
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBS, "<gIBSCBS>", "", "Falta Campos", err.Message));
                }
                catch (Exception erro)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBS, "<gIBSCBS>", "", "Problema não identificado", erro.Message));
                }
            }
        }
    }
    
    public class CTeImpGIBSCBSFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeImpGIBSCBSFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
           sb.Append("</gIBSCBS>");
        }
    }
}
