/*
 * Opens an IBSCBS element and fills it from the first data line: CST (index 1) and cClassTrib
 * (index 2) are required, and indDoacao (index 3) is optional. The element is left open, and
 * CTeImpIBSCBSFooterCommand appends the closing tag, so commands for child groups have to run
 * after this one and before the footer.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeImpIBSCBSCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly int CST = 1;
        private static readonly int cClassTrib = 2;
        private static readonly int indDoacao = 3;

        public CTeImpIBSCBSCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader stringReader = new StringReader(this.Data))
            {
                string[] values = stringReader.ReadLine().Split(Separator);
                sb.Append("<IBSCBS>");

                try
                {
                    AddTag("CST", values[CST], sb, ConhecimentoImpIBSCBS, "<IBSCBS>");
                    AddTag("cClassTrib", values[cClassTrib], sb, ConhecimentoImpIBSCBS, "<IBSCBS>");
                    // No indexing happens at this call site, so a line ending at index 2 raises no
                    // IndexOutOfRangeException here.
                    AddOptionalTag("indDoacao", values, indDoacao, sb);
                }
                catch (IndexOutOfRangeException i)
                {
                    // There is no finally, so after an error the opening tag stays in sb for the
                    // footer command to close.
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpIBSCBS, "<IBSCBS>", "", "Falta Campos", i.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpIBSCBS, "<IBSCBS>", "", "Problema não identificado", e.Message));
                }
            }
        }
    }
}
