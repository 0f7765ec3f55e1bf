/*
 * Maps one delimited line to an entry in the additional-data section. Data is split on the
 * inherited Separator, field 1 gives the tag name and field 2 its value, and both go to AddTag
 * with the DadosAdicObs section and "<dadosAdic>" as parent. Failures are passed to
 * Engine.CreateError with NumberLine and are not rethrown, so the caller goes on to later lines.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    public class CTeOSDadosAdicObsDadosAdicCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions in the split line; index 0 is not read by this command.
        /// </summary>
        private static readonly int nType = 1;
        private static readonly int nValue = 2;


        public CTeOSDadosAdicObsDadosAdicCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var stringReader = new StringReader(Data))
            {
                stringReader.ReadLine(); stringReader.ReadLine();
                var linha = Data.Split(Separator);
                try
                {
                    AddTag(linha[nType], linha[nValue], sb, DadosAdicObs, "<dadosAdic>");
                }
                catch (IndexOutOfRangeException e)
                {
                    // Reached when the line splits into fewer than three parts: a line with one
                    // separator gives indices 0 and 1, so linha[2] throws.
                    Engine.CreateError(new TransformError(NumberLine, DadosAdicObs, "<dadosAdic>", "", "Faltou campos necessários", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, DadosAdicObs, "<dadosAdic>", "", "Erro não identificado", e.Message));
                }
            }
        }
    }
}
