/*
 * Writes a complete <infCTeSupl> element holding one required qrCodCTe tag, taken from the first
 * line of the record data. Index and other exceptions are reported to the engine under the QR code
 * constant and the location "<infCTeSupl>". The finally closes the element in every case once the
 * try is entered.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeInfCTeSuplCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// This is a position in the split line, and index 0 is not read.
        /// </summary>
        private static readonly Int32 qrCodCTe = 1;

        public CTeInfCTeSuplCommand(String data) : base(data)
        {
        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            using (var strReader = new StringReader(Data))
            {
                sb.Append("<infCTeSupl>");
                String[] fields = strReader.ReadLine().Split(Separator);
                try
                {
                    // The tag write passes "<qrCodCTe>" as its location, while the handlers below
                    // use "<infCTeSupl>".
                    AddTag("qrCodCTe", fields[qrCodCTe], sb, ConhecimentoQrCode, "<qrCodCTe>");
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(
                        new TransformError(NumberLine, ConhecimentoQrCode, "<infCTeSupl>", "",
                            "Falta Campos",
                            e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(
                        new TransformError(NumberLine, ConhecimentoQrCode, "<infCTeSupl>", "",
                            "Problema não identificado",
                            e.Message));
                }
                finally
                {
                    // Appended after success or after either catch, keeping the element balanced.
                    sb.Append("</infCTeSupl>");
                }
            }
        }

        #endregion
    }
}
