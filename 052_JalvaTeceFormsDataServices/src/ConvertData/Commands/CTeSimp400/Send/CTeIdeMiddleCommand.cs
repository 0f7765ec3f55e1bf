/*
 * Writes the optional tpPagAnt tag into the open ide group from index 25 of the record's first
 * line, the position right after the header's last field (xDetRetira at 24). Errors are reported
 * to the engine against ide.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeIdeMiddleCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly int tpPagAnt = 25;
        
        public CTeIdeMiddleCommand(string data)
            : base(data){}

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                // Only the first line of Data is split; later lines are ignored.
                string[] campos = reader.ReadLine().Split(AbstractTransformToXml.Separator);
                try
                {
                    // The array-and-index overload leaves indexing to AddOptionalTag. Unlike the
                    // string-overload calls elsewhere, campos[25] is not read here, so a shorter
                    // record does not raise IndexOutOfRangeException at this line.
                    AddOptionalTag("tpPagAnt", campos, tpPagAnt, sb);
                }
                catch (IndexOutOfRangeException e)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoIde, "<ide>", "", "Faltou campos necessários", e.Message));
                }
                catch (Exception e)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoIde, "<ide>", "", "Erro não identificado", e.Message));
                }
            }
        }
    }
}
