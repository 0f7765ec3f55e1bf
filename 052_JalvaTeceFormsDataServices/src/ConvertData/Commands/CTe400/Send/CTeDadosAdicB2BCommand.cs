/*
 * Writes a B2B element whose content is field 2 of the record, appended as is rather than through
 * AddTag. A non-empty field 1 becomes the Type attribute via AddAttributes; otherwise a bare start
 * tag is written. The start tag written here is what CTeDadosAdicB2BFileTypeCommand later searches
 * for.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeDadosAdicB2BCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        // Indices das propriedade
        private static readonly int nType = 1;
        private static readonly int nValue = 2;

        public CTeDadosAdicB2BCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var st = new StringReader(Data))
            {
                st.ReadLine();

                var _tagsData = Data.Split(Separator);

                // The length test keeps a missing field 1 from throwing outside the try block.
                if (_tagsData.Length <= nType || string.IsNullOrEmpty(_tagsData[nType]))
                    sb.Append("<B2B>");
                else
                    AddAttributes("B2B", "Type", _tagsData[nType], sb, AbstractTransformToXmlCTe400.DadosAdicB2B);

                try
                {
                    // Field 2 goes into the output without escaping.
                    sb.Append(_tagsData[nValue]);
                }
                catch (IndexOutOfRangeException iEx)
                {
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTe400.DadosAdicB2B, "<dadosAdic>", "", "Faltou campos necessários", iEx.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTe400.DadosAdicB2B, "<dadosAdic>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    // Runs whether or not field 2 exists. Example: a one-field record gives
                    // "<B2B>", field 2 throws and is logged, and the output is still
                    // "<B2B></B2B>".
                    sb.Append("</B2B>");
                }
            }
        }
    }
}
