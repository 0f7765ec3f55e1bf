/*
 * Writes a B2B element whose optional Type attribute comes from field 1 and whose content is field
 * 2. The opening tag is chosen before the try. The closing tag is written in a finally block, so
 * once the try is reached the element is closed even when the content is missing and an error is
 * logged. CTeDadosAdicB2BFileTypeCommand later looks for these opening tags in the buffer.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeDadosAdicB2BCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        static readonly int nType = 1;
        static readonly int nValue = 2;

        public CTeDadosAdicB2BCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                string line = reader.ReadLine();
                var dadosarray = Data.Split(Separator);
                // These reads sit outside the try; a record with no second field takes the bare tag
                // and the missing value is reported below.
                if (dadosarray.Length <= nType || string.IsNullOrEmpty(dadosarray[nType]))
                {
                    sb.Append("<B2B>");
                }
                else
                {
                    AddAttributes("B2B", "Type", dadosarray[nType], sb, DadosAdicB2B);
                }
                try
                {
                    // Field 2 is appended directly rather than through AddTag, so it becomes the
                    // element's text exactly as it appears in the record.
                    sb.Append(dadosarray[nValue]);
                }
                catch (IndexOutOfRangeException ex)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, DadosAdicB2B, "<dadosAdic>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, DadosAdicB2B, "<dadosAdic>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    // Example: fields [id, PDF] open the element with a Type attribute. The
                    // missing field 2 is logged, and this line still closes the element.
                    sb.Append("</B2B>");
                }
            }
        }
    }
}
