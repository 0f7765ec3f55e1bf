/*
 * Writes the contingency fields inside ide and closes the element. The contingency command reads
 * the first line of its Data and appends fields 1 and 2 as the required dhCont and xJust tags. The
 * footer appends the closing ide tag and ignores its data.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeIdeContingencyCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        private static readonly int dhCont = 1;
        private static readonly int xJust = 2;

        public CTeIdeContingencyCommand(string data) : base(data)
        { }

        public void Execute(StringBuilder sb)
        {
            using var strRd = new StringReader(Data);
            string str = strRd.ReadLine();
            var array = str.Split(Separator);
            try
            {
                // If field 2 is missing, dhCont has already been appended when the exception is
                // caught, leaving the pair incomplete.
                AddTag("dhCont", array[dhCont], sb, ConhecimentoIdeContingency, "<ide>");
                AddTag("xJust ", array[xJust], sb, ConhecimentoIdeContingency, "<ide>");
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoIdeToma4, "<ide>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoIdeToma4, "<ide>", "", "Problema não identificado", e.Message));
            }
        }
    }

    public class CTeIdeFooterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeIdeFooterCommand(string data) : base(data)
        { }

        public void Execute(StringBuilder sb)
        {
            // Appends only the closing tag; Data is ignored.
            sb.Append("</ide>");
        }
    }
}
