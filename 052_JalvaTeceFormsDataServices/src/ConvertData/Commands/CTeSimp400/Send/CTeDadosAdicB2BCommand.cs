/*
 * Writes one B2B element for the current record into the shared builder: the record is split on
 * Separator, field 1 may become a Type attribute through AddAttributes, and field 2 becomes the
 * element's content. The closing tag is written in a finally block, so the element is closed even
 * when reading field 2 fails and an error goes to the engine.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System.IO;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeDadosAdicB2BCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Field positions after splitting; index 0 is not read here.
        /// </summary>
        private static readonly int nType = 1;
        private static readonly int nValue = 2; 

        public CTeDadosAdicB2BCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(this.Data))
            {
                sr.ReadLine();

                string[] dados = Data.Split(Separator);

                // Two or more fields with a nonempty field 1 take the attribute path; fields ["R",
                // "", "abc"] give "<B2B>abc</B2B>".
                if (dados.Length <= nType || String.IsNullOrEmpty(dados[nType]))
                {
                    sb.Append("<B2B>");
                }
                else
                {
                    AddAttributes("B2B", "Type", dados[nType], sb, AbstractTransformToXmlCTeSimp400.DadosAdicB2B);
                }

                try
                {
                    // A record with only two fields throws here; the catch records the error and
                    // the finally still closes the element.
                    sb.Append(dados[nValue]);
                }
                catch (IndexOutOfRangeException up)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTeSimp400.DadosAdicB2B, "<dadosAdic>", "", "Faltou campos necessários", up.Message));
                }
                catch (Exception e)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTeSimp400.DadosAdicB2B, "<dadosAdic>", "", "Erro não identificado", e.Message));
                }
                finally
                {
                    sb.Append("</B2B>");
                }
            }
        }

    }
}
