/*
 * Wraps a CNPJ or CPF from field 1 in an autXML element and chooses by length: more than 11
 * characters, as with a 14-digit value, gives CNPJ, and 11 or fewer gives CPF. Only the first line
 * of the record text is split. The opening tag is appended before the try and the closing tag in
 * finally, so autXML is closed even when the field is missing.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    public class CTeOSInfCTeAutXMLCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        static readonly int cnpj_cpf = 1;

        public CTeOSInfCTeAutXMLCommand(String data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(this.Data))
            {
                sb.Append("<autXML>");
                // An empty record makes ReadLine return null; the Split call then throws outside
                // the try, after <autXML> has already been appended.
                var line = reader.ReadLine().Split(Separator);

                try
                {
                    if (line[cnpj_cpf].Length > 11)
                    {
                        AddTag("CNPJ", line[cnpj_cpf], sb, ConhecimentoAutXml, "<autXML>");
                    }
                    else
                    {
                        AddTag("CPF", line[cnpj_cpf], sb, ConhecimentoAutXml, "<autXML>");
                    }

                }
                catch (IndexOutOfRangeException ioex)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoAutXml, "<autXML>", "", "Falta Campos", ioex.Message));
                }
                catch (Exception ex)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoAutXml, "<autXML>", "", "Problema não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</autXML>");
                }
            }
        }
}
}
