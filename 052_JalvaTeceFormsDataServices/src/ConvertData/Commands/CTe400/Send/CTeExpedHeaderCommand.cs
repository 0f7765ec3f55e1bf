/*
 * Opens the exped element and writes its identification from the first line of Data: CNPJ or CPF
 * (picked by the length of column 1), optional IE, required xNome and optional fone. The second
 * line is read and discarded, and the element stays open for CTeExpedFooterCommand to close.
 * Missing columns and other failures are recorded under exped instead of being thrown.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeExpedHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        #region Attributes
        //colunas por ordem separadas por ";"
        private static readonly int CNPJ_CPF = 1;
        private static readonly int IE = 2;
        private static readonly int xNome = 3;
        private static readonly int fone = 4;
        #endregion

        public CTeExpedHeaderCommand(string data) : base(data) { }

        #region Methods
        public void Execute(StringBuilder sb)
        {
            using (var r = new StringReader(Data))
            {
                
                // Written before the input is read, so the footer's close tag has a partner even
                // if splitting or a column lookup fails.
                sb.Append("<exped>");
                var campos_1 = r.ReadLine();
                r.ReadLine();
                string[] campos = campos_1.Split(Separator);

                try
                {
                    // A 14-digit value or an empty column takes the CNPJ path through AddTagEmpty,
                    // while an 11-digit value is written as CPF by AddTag.
                    if (campos[CNPJ_CPF].Length > 11 || campos[CNPJ_CPF].Length == 0)
                    {
                        AddTagEmpty("CNPJ", campos[CNPJ_CPF], sb);
                    }
                    else
                    {
                        AddTag("CPF", campos[CNPJ_CPF], sb, ConhecimentoExped, "<exped>");
                    }

                    AddOptionalTag("IE", campos[IE], sb);
                    
                    AddTag("xNome", campos[xNome], sb, ConhecimentoExped, "<exped>");

                    AddOptionalTag("fone", campos[fone], sb);
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoExped, "<exped>", "", "Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoExped, "<exped>", "", "Problema não identificado", e.Message));
                }
            }
        }
        #endregion
    }
}
