/*
 * Writes the optional email field and then appends </toma> in finally, so the tag is closed even
 * when reading the field fails. Only the first line of Data is read, and errors are recorded under
 * ConhecimentoToma with the "<toma>" group.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeTomaFooterCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly int email = 8;

        public CTeTomaFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                var lineHeader = reader.ReadLine().Split(Separator);

                try
                {
                    // Position 8 is passed as the array and index rather than lineHeader[email],
                    // so this method does not index the array itself.
                    AddOptionalTag("email", lineHeader, email, sb);
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoToma, "<toma>", "", "Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoToma, "<toma>", "", "Problema não identificado", e.Message));
                }
                finally
                {
                    sb.Append("</toma>");
                }
            }
        }
    }
}
