/*
 * Writes the contingency fields dhCont and xJust from the first line of the record, with errors
 * reported against the ide group. It appends no tags of its own, so it must run while ide is open.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeIdeContingencyCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private static readonly int dhCont = 1;
        private static readonly int xJust = 2;

        public CTeIdeContingencyCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var sr = new StringReader(Data))
            {
                // Only the first line is used. On empty Data, ReadLine returns null, and the Split
                // below, which is outside the try, throws to the caller.
                var lineTag = sr.ReadLine();

                var v = lineTag.Split(Separator);

                try
                {
                    // Field 0 is not read. A line with two fields writes dhCont and then fails at
                    // index 2.
                    AddTag("dhCont", v[dhCont], sb, ConhecimentoIdeContingency, "<ide>");
                    AddTag("xJust ", v[xJust], sb, ConhecimentoIdeContingency, "<ide>");
                }
                catch (IndexOutOfRangeException err)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoIdeContingency, "<ide>", "", "Falta Campos", err.Message));
                }
                catch (Exception erro)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoIdeContingency, "<ide>", "", "Problema não identificado", erro.Message));
                }
            }
        }
    }
}
