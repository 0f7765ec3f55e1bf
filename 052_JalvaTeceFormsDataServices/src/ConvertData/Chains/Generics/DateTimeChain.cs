/*
 * Checks the first value of a line as a date and time in the form "AAAA-MM-DDThh:mm:ss", splitting
 * it at 'T'. The date part must be eight digits with dashes at positions 4 and 7 and lie between
 * _minDate and _maxDate. The time part must be digits with colons at positions 2 and 5. Both parts
 * together must then parse as a DateTime. Any failure adds one error carrying the caught
 * exception, if there is one, and the next chain runs in either case.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Generics
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using System;
    using System.Collections.Generic;
    /// <summary>
    /// Classe de verificação para números de data e hora no formato: AAAA-MM-DDThh:mm:ss
    /// </summary>
    public class DateTimeChain : AbstractVerifyChain, IVerifyChain
    {
        /// <summary>
        /// Index of the date part in the array returned by splitting at 'T'.
        /// </summary>
        private static readonly int _date = 0;
        /// <summary>
        /// Index of the time part in the same split array.
        /// </summary>
        private static readonly int _time = 1;

        /// <summary>
        /// Holds the exception from a failed parse or index so it can be attached to the error
        /// reported below.
        /// </summary>
        private Exception _exception;
        /// <summary>
        /// Inclusive bounds, together with _maxDate, that the parsed date part must fall within.
        /// </summary>
        private DateTime _minDate = new DateTime(2000, 1, 1);
        private DateTime _maxDate = new DateTime(2099, 12, 31);


        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="DateTimeChain"/>.
        /// </summary>
        /// <param name="next">Objeto para encadeamento de validações.</param>
        /// <param name="id">Valor que identifica a regra (RTC).</param>
        /// <param name="grupo">Grupo que pertence determinada regra (ExemploExcel, ...).</param>
        /// <param name="tag">Valor que identifica um campo da arquivo.</param>
        /// <param name="empty">Indica se o determinado campo permite ser nulo ou vazio.</param>
        public DateTimeChain(IVerifyChain next, string id, string grupo, string tag, bool empty)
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
                // An empty list throws ArgumentOutOfRangeException here, and the outer catch
                // handles it according to Empty.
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
                    // Without a 'T' the value is invalid and no splitting is attempted.
                    if (transformChar.IndexOf("T") < 0)
                    {
                        isTrue = false;
                    }
                    else
                    {
                        try
                        {
                            // A value containing a 'T' always splits into at least two parts, so
                            // both indexes below exist. A second 'T' gives three parts and fails
                            // the length check.
                            string[] datetime = transformChar.Split('T');

                            string date = datetime[_date];
                            string time = datetime[_time];

                            if (datetime.Length == 2)
                            {
                                if (string.IsNullOrEmpty(date))
                                {
                                    isTrue = false;
                                }
                                else
                                {
                                    // Removing the dashes must leave exactly 8 characters.
                                    // "2024-05-17" becomes "20240517" and passes, while
                                    // "2024-5-17" leaves 7 and fails.
                                    char[] charToIterate = date.Replace("-", string.Empty).ToCharArray();
                                    if (charToIterate.Length == 8)
                                    {
                                        foreach (char c in charToIterate)
                                        {
                                            if (!char.IsDigit(c))
                                            {
                                                isTrue = false;
                                            }
                                        }
                                        if (date[4] != '-' || date[7] != '-')
                                        {
                                            isTrue = false;
                                        }
                                        // Convert.ToDateTime throws on dates that do not exist,
                                        // such as "2024-02-30", and the inner catch turns that
                                        // into an error.
                                        if (Convert.ToDateTime(date) < _minDate)
                                        {
                                            isTrue = false;
                                        }
                                        if (Convert.ToDateTime(date) > _maxDate)
                                        {
                                            isTrue = false;
                                        }
                                    }
                                    else
                                    {
                                        isTrue = false;
                                    }
                                }

                                if (string.IsNullOrEmpty(time))
                                {
                                    isTrue = false;
                                }
                                else
                                {
                                    // The time part has no length check. A part shorter than six
                                    // characters, such as "12:3", throws at the indexer below, and
                                    // the inner catch marks it invalid.
                                    char[] charToIterate = time.Replace(":", string.Empty).ToCharArray();
                                    foreach (char c in charToIterate)
                                    {
                                        if (!char.IsDigit(c))
                                        {
                                            isTrue = false;
                                        }
                                    }

                                    if (time[2] != ':' || time[5] != ':')
                                    {
                                        isTrue = false;
                                    }
                                }
                            }
                            else
                            {
                                isTrue = false;
                            }
                            // The merged parse rejects values that pass the character checks but
                            // are not a real time, such as "25:00:00". Its result is not used
                            // otherwise.
                            var dateTimeMerge = Convert.ToDateTime(date + " " + time);
                        }
                        catch (Exception ex)
                        {
                            // Any exception inside this block, including a bad index, becomes a
                            // validation error instead of reaching the generic outer catch.
                            isTrue = false;
                            _exception = ex;
                        }
                    }
                }

                if (!isTrue)
                {
                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgDateTime, transformChar), _exception));
                }

                // Runs after an error too, so later chains can still report on the same line.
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
                // Only exceptions raised outside the inner try reach here, and in that case the
                // next chain is not run.
                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgProblemUnidentified), ex.Message));
            }
        }
    }
}
