namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Generics
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using System;
    using System.Collections.Generic;
    /// <summary>
    /// Classe de verificação para números de data no formato de 4 caracteres numéricos: AAMM.
    /// </summary>
    public class DateAAMMChain : AbstractVerifyChain, IVerifyChain
    {
        /// <summary>
        /// Expected form is "AAMM", 4 digits, e.g. "2403" for March of a two-digit year.
        /// </summary>
        private int _aamm = 4;

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="DateAAMMChain"/>.
        /// </summary>
        /// <param name="next">Objeto para encadeamento de validações.</param>
        /// <param name="id">Valor que identifica a regra (RTC).</param>
        /// <param name="grupo">Grupo que pertence determinada regra (ExemploExcel, ...).</param>
        /// <param name="tag">Valor que identifica um campo da arquivo.</param>
        /// <param name="empty">Indica se o determinado campo permite ser nulo ou vazio.</param>
        public DateAAMMChain(IVerifyChain next, string id, string grupo, string tag, bool empty)
                  : base(next, id, grupo, tag, empty)
        {
        }

        /// <summary>
        /// Método utilizado para verificar um campo com a regra.
        /// </summary>
        /// <param name="line">Valores de uma linha que serão inseridos em um node do xml.</param>
        /// <param name="command">Objeto <see cref="ITransformToXmlCommand"/> comando para a execução dos chains.</param>
        public void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                string transformChar = line[0];
                bool isTrue = true;

                if (string.IsNullOrEmpty(transformChar))
                {
                    if (!Empty)
                    {
                        isTrue = false;
                    }
                }
                else
                {
                    char[] charArray = transformChar.ToCharArray();
                    foreach (char c in charArray)
                    {
                        if (!char.IsDigit(c))
                        {
                            isTrue = false;
                        }
                    }
                    // Length is checked only after all characters are digits, so charArray[2] and
                    // [3] exist below.
                    if (isTrue)
                    {
                        if (transformChar.Length != _aamm)
                        {
                            isTrue = false;
                        }
                        if (isTrue)
                        {
                            // Month is read from positions 2 and 3; "00" is not rejected, only
                            // values above 12.
                            if (Convert.ToInt16(Convert.ToString(charArray[2]) + Convert.ToString(charArray[3])) > 12)
                            {
                                isTrue = false;
                            }
                        }
                    }

                }
                if (!isTrue)
                {
                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgDateYearsMonths, transformChar)));
                }

                ExecuteNextChain(line, command);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                if (!Empty)
                {
                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgFieldMissed), ex.Message));
                }
                else
                {
                    ExecuteNextChain(line, command);
                }
            }
            catch (Exception ex)
            {
                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgProblemUnidentified), ex.Message));
            }
        }
    }
}
