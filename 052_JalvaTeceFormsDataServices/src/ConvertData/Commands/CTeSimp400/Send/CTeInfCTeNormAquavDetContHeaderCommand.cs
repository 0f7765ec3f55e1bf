/*
 * Opens a <detCont> element and writes its nCont tag from the first line of the record data. The
 * element is left open, so later commands can append inside it until the footer command closes it.
 * Failures are reported to the engine rather than thrown, using "<nCont>" as the location string.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeInfCTeNormAquavDetContHeaderCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// This is a position in the split line, and index 0 is not read.
        /// </summary>
        private static readonly Int32 nCont = 1;

        public CTeInfCTeNormAquavDetContHeaderCommand(String data) : base(data)
        {
        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            using (var strReader = new StringReader(Data))
            {
                sb.Append("<detCont>");
                String[] fields = strReader.ReadLine().Split(Separator);
                try
                {
                    // If the line has a single field, fields[1] throws before anything is written
                    // inside <detCont>. The element is then left open and empty, with "Falta
                    // Campos" recorded.
                    AddTag("nCont", fields[nCont], sb, ConhecimentoAquavDetCont, "<nCont>");
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(
                        new TransformError(NumberLine, ConhecimentoAquavDetCont, "<nCont>", "", "Falta Campos",
                            e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(
                        new TransformError(NumberLine, ConhecimentoAquavDetCont, "<nCont>", "",
                            "Problema não identificado", e.Message));
                }
            }
        }

        #endregion
    }
}
