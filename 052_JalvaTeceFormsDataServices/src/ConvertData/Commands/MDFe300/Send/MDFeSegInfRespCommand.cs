/*
 * Writes an <infResp> element with respSeg from field 1 and a tax id from field 2 of the first
 * line of the command data. The id's length decides whether it is written under a CNPJ or a CPF
 * tag.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeSegInfRespCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        private static readonly int respSeg = 1;
        private static readonly int CNPJCPF = 2;

        public MDFeSegInfRespCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader stringReader = new StringReader(Data))
            {
                sb.Append("<infResp>");
                string[] array = stringReader.ReadLine().Split(Separator);
                try
                {
                    AddTag("respSeg", array[respSeg], sb, ManifestoSegInfResp, "<infResp>");
                    string text = array[CNPJCPF];
                    // Values longer than 11 characters, and blank ones, go to CNPJ; anything of 1
                    // to 11 characters that is not all whitespace goes to CPF. For example, a
                    // 14-digit value yields CNPJ and an 11-digit value yields CPF.
                    if (text.Length > 11 || string.IsNullOrWhiteSpace(text))
                    {
                        AddOptionalTag("CNPJ", text, sb);
                    }
                    else
                    {
                        AddOptionalTag("CPF", text, sb);
                    }
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoSegInfResp, "<infResp>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex2)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoSegInfResp, "<infResp>", "", "Problema não identificado", ex2.Message));
                }
                finally
                {
                    // In finally so the element opened before the try is closed even when fields
                    // are missing.
                    sb.Append("</infResp>");
                }
            }
        }
    }
}
