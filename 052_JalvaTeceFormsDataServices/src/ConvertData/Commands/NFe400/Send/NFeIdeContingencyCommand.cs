/*
 * Adds dhCont and xJust to the ide element by inserting them after the last closing verProc tag
 * already in sb, instead of appending at the end. Both fields are required. If one is missing, the
 * engine gets an error and nothing is inserted.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeIdeContingencyCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int dhCont = 1;
        private static readonly int xJust = 2;
        public NFeIdeContingencyCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] c = Data.Split(Separator);

            try
            {
                const string verProcFooter = "</verProc>";
                // This is the position just past the marker: when the marker starts at 500, index
                // is 500 + 10 = 510.
                int index = sb.ToString().LastIndexOf(verProcFooter) + verProcFooter.Length;

                // The two tags are built in a separate builder so they go in as one block at a
                // single offset.
                StringBuilder contingency = new StringBuilder();
                AddTag("dhCont", c[dhCont], contingency, NotaIdeContingency, "<ide>");
                AddTag("xJust", c[xJust], contingency, NotaIdeContingency, "<ide>");

                sb = sb.Insert(index, contingency);
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaIdeContingency, "<ide>", "", "Faltou campos necessários", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaIdeContingency, "<ide>", "", "Erro não identificado", ex.Message));
            }
        }
    }
}
