namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Generics
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using System;
    using System.Collections.Generic;
    /// <summary>
    /// Classe de verificação para números de data no formato: AAAA-MM-DD.
    /// </summary>
    public class DateChain : AbstractVerifyChain, IVerifyChain
    {
        private Exception _exception;
        /// <summary>
        /// Accepted dates lie between 2000-01-01 and 2099-12-31 inclusive.
        /// </summary>
        private DateTime _minDate = new DateTime(2000, 1, 1);
        private DateTime _maxDate = new DateTime(2099, 12, 31);


        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="DateChain"/>.
        /// </summary>
        /// <param name="next">Objeto para encadeamento de validações.</param>
        /// <param name="id">Valor que identifica a regra (RTC).</param>
        /// <param name="grupo">Grupo que pertence determinada regra (ExemploExcel, ...).</param>
        /// <param name="tag">Valor que identifica um campo da arquivo.</param>
        /// <param name="empty">Indica se o determinado campo permite ser nulo ou vazio.</param>
        public DateChain(IVerifyChain next, string id, string grupo, string tag, bool empty)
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

                // In this class true means an error was found, the opposite of the other chains.
                bool isTrue = false;

                if (string.IsNullOrEmpty(transformChar))
                {
                    if (!Empty)
                    {
                        isTrue = true;
                    }
                }
                else
                {
                    // After removing dashes there must be 8 digits, and the dashes must sit at
                    // indexes 4 and 7, e.g. "2024-03-15".
                    char[] charToIterate = transformChar.Replace("-", string.Empty).ToCharArray();
                    try
                    {
                        if (charToIterate.Length == 8)
                        {
                            foreach (char c in charToIterate)
                            {
                                if (!char.IsDigit(c))
                                {
                                    isTrue = true;
                                }
                            }
                            if (transformChar[4] != '-' || transformChar[7] != '-')
                            {
                                isTrue = true;
                            }
                            // Convert.ToDateTime uses the current culture; an impossible date such
                            // as "2024-02-30" throws and is caught below as an error.
                            if (Convert.ToDateTime(transformChar) < _minDate)
                            {
                                isTrue = true;
                            }
                            if (Convert.ToDateTime(transformChar) > _maxDate)
                            {
                                isTrue = true;
                            }
                        }
                        else
                        {
                            isTrue = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        isTrue = true;
                        // The exception is kept in a field and is not cleared, so a later line's
                        // error may carry an earlier line's exception.
                        _exception = ex;
                    }
                }

                if (isTrue)
                {
                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgDate, transformChar), _exception));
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
