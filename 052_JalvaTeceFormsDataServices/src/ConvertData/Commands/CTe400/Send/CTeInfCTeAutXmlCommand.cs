/*
 * Writes one <autXML> element holding either a CNPJ or a CPF, taken from field 1 of the first line
 * of Data. Any later lines in Data are not read. The tag name is chosen by the value's length, and
 * the value goes through AddTag with ConhecimentoRem and the <autXML> context, which is also the
 * code under which errors are reported.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeAutXmlCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Position 1 of the first line holds the document number.
        /// </summary>
        static readonly int cnpj_cpf = 1;

        public CTeInfCTeAutXmlCommand(string data) 
            : base(data)
        {
        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            using (var sr = new System.IO.StringReader(Data))
            {
                sb.Append("<autXML>");

                // Only the first line is split. This call sits outside the try, so an exception
                // here skips the catch and finally blocks below.
                string[] campos = sr.ReadLine().Split(Separator);

                try
                {
                    // A value longer than 11 characters, such as one of 14, is written as CNPJ.
                    // One of 11 characters or fewer is written as CPF, so the value's length is
                    // the only test.
                    if (campos[cnpj_cpf].Length > 11)
                        AddTag("CNPJ", campos[cnpj_cpf], sb, ConhecimentoRem, "<autXML>");
                    else
                        AddTag("CPF", campos[cnpj_cpf], sb, ConhecimentoRem, "<autXML>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine,
                                                          ConhecimentoRem, "<autXML>", "",
                                                          "Falta Campos",
                                                          ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine,
                                                          ConhecimentoRem, "<autXML>", "",
                                                          "Problema não identificado",
                                                          ex.Message));
                }
                finally
                {
                    // Once the first line has been split, the closing tag is written whether or
                    // not the CNPJ or CPF tag succeeded, so a logged error still leaves a closed
                    // <autXML>.
                    sb.Append("</autXML>");
                }
            }
        }
        #endregion
    }
}
