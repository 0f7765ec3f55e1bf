/*
 * Opens the detCont element and writes nCont from field 1 of the first line of Data, split on
 * Separator. The element is deliberately left open so later commands can append inside it, and the
 * detCont footer command closes it.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormAquavDetContHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private static readonly int nCont = 1;

        public CTeInfCTeNormAquavDetContHeaderCommand(string data)
            : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader strReader = new StringReader(Data))
            {
                sb.Append("<detCont>");

                string[] lineSplit = strReader.ReadLine().Split(Separator);
                try
                {
                    // A line with a single field throws here at index 1. The opening detCont tag
                    // is already in sb, and the error goes to Engine.CreateError.
                    AddTag("nCont", lineSplit[nCont], sb, ConhecimentoAquavDetCont, "<nCont>");
                }
                catch (IndexOutOfRangeException error)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAquavDetCont, "<nCont>", "", "Falta Campos", error.Message));
                }
                catch (Exception error)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAquavDetCont, "<nCont>", "", "Problema não identificado", error.Message));
                }
            }
        }
    }
}
