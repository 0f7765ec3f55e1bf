/*
 * Writes the B2B element of the additional-data block from one delimited record: field 1 becomes
 * the Type attribute when present, and field 2 is copied into the element's content as is. The
 * closing </B2B> is appended in a finally block, so the element is closed even when field 2 is
 * missing and the error goes to the engine.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    public class CTeOSDadosAdicB2BCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        /// <summary>
        /// Field indexes into the split record; index 0 is not read here.
        /// </summary>
        static readonly int nType = 1;
        static readonly int nValue = 2;

        public CTeOSDadosAdicB2BCommand(String data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(this.Data))
            {
                reader.ReadLine();

                var line = this.Data.Split(Separator);

                // Field 1 is read outside the try; a line with only one field writes B2B without
                // Type and the missing field 2 is reported below.
                if (line.Length <= nType || String.IsNullOrEmpty(line[nType]))
                {
                    sb.Append("<B2B>");
                }
                else
                {
                    AddAttributes("B2B", "Type", line[nType], sb, DadosAdicB2B);                    
                }

                try
                {
                    // Field 2 is appended without any escaping; for fields [id, "A", "abc"] the
                    // output is whatever AddAttributes writes for B2B with Type "A", then abc,
                    // then </B2B>.
                    sb.Append(line[nValue]);
                }
                catch (IndexOutOfRangeException ioex)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, DadosAdicB2B, "<dadosAdic>", "", "Faltou campos necessários", ioex.Message));
                }
                catch (Exception ex)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, DadosAdicB2B, "<dadosAdic>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</B2B>");
                }
            }
        }
    }
}
