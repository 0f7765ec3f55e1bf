/*
 * Checks one fixed-point decimal field taken from the head of a line of values, then passes the
 * line on to the next link of the validation chain. The value may hold only digits and at most one
 * '.', and the digit counts on each side of the point are checked against the configured total,
 * decimal and integer limits. Leading zeros in the integer part are rejected, and optional zero
 * and upper-value bounds also apply. The constructors decide which limits are active:
 * _maxIntegerDigits, _minDecimalDigits and _maxValue left at 0 impose no limit. A failure is
 * reported through command.Engine.CreateError with a template chosen by the same settings, and the
 * next link still runs afterwards.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Generics
{
    /// <summary>
    /// Classe responsável por conter as validações da chain geradas no arquivo xml
    /// </summary>
    public class NumericDecimalPlacesChain : AbstractVerifyChain, IVerifyChain
    {
        /// <summary>
        /// Número máximo
        /// </summary>
        private readonly int _max;

        /// <summary>
        /// Quantidade de casas decimais
        /// </summary>
        private readonly int _decimalPlaces;

        /// <summary>
        /// Arquivo pode ser informado como 0 (Zero)
        /// </summary>
        private readonly bool _zero;

        /// <summary>
        /// When true, the decimal part may have from _minDecimalDigits up to _decimalPlaces digits
        /// instead of exactly _decimalPlaces; it also selects the "variable" family of error
        /// messages.
        /// </summary>
        private readonly bool _variableDecimalLenght;

        /// <summary>
        /// Upper bound on the digits before the point; constructors that omit it leave it at 0,
        /// which means no limit.
        /// </summary>
        private readonly int _maxIntegerDigits;

        /// <summary>
        /// Lower bound on decimal digits, checked only in variable mode; above 0 it also switches
        /// to the "WithMinDecimal" message templates.
        /// </summary>
        private readonly int _minDecimalDigits;

        /// <summary>
        /// Largest numeric value accepted, compared after parsing with the invariant culture; 0
        /// means no upper bound.
        /// </summary>
        private readonly double _maxValue;

        /// <summary>
        /// Construtor para criar uma nova instância de <see cref="NumericDecimalPlacesChain"/>
        /// </summary>
        /// <param name="next">TransformError Próxima <see cref="IVerifyChain"/></param>
        /// <param name="id">TransformError Id</param>
        /// <param name="group">TransformError Grupo</param>
        /// <param name="tag">TransformError Tag</param>
        /// <param name="empty">TransformError Bool que avalia se o objeto é vazio</param>
        /// <param name="max">TransformError Número máximo</param>
        /// <param name="decimalPlaces">TransformError Quantidade de casa decimais</param>
        public NumericDecimalPlacesChain(IVerifyChain next, string id, string group, string tag, bool empty,int max,int decimalPlaces)
            : base(next, id, group, tag, empty)
        {
            // _max counts digits only, never the point: a value with a point may have _max digits
            // in all, but one without a point only _max - _decimalPlaces.
            _max = max;
            _decimalPlaces = decimalPlaces;
            // Zero is accepted unless a constructor that takes a zero argument receives false.
            _zero = true;
        }

        /// <summary>
        /// Without a minDecimalDigits argument the variable mode accepts any count from 1 up to
        /// _decimalPlaces decimal digits.
        /// </summary>
        public NumericDecimalPlacesChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces,bool variableDecimalLenght, int maxIntegerDigits)
            : base(next, id, group, tag, empty)
        {
            _max = max;
            _decimalPlaces = decimalPlaces;
            _zero = true;
            _variableDecimalLenght = variableDecimalLenght;
            _maxIntegerDigits = maxIntegerDigits;
        }
        
        public NumericDecimalPlacesChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces, bool variableDecimalLenght, int maxIntegerDigits,int minDecimalDigits)
            : base(next, id, group, tag, empty)
        {
            _max = max;
            _decimalPlaces = decimalPlaces;
            _zero = true;
            _variableDecimalLenght = variableDecimalLenght;
            _maxIntegerDigits = maxIntegerDigits;
            _minDecimalDigits = minDecimalDigits;
        }

        public NumericDecimalPlacesChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces, bool variableDecimalLenght, int maxIntegerDigits,int minDecimalDigits, double maxValue)
            : base(next, id, group, tag, empty)
        {
            _max = max;
            _decimalPlaces = decimalPlaces;
            _zero = true;
            _variableDecimalLenght = variableDecimalLenght;
            _maxIntegerDigits = maxIntegerDigits;
            _minDecimalDigits = minDecimalDigits;
            _maxValue = maxValue;
        }

        /// <summary>
        /// This constructor and the next are the only ones that let zero be rejected; they leave
        /// variable mode off and the integer-digit limit at 0.
        /// </summary>
        public NumericDecimalPlacesChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces,bool zero)
            : base(next, id, group, tag, empty)
        {
            _max = max;
            _decimalPlaces = decimalPlaces;
            _zero = zero;
        }

        public NumericDecimalPlacesChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces, bool zero, double maxValue)
            : base(next, id, group, tag, empty)
        {
            _max = max;
            _decimalPlaces = decimalPlaces;
            _zero = zero;
            _maxValue = maxValue;
        }

        /// <summary>
        /// Execução de chain para validar as informações de NumericChain
        /// </summary>
        /// <param name="line">Linha contendo informações da NF</param>
        /// <param name="command">Comando vincluado do evento de erro</param>
        public virtual void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            // Derived classes that override ExecuteChain can still run the shared check through
            // the protected Verify.
            Verify(line, command);
        }

        protected void Verify(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                // A line with no items makes the indexer throw ArgumentOutOfRangeException, which
                // the first catch handles according to Empty.
                string value = line[0];
                bool error = false;

                var valueArray = value.ToCharArray();

                int decimalDigits = 0; //Adotado para o validação do hasDecimal
                int integerDigits = 0; //Adotado para validação do maxIntegerDigits
                int totalDigits = 0; //Adotado para validação do _max

                bool hasDecimal = false; // Adotado para controle de único separador decimal
                
                
                if (string.IsNullOrEmpty(value))
                {
                    if (!Empty)
                        error = true;
                }
                else
                {
                    // For "123.45" the scan ends with integerDigits 3, decimalDigits 2,
                    // totalDigits 5 and hasDecimal true. A second point marks the error but keeps
                    // scanning, while any other character, such as a sign or a comma, marks it and
                    // stops.
                    foreach (char c in valueArray)
                    {
                        if (!char.IsDigit(c))
                        {
                            if (c == '.')
                            {
                                if (hasDecimal)
                                {
                                    error = true;
                                    continue;
                                }

                                hasDecimal = true;
                            }
                            else
                            {
                                error = true;
                                break;
                            }
                        }
                        else
                        {
                            if (hasDecimal)
                                decimalDigits++;
                            else
                                integerDigits++;

                            totalDigits++;
                        }
                    }

                    // The numeric checks below run only when the scan found nothing but digits and
                    // points, so the conversions further down receive a well-formed string.
                    if (!error)
                    {
                        // With _decimalPlaces 2, "1.5" fails in fixed mode because 1 != 2, but
                        // passes in variable mode when _minDecimalDigits is 0 or 1.
                        if (decimalDigits != 0)
                        {
                            if(_variableDecimalLenght)
                            {
                                if (decimalDigits > _decimalPlaces)
                                    error = true;

                                if (decimalDigits < _minDecimalDigits)
                                    error = true;
                            }
                            else
                            {
                                if (decimalDigits != _decimalPlaces)
                                    error = true;
                            }
                        }
                        else if (hasDecimal)
                        {
                            // A trailing point such as "12." has no decimal digits and is rejected
                            // here.
                            error = true;
                        }

                        if (_maxIntegerDigits > 0)
                        {
                            if (integerDigits > _maxIntegerDigits)
                                error = true;
                        }

                        // With _max 15 and _decimalPlaces 2, "1234567890123.45" (15 digits)
                        // passes, while "12345678901234" without a point has 14 > 13 digits and
                        // fails. The Int64 round trip rejects leading zeros: "012" becomes "12",
                        // which is shorter, while "0.50" passes.
                        if (hasDecimal)
                        {
                            //Verifica se o número é menor que o tamanho delimitado
                            if (totalDigits > _max)
                                error = true;
                            //Verifica se o número possui qualquer texto que não tenha sido convertido
                            else if (Convert.ToInt64(value.Substring(0,value.IndexOf("."))).ToString().Length < value.Substring(0,value.IndexOf(".")).Length)
                                error = true;
                        }
                        else
                        {
                            //Verifica se o número é menor que o tamanho delimitado
                            if (totalDigits > _max - _decimalPlaces)
                                error = true;
                            //Verifica se o número possui qualquer texto que não tenha sido convertido
                            else if (Convert.ToInt64(value).ToString().Length < (value).Length)
                                error = true;
                        }

                        // Caso seja true a flag not Permitir valor "0", verifica se o "value" é igual a 0.
                        if (!_zero && !error)
                        {

                            // Runs only when no earlier check failed, so "0" or "0.00" is rejected
                            // only when _zero is false.
                            if (Convert.ToDouble(value, CultureInfo.InvariantCulture) == 0)
                                error = true;

                        }

                        // The earlier checks only ever set error, so this comparison can add a
                        // failure but never clear one.
                        if(_maxValue > 0)
                        {
                            if (Convert.ToDouble(value, CultureInfo.InvariantCulture) > _maxValue)
                                error = true;
                        }
                    }

                    
                }
                        

                // Caso algo de errado no preenchimento do "value", exibe uma mensagem
                if (error)
                {
                    // Only one error is raised per value however many checks failed; the template
                    // follows the configuration, not the failing check, and each variant gets the
                    // arguments its placeholders use.
                    if(_variableDecimalLenght)
                    {
                        if(_maxValue == 0)
                        {
                            if (_minDecimalDigits > 0)
                                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, String.Format(ChainsConstants.msgNumericDecimalVariableWithMinDecimalValue, _max, _minDecimalDigits, _decimalPlaces, value)));
                            else
                                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, String.Format(ChainsConstants.msgNumericDecimalVariable, _max, _decimalPlaces, value)));
                        }
                        else
                        {
                            if (_minDecimalDigits > 0)
                                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, String.Format(ChainsConstants.msgNumericDecimalVariableWithMinDecimalValueAndMaxValue, _max, _minDecimalDigits, _decimalPlaces, value,_maxValue)));
                            else
                                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, String.Format(ChainsConstants.msgNumericDecimalVariableWithMaxValue, _max, _decimalPlaces, value,_maxValue)));
                        }

                    }
                    else
                    {
                        // In fixed mode _zero picks between the templates for zero allowed and
                        // zero rejected; the max-value variants also receive _maxValue.
                        if(_maxValue == 0)
                            command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, String.Format(_zero ? ChainsConstants.msgNumericDecimal : ChainsConstants.msgNumericDecimalZero, _max, _decimalPlaces, value)));
                        else
                            command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, String.Format(_zero ? ChainsConstants.msgNumericDecimalWithMaxValue : ChainsConstants.msgNumericDecimalZeroWithMaxValue, _max, _decimalPlaces, value,_maxValue)));
                        
                    }

                }
                // Chama a próxima chain a ser executada
                ExecuteNextChain(line, command);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                
                // The command's Data is added to the diagnostic text only when command is an
                // AbstractTransformToXml; otherwise it stays empty.
                string data = string.Empty;
                if( (command as AbstractTransformToXml) != null)
                {
                    data = ((AbstractTransformToXml) command).Data;
                }

                // An optional field that is missing is not an error and the chain continues; a
                // required one is reported and the chain stops here.
                if (!Empty)
                {
                    // The detail text carries the exception message, the remaining line joined by
                    // commas, the stack trace, the command data, the line number and the executing
                    // assembly's location and name.
                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, String.Format(ChainsConstants.msgFieldMissed),String.Format("Erro Verify - Message: {0} - {1} - StaclTrace: {2} - Data: {3} - Line: {4} - Diretório: {5} - Dll: {6}",ex.Message,String.Join(",",line), Environment.StackTrace, data,command.NumberLine,System.Reflection.Assembly.GetExecutingAssembly().Location,System.Reflection.Assembly.GetExecutingAssembly().FullName)));
                }
                else
                {
                    // Chama a próxima chain a ser executada
                    ExecuteNextChain(line, command);
                }
            }
            catch (Exception ex)
            {
                // Any other exception is reported with only its message, and the next link is not
                // called.
                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, String.Format(ChainsConstants.msgProblemUnidentified), ex.Message));
            }
        }
    }
}
