/*
 * Writes the dhCont and xJust tags into the open ide group from fields 1 and 2 of the record,
 * adding no group tags of its own. Only the first line of Data is parsed, and failures are
 * reported to the engine against the ide group rather than thrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeIdeContingencyCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly int dhCont = 1;
        private static readonly int xJust = 2;
        public CTeIdeContingencyCommand(string data)
            : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                // ReadLine returns text only up to the first line break, so any further lines in
                // Data are ignored. This line sits outside try, so exceptions raised here are not
                // handled by the catches below.
                string[] campos = reader.ReadLine().Split(AbstractTransformToXml.Separator);
                try
                {
                    // Both tags are required. A record with two fields writes dhCont and then
                    // reports missing fields at xJust.
                    AddTag("dhCont", campos[dhCont], sb, ConhecimentoIdeContingency, "<ide>");
                    AddTag("xJust ", campos[xJust], sb, ConhecimentoIdeContingency, "<ide>");
                }
                catch (IndexOutOfRangeException e)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoIdeContingency, "<ide>", "", "Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoIdeContingency, "<ide>", "", "Problema não identificado", e.Message));
                }
            }
        }
    }
}
