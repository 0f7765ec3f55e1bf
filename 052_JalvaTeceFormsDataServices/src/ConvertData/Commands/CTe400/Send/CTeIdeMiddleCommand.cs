/*
 * Adds the optional tpPagAnt element to the ide group from the first line of the record. It reads
 * position 31, one past the last index CTeIdeHeaderCommand reads, and writes no group tags itself.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeIdeMiddleCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private static readonly int tpPagAnt = 31;

        public CTeIdeMiddleCommand(string data) : base(data)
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
                    // This overload receives the whole array and the index instead of v[31], so
                    // this line does no indexing itself. Whether a line with 31 or fewer fields
                    // raises depends on that overload.
                    AddOptionalTag("tpPagAnt", v, tpPagAnt, sb);
                }
                catch (IndexOutOfRangeException err)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoIde, "<ide>", "", "Faltou campos necessários", err.Message));
                }
                catch (Exception erro)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoIde, "<ide>", "", "Erro não identificado", erro.Message));
                }
            }
        }
    }
}
