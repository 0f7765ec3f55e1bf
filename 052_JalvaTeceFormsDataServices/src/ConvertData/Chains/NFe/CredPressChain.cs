/*
 * Validates the vCredPres field of a text record line: each value must be a plain decimal number
 * made of digits and at most one dot, within a total digit count, a decimal count and, when set,
 * an integer digit count, with no leading zeros. ExecuteChain hands the line to VerifyFields,
 * which acts only when the link's tag is vCredPres. VerifyFields reports an empty line or two
 * filled values as separate errors, then runs Verify on every value. Verify gathers rule breaks in
 * one flag and reports at most one error per value through command.Engine, choosing the message
 * that fits the configured mode.
 */
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.NFe
{
    /// <summary>
    /// Reads Id, Grupo, Tag and Empty from the base class; Empty decides whether a blank value is
    /// accepted.
    /// </summary>
    public class CredPressChain : AbstractVerifyChain, IVerifyChain
    {
        /// <summary>
        /// Total digit limit. With a dot, every digit counts against it; without a dot, the integer
        /// digits may use only _max minus _decimalPlaces.
        /// </summary>
        private int _max;
        /// <summary>
        /// In fixed mode, the exact number of decimals a value with a dot must have; in variable
        /// mode, the upper bound.
        /// </summary>
        private int _decimalPlaces;
        /// <summary>
        /// When false, a value equal to zero is rejected; both constructors set it to true.
        /// </summary>
        private bool _zero;
        /// <summary>
        /// Selects variable mode, where the decimal count may range from _minDecimalDigits to
        /// _decimalPlaces instead of matching exactly.
        /// </summary>
        private bool _variableDecimalLenght;
        /// <summary>
        /// Upper bound on digits before the dot; 0 turns this check off.
        /// </summary>
        private int _maxIntegerDigits;
        private int _minDecimalDigits;
        /// <summary>
        /// Upper bound on the numeric value; 0 turns both the check and the maximum-value message
        /// variants off.
        /// </summary>
        private double _maxValue;
        /// <summary>
        /// Fixed mode: values with a dot need exactly decimalPlaces decimals, and no integer-digit
        /// limit applies.
        /// </summary>
        public CredPressChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces) : base(next, id, group, tag, empty)
        {
            this._max = max;
            this._decimalPlaces = decimalPlaces;
            this._zero = true;
        }

        /// <summary>
        /// Variable mode when variableDecimalLenght is true: for example, max 15, decimalPlaces 4
        /// and minDecimalDigits 2 accept 10.50 and 10.5000 but reject 10.5.
        /// </summary>
        public CredPressChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces, bool variableDecimalLenght, int maxIntegerDigits, int minDecimalDigits) : base(next, id, group, tag, empty)
        {
            this._max = max;
            this._decimalPlaces = decimalPlaces;
            this._zero = true;
            this._variableDecimalLenght = variableDecimalLenght;
            this._maxIntegerDigits = maxIntegerDigits;
            this._minDecimalDigits = minDecimalDigits;
        }
        public virtual void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            VerifyFields(line, command);
        }

        /// <summary>
        /// Does nothing for any tag other than vCredPres.
        /// </summary>
        protected void VerifyFields(List<string> line, ITransformToXmlCommand command)
        {
            if (this.Tag == "vCredPres")
            {
                // An empty list means no value at all, and it is reported with the null message
                // whatever Empty says.
                if (line.Count == 0)
                {
                    command.Engine.CreateError(new TransformError(command.NumberLine, this.Id, this.Grupo, "vCredPres", string.Format(ChainsConstants.msgCredPresNulo)));
                }
                else
                {
                    // When the first two values are both filled, that is reported as one error,
                    // yet every value is still checked below, so one line may collect several
                    // errors.
                    if (line.Count > 1 && (!string.IsNullOrEmpty(line[0]) && !string.IsNullOrEmpty(line[1])))
                    {
                        command.Engine.CreateError(new TransformError(command.NumberLine, this.Id, this.Grupo, "vCredPres", string.Format(ChainsConstants.msgCredPres)));
                    }
                    foreach (var l in line)
                    {
                        Verify(l, command);
                        
                    }
                }
            }
        }

        /// <summary>
        /// Works on a single value. The try turns exceptions from the conversions below into
        /// reported errors instead of letting them escape.
        /// </summary>
        protected void Verify(string line, ITransformToXmlCommand command)
        {
            try
            {
                string textLine = line;
                var error = false;
                char[] chars = textLine.ToCharArray();
                var decimalPlaces = 0;
                var cont = 0;
                var integerNumber = 0;
                var comma = false;
                // A blank value passes only when the field is marked optional through Empty.
                if (string.IsNullOrEmpty(textLine))
                {
                    if (!this.Empty)
                    {
                        error = true;
                    }
                }
                else
                {
                    // A single pass counts digits before and after the dot, with cont as their
                    // total; any character other than a digit or a dot stops the scan.
                    foreach (char c in chars)
                    {
                        if (!char.IsDigit((char)c))
                        {
                            if (c == '.')
                            {
                                // A second dot marks the value as wrong, but the scan goes on, so
                                // later characters are still counted.
                                if (comma) { error = true; continue; }
                                comma = true;
                            }
                            else
                            {
                                error = true;
                                break;
                            }
                        }
                        else
                        {
                            if (comma)
                            {
                                decimalPlaces++;
                            }
                            else
                            {
                                integerNumber++;
                            }
                            cont++;
                        }
                    }

                    if (!error)
                    {
                        // A trailing dot with no decimals, as in 12., is rejected. A value without
                        // a dot skips the decimal-count rules, so 150 passes even when
                        // _minDecimalDigits is above zero.
                        if (decimalPlaces == 0)
                        {
                            if (comma)
                            {
                                error = true;
                            }
                        }
                        else
                        {
                            if (this._variableDecimalLenght)
                            {
                                if (decimalPlaces > this._decimalPlaces)
                                {
                                    error = true;
                                }
                                if (decimalPlaces < this._minDecimalDigits)
                                {
                                    error = true;
                                }
                            }
                            else
                            {
                                if (decimalPlaces != this._decimalPlaces)
                                {
                                    error = true;
                                }
                            }
                        }

                        if (this._maxIntegerDigits > 0 && integerNumber > this._maxIntegerDigits)
                        {
                            error = true;
                        }

                        // Example with _max 15 and _decimalPlaces 2: 123.45 has cont 5, within 15;
                        // 123 has cont 3 and is checked against 15 minus 2, which is 13.
                        if (comma)
                        {
                            if (cont > this._max)
                            {
                                error = true;
                            }
                            else
                            {
                                // Parsing the integer part and printing it back shortens it only
                                // when it has leading zeros, so 007.50 fails while 0.50 passes. An
                                // empty integer part, as in .50, makes Convert.ToInt64 throw, and
                                // that ends in the general catch.
                                if (Convert.ToInt64(textLine.Substring(0, textLine.IndexOf("."))).ToString().Length < textLine.Substring(0, textLine.IndexOf(".")).Length)
                                {
                                    error = true;
                                }
                            }
                        }
                        else
                        {
                            if (cont > this._max - this._decimalPlaces)
                            {
                                error = true;
                            }
                            else
                            {
                                // The same leading-zero test applies to a whole-number value: 0012
                                // fails and 0 passes.
                                if (Convert.ToInt64(textLine).ToString().Length < textLine.Length)
                                {
                                    error = true;
                                }
                            }
                        }

                        if (!this._zero)
                        {
                            if (!error)
                            {
                                // Invariant culture makes the dot the decimal separator whatever
                                // the server locale is.
                                if (Convert.ToDouble(textLine, System.Globalization.CultureInfo.InvariantCulture) == 0)
                                {
                                    error = true;
                                }
                            }
                        }
                        
                        if (this._maxValue > 0)
                        {
                            if (Convert.ToDouble(textLine, System.Globalization.CultureInfo.InvariantCulture) > this._maxValue)
                            {
                                error = true;
                            }
                        }

                    }
                }


                // Each rejected value gets exactly one message. Variable mode chooses among four
                // texts by whether a maximum value and a minimum decimal count are set; fixed mode
                // chooses by the maximum value and by whether zero is allowed.
                if (error)
                {
                    if (this._variableDecimalLenght)
                    {
                        if (this._maxValue == 0)
                        {
                            if (this._minDecimalDigits > 0)
                            {
                                command.Engine.CreateError(new TransformError(command.NumberLine, this.Id, this.Grupo, this.Tag, string.Format(ChainsConstants.msgNumericDecimalVariableWithMinDecimalValue, this._max, this._minDecimalDigits, this._decimalPlaces, textLine)));
                            }
                            else
                            {
                                command.Engine.CreateError(new TransformError(command.NumberLine, this.Id, this.Grupo, this.Tag, string.Format(ChainsConstants.msgNumericDecimalVariable, this._max, this._decimalPlaces, textLine)));
                            }
                        }
                        else
                        {
                            if (this._minDecimalDigits > 0)
                            {
                                command.Engine.CreateError(new TransformError(command.NumberLine, this.Id, this.Grupo, this.Tag, string.Format(ChainsConstants.msgNumericDecimalVariableWithMinDecimalValueAndMaxValue, this._max, this._minDecimalDigits, this._decimalPlaces, textLine, this._maxValue)));
                            }
                            else
                            {
                                command.Engine.CreateError(new TransformError(command.NumberLine, this.Id, this.Grupo, this.Tag, string.Format(ChainsConstants.msgNumericDecimalVariableWithMaxValue, this._max, this._decimalPlaces, textLine, this._maxValue)));
                            }
                        }
                    }
                    else
                    {
                        if (this._maxValue == 0)
                        {
                            command.Engine.CreateError(new TransformError(command.NumberLine, this.Id, this.Grupo, this.Tag, this._zero ? string.Format(ChainsConstants.msgNumericDecimal, this._max, this._decimalPlaces, textLine) : string.Format(ChainsConstants.msgNumericDecimalZero, this._max, this._decimalPlaces, textLine)));
                        }
                        else
                        {
                            command.Engine.CreateError(new TransformError(command.NumberLine, this.Id, this.Grupo, this.Tag, this._zero ? string.Format(ChainsConstants.msgNumericDecimalWithMaxValue, this._max, this._decimalPlaces, textLine, this._maxValue) : string.Format(ChainsConstants.msgNumericDecimalZeroWithMaxValue, this._max, this._decimalPlaces, textLine, this._maxValue)));
                        }
                    }

                }
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // ArgumentOutOfRangeException is reported as a missing field with diagnostic
                // detail only when the field is required; for an optional field it is dropped
                // silently.
                string data = string.Empty;
                // Raw input data is attached only when the command derives from
                // AbstractTransformToXml.
                if (command is AbstractTransformToXml)
                {
                    data = (command as AbstractTransformToXml).Data;
                }
                if (!this.Empty)
                {
                    command.Engine.CreateError(new TransformError(command.NumberLine, this.Id, this.Grupo, this.Tag, string.Format(ChainsConstants.msgFieldMissed), string.Format("Erro Verify - Message: {0} - {1} - StaclTrace: {2} - Data: {3} - Line: {4} - Diretório: {5} - Dll: {6}", ex.Message, string.Join(",", line), Environment.StackTrace, data, command.NumberLine, System.Reflection.Assembly.GetExecutingAssembly().Location, System.Reflection.Assembly.GetExecutingAssembly().FullName)));
                }
            }
            catch (Exception ex)
            {
                // Any other failure, such as a FormatException from the conversions, becomes an
                // unidentified-problem error carrying the exception message.
                command.Engine.CreateError(new TransformError(command.NumberLine, this.Id, this.Grupo, this.Tag, string.Format(ChainsConstants.msgProblemUnidentified), ex.Message));
            }
        }
    }
}
