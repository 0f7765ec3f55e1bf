/*
 * Writes an autXML element holding either a CNPJ or a CPF, taken from field 1 of the first line of
 * Data only. The opening tag is appended before parsing and the closing tag in a finally block.
 * Once parsing starts, the element is closed even on error, and it stays empty when field 1 is
 * missing.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
   public class CTeOSInfCTeAutXMLCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        static readonly int cnpj_cpf = 1;

        public CTeOSInfCTeAutXMLCommand(string data) : base(data)
        {
            
        }

        public void Execute( StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                sb.Append("<autXML>");
                var head = reader.ReadLine().Split(Separator);
                try
                {
                    // The choice rests on length alone: 14 characters, as in an unformatted CNPJ,
                    // go to CNPJ, while 11 go to CPF. Any punctuation counts toward the length.
                    if (head[cnpj_cpf].Length > 11)
                    {
                        AddTag("CNPJ", head[cnpj_cpf], sb, ConhecimentoAutXml, "<autXML>");
                    }
                    else
                    {
                        AddTag("CPF", head[cnpj_cpf], sb, ConhecimentoAutXml, "<autXML>");
                    }
                }
                catch (IndexOutOfRangeException ioore)
                {
                    Engine.CreateError(new TransformEngines.TransformError(NumberLine, ConhecimentoAutXml, "<autXML>", "", "Falta Campos", ioore.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformEngines.TransformError(NumberLine, ConhecimentoAutXml, "<autXML>", "", "Problema não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</autXML>");
                }
            }
        }
    }
}
