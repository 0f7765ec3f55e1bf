/*
 * Writes the B2B element of the additional-data block from one separated line. Field 1, when
 * present and non-empty, becomes a Type attribute on the opening tag, and field 2 becomes the
 * element's content. The closing tag is written in a finally block, so the element is closed even
 * when field 2 is missing.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
   public class CTeOSDadosAdicB2BCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        /// <summary>
        /// Field positions after splitting Data on Separator; position 0 is not read here.
        /// </summary>
        static readonly int nType = 1;
        static readonly int nValue = 2;

        public CTeOSDadosAdicB2BCommand(string data) : base(data)
        {
            
        }

        public void Execute( StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                reader.ReadLine();
                var str = Data.Split(Separator);
                // Field 1 is read outside the try; a line without it writes B2B without Type and
                // the missing field 2 is reported below.
                if (str.Length <= nType || string.IsNullOrEmpty(str[nType]))
                {
                    sb.Append("<B2B>");
                }
                else
                {
                    AddAttributes("B2B", "Type", str[nType], sb, DadosAdicB2B);
                }
                
                try
                {
                    // Field 2 is appended verbatim as the element body. Example: a line that
                    // splits into two fields, the second empty, yields "<B2B>". This index then
                    // throws, an error is recorded, and the finally block still produces
                    // "<B2B></B2B>".
                    sb.Append(str[nValue]);
                }
                catch (IndexOutOfRangeException ioore)
                {
                    Engine.CreateError(new TransformError(NumberLine, DadosAdicB2B, "<dadosAdic>", "", "Faltou campos necessários", ioore.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, DadosAdicB2B, "<dadosAdic>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</B2B>");
                }
            }
        }
    }
}
