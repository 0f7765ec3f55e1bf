namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Generics
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using System;
    using System.Collections.Generic;
    /// <summary>
    /// Classe de verificação para números de data no formato de 6 caracteres numéricos: YYYY-MM.
    /// </summary>
    public class DateAAAAMMChain : AbstractVerifyChain, IVerifyChain
    {
        /// <summary>
        /// Expected form is "YYYY-MM", 7 characters with the dash at index 4, e.g. "2024-03".
        /// </summary>
        private const int ExpectedLength = 7;

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="DateAAAAMMChain"/>.
        /// </summary>
        /// <param name="next">Objeto para encadeamento de validações.</param>
        /// <param name="id">Valor que identifica a regra (RTC).</param>
        /// <param name="grupo">Grupo que pertence determinada regra (ExemploExcel, ...).</param>
        /// <param name="tag">Valor que identifica um campo da arquivo.</param>
        /// <param name="empty">Indica se o determinado campo permite ser nulo ou vazio.</param>
        public DateAAAAMMChain(IVerifyChain next, string id, string grupo, string tag, bool empty)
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
                    if (transformChar.Length != ExpectedLength)
                    {
                        isTrue = false;
                    }
                    else if (transformChar[4] != '-')
                    {
                        isTrue = false;
                    }
                    else
                    {
                        // The year only has to parse as an int, so "-001-05" or " 202-05" would
                        // pass this test.
                        if (!int.TryParse(transformChar.Substring(0, 4), out _))
                        {
                            isTrue = false;
                        }
                        else
                        {
                            // The month must parse and lie in 1..12, so "2024-00" and "2024-13"
                            // fail.
                            if (!int.TryParse(transformChar.Substring(5, 2), out var month) || (month < 1 || month > 12))
                            {
                                isTrue = false;
                            }
                        }
                    }

                }
                if (!isTrue)
                {
                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgDateYearFoursMonths, transformChar)));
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
