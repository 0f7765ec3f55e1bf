/*
 * Appends the next three children of the open <aquav> element, nViag, direc and irin, from fields
 * 4 to 6 of the first line of Data. It writes no opening or closing tag of its own, so it must run
 * after CTeInfCTeNormAquavHeaderCommand and before CTeInfCTeNormAquavFooterCommand. Errors are
 * recorded under ConhecimentoAquav with the "<aquav>" group.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using static JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp.AbstractTransformToXmlCTeSimp400;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeInfCTeNormAquavMiddleCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly int nViag = 4;
        private static readonly int direc = 5;
        private static readonly int irin = 6;

        public CTeInfCTeNormAquavMiddleCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                var lineHeader = reader.ReadLine().Split(Separator);

                try
                {
                    // lineHeader[nViag] is indexed before AddOptionalTag is called. So even though
                    // nViag is optional, the line needs at least five fields, or the
                    // IndexOutOfRangeException handler records "Falta Campos".
                    AddOptionalTag("nViag", lineHeader[nViag], sb);
                    AddTag("direc", lineHeader[direc], sb, ConhecimentoAquav, "<aquav>");
                    AddTag("irin", lineHeader[irin], sb, ConhecimentoAquav, "<aquav>");
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAquav, "<aquav>", "", "Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAquav, "<aquav>", "", "Problema não identificado", e.Message));
                }
            }
        }
    }
}
