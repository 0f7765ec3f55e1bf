/*
 * Opens the dest element and writes the identifying fields from columns 1 to 5: CNPJ or CPF
 * (chosen by the length of column 1), IE, xNome, fone and ISUF. Required values go through AddTag
 * with the dest section for error reporting, and optional ones go through AddOptionalTag. Failures
 * are recorded rather than thrown, and dest is left open for CTeDestFooterCommand to close.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeDestHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        #region Attributes
        //colunas por ordem separadas por ";"
        private static readonly int cnpj_cpf = 1;
        private static readonly int IE = 2;
        private static readonly int xNome = 3;
        private static readonly int fone = 4;
        private static readonly int ISUF = 5;
        #endregion

        public CTeDestHeaderCommand(string data) : base(data)
        {
        }

        #region Methods
        public void Execute(StringBuilder sb)
        {
            var campos = Data.Split(Separator);
            try
            {
                
                // Appended before any column is read, so the footer's closing tag has its opening
                // partner even when the record is short.
                sb.Append("<dest>");
                
                // A value longer than 11 characters, or an empty one, selects CNPJ: 14 digits give
                // CNPJ, 11 digits give CPF, and an empty column goes to AddTagEmpty under CNPJ.
                if (campos[cnpj_cpf].Length > 11 || campos[cnpj_cpf].Length == 0)
                    AddTagEmpty("CNPJ", campos[cnpj_cpf], sb);
                else
                {           
                    AddTag("CPF", campos[cnpj_cpf], sb, ConhecimentoDest, "<dest>");
                }
                
                AddOptionalTag("IE", campos[IE], sb);

                AddTag("xNome", campos[xNome], sb, ConhecimentoDest, "<dest>");

                AddOptionalTag("fone", campos[fone], sb);

                AddOptionalTag("ISUF", campos[ISUF], sb);
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoDest, "<dest>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoDest, "<dest>", "", "Problema não identificado", e.Message));
            }
        }
        #endregion
    }
}
