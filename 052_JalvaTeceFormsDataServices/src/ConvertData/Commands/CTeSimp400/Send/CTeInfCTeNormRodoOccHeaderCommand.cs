/*
 * Opens the <occ> element and writes serie, nOcc and dEmi from fields 1 to 3 of the first line of
 * Data. The element stays open for later children until CTeInfCTeNormRodoOccFooterCommand appends
 * </occ>. serie goes through AddOptionalTag, and the other two go through AddTag with
 * ConhecimentoRodoOcc and "<occ>", the same pair used for the error entries.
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
    public class CTeInfCTeNormRodoOccHeaderCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly int serie = 1;
        private static readonly int nOcc = 2;
        private static readonly int dEmi = 3;

        public CTeInfCTeNormRodoOccHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                sb.Append("<occ>");

                var lineHeader = reader.ReadLine().Split(Separator);

                try
                {
                    // The optional serie column is still indexed here. A line with only one field
                    // therefore fails on this first call and records "Falta Campos", with nothing
                    // but <occ> written.
                    AddOptionalTag("serie", lineHeader[serie], sb);
                    AddTag("nOcc", lineHeader[nOcc], sb, ConhecimentoRodoOcc, "<occ>");
                    AddTag("dEmi", lineHeader[dEmi], sb, ConhecimentoRodoOcc, "<occ>");
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoRodoOcc, "<occ>", "", "Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoRodoOcc, "<occ>", "", "Problema não identificado", e.Message));
                }
            }
        }
    }
}
