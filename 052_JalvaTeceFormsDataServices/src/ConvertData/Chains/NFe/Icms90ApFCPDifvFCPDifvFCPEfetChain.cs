/*
 * Validates one decimal field of a line and, for the pFCPDif tag, first checks that the first two
 * entries are both filled or both blank. ExecuteChain runs that pairing check and then Verify,
 * which reads line[0], scans its characters and applies digit-count, decimal-place and
 * leading-zero rules taken from the constructor settings. Failures become TransformError entries
 * on command.Engine rather than exceptions. Verify then calls ExecuteNextChain, so later links run
 * even after a format error; they are skipped when line is empty and the field is required, or
 * when an unexpected exception occurs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.NFe
{
    public class Icms90ApFCPDifvFCPDifvFCPEfetChain : AbstractVerifyChain, IVerifyChain
    {
        /// <summary>
        /// Digit limit counting integer and decimal digits together when the value has a point;
        /// without a point the integer part gets only _max - _decimalPlaces digits.
        /// </summary>
        private int _max;
        /// <summary>
        /// Exact number of decimal digits in fixed mode, upper bound in variable mode.
        /// </summary>
        private int _decimalPlaces;
        private bool _zero;

        /// <summary>
        /// Turns on variable mode, where the decimal count may range from _minDecimalDigits to
        /// _decimalPlaces; the shorter constructor leaves it false, which gives fixed mode.
        /// </summary>
        private bool _variableDecimalLenght;
        /// <summary>
        /// When positive, caps the digits before the point; zero turns the cap off.
        /// </summary>
        private int _maxIntegerDigits;
        /// <summary>
        /// Lower bound on decimal digits in variable mode; a positive value also selects the error
        /// messages that mention a minimum.
        /// </summary>
        private int _minDecimalDigits;

        private double _maxValue;

        /// <summary>
        /// Fixed-mode setup: only the digit limit and the exact decimal count are set.
        /// </summary>
        public Icms90ApFCPDifvFCPDifvFCPEfetChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces) : base(next, id, group, tag, empty)
        {
            this._max = max;
            this._decimalPlaces = decimalPlaces;
            this._zero = true;
        }

        public Icms90ApFCPDifvFCPDifvFCPEfetChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces, bool variableDecimalLenght, int maxIntegerDigits, int minDecimalDigits) : base(next, id, group, tag, empty)
        {
            this._max = max;
            this._decimalPlaces = decimalPlaces;
            this._zero = true;
            this._variableDecimalLenght = variableDecimalLenght;
            this._maxIntegerDigits = maxIntegerDigits;
            this._minDecimalDigits = minDecimalDigits;
        }

        /// <summary>
        /// Verify catches its own exceptions, so the catch blocks here handle failures in the
        /// pairing check.
        /// </summary>
        public void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            //Espera receber parametros line 2 items empty1, empty2
            try
            {
                var data = line.Count > 0 ? line[0] : string.Empty;
                if (Tag == "pFCPDif" && line.Count > 0)
                {
                    // Take(2) on a non-empty line yields one or two entries.
                    var dadosGrupo = line.Take(2).ToList();

                    // A single entry means the pair is incomplete, e.g. a line holding only 1.00
                    // gives Count 1 and is reported.
                    if (dadosGrupo.Count > 0 && dadosGrupo.Count < 2)
                    {
                        command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, "pFCPDif",
                                $"Os campos pFCPDif, vFCPDif e vFCPEfet devem aparecer em conjunto ou não serem informados."));
                    }
                    else if (!dadosGrupo.All(string.IsNullOrWhiteSpace) && dadosGrupo.Any(x => string.IsNullOrWhiteSpace(x)))
                    {
                        // Two entries with exactly one blank, such as 2.00 and an empty string,
                        // are rejected; both blank or both filled pass.
                        command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, "pFCPDif", $"Os campos pFCPDif, vFCPDif e vFCPEfet devem aparecer em conjunto ou não serem informados."));
                    }
                }

                Verify(line, command);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // A missing entry is reported only when the field is required.
                if (!Empty)
                {
                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag,
                        string.Format(ChainsConstants.msgFieldMissed), ex.Message));
                }
            }
            catch (Exception ex)
            {
                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag,
                    string.Format(ChainsConstants.msgProblemUnidentified), ex.Message));
            }
        }

        /// <summary>
        /// Checks line[0] as an unsigned decimal with '.' as the separator, reports at most one
        /// format error for it, and then continues the chain.
        /// </summary>
        protected void Verify(List<string> line, ITransformToXmlCommand command)
        {

            try
            {
                // An empty line throws ArgumentOutOfRangeException here, which the catch below
                // handles.
                string data = line[0];
                // Set to true by any failed rule and never reset, so later rules cannot clear an
                // earlier failure.
                bool result = false;

                char[] characters = data.ToCharArray();
                int decimalPlacesCount = 0, digitsCount = 0, integerDigits = 0;
                bool hasDecimalPoint = false;

                // Empty text skips every rule and is an error only when Empty is false.
                if (string.IsNullOrEmpty(data))
                {
                    if (!Empty)
                    { //Se estiver vazio e nao aceitar vazio, tem erro
                        result = true;
                    }
                }
                else
                {
                    // digitsCount counts digits only, because continue skips the point before the
                    // increment.
                    foreach (char c in characters)
                    {
                        if (!char.IsDigit(c))
                        {
                            if (c == '.')
                            {
                                // A second point marks the value invalid but the scan goes on, so
                                // digits after it still add to decimalPlacesCount.
                                if (hasDecimalPoint)
                                {
                                    result = true;
                                    continue;
                                }
                                else
                                {
                                    hasDecimalPoint = true;
                                    continue;
                                }
                            }
                            // Any other character, such as a sign, comma or space, stops the scan
                            // as an error.
                            result = true;
                            break;
                        }
                        else if (hasDecimalPoint)
                        {
                            decimalPlacesCount++;
                        }
                        else
                        {
                            integerDigits++;
                        }
                        digitsCount++;
                    }

                    if (!result)
                    {
                        // With 2 decimal places in fixed mode, 1.5 fails and 1.50 passes; in
                        // variable mode with a minimum of 1, both pass.
                        if (decimalPlacesCount != 0)
                        {
                            if (_variableDecimalLenght)
                            {
                                if (decimalPlacesCount > _decimalPlaces)
                                    result = true;

                                if (decimalPlacesCount < _minDecimalDigits)
                                    result = true;
                            }
                            else
                            {
                                if (decimalPlacesCount != _decimalPlaces)
                                    result = true;
                            }
                        }
                        else if (hasDecimalPoint)
                        {
                            // A point with no digits after it, such as 12., is rejected.
                            result = true;
                        }

                        if (_maxIntegerDigits > 0 && integerDigits > _maxIntegerDigits)
                            result = true;

                        // With a point, the total digit count must fit _max and the integer part
                        // must have no leading zeros: 01.50 parses to 1, whose text is shorter
                        // than 01, so it fails, while 0.50 passes.
                        if (hasDecimalPoint)
                        {
                            if (digitsCount > _max)
                                result = true;
                            else if (Convert.ToInt64(data.Substring(0, data.IndexOf("."))).ToString().Length < data.Substring(0, data.IndexOf(".")).Length)
                                result = true;
                        }
                        else
                        {
                            // Without a point only integer room counts: with _max 15 and 2 places,
                            // 13 digits pass and 14 fail, and the next check rejects leading zeros
                            // such as 007.
                            if (digitsCount > _max - _decimalPlaces)
                                result = true;
                            else if (Convert.ToInt64(data).ToString().Length < data.Length)
                                result = true;
                        }

                        if (!_zero && !result)
                        {
                            if (Convert.ToDouble(data, System.Globalization.NumberFormatInfo.InvariantInfo) == 0)
                                result = true;
                        }

                        // InvariantInfo makes '.' the decimal point whatever the current culture.
                        if (_maxValue > 0 && Convert.ToDouble(data, System.Globalization.NumberFormatInfo.InvariantInfo) > _maxValue)
                            result = true;
                    }
                }

                // The message is chosen by mode, by whether a maximum value is set and by
                // _minDecimalDigits; each one receives _max, _decimalPlaces and the rejected data,
                // so the user sees the expected format.
                if (result)
                {
                    if (_variableDecimalLenght)
                    {
                        if (_maxValue == 0)
                        {
                            if (_minDecimalDigits > 0)
                            {
                                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag,
                                     string.Format(ChainsConstants.msgNumericDecimalVariableWithMinDecimalValue, _max, _minDecimalDigits, _decimalPlaces, data)
                                ));
                            }
                            else
                            {
                                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag,
                                    string.Format(ChainsConstants.msgNumericDecimalVariable, _max, _decimalPlaces, data)
                                ));
                            }
                        }
                        else
                        {
                            if (_minDecimalDigits > 0)
                            {
                                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag,
                                     string.Format(ChainsConstants.msgNumericDecimalVariableWithMinDecimalValueAndMaxValue, _max, _minDecimalDigits, _decimalPlaces, data, _maxValue)
                                ));
                            }
                            else
                            {
                                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag,
                                    string.Format(ChainsConstants.msgNumericDecimalVariableWithMaxValue, _max, _decimalPlaces, data, _maxValue)
                                ));
                            }
                        }
                    }
                    else
                    {
                        if (_maxValue == 0)
                        {
                            command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag,
                                string.Format((_zero ? ChainsConstants.msgNumericDecimal : ChainsConstants.msgNumericDecimalZero), _max, _decimalPlaces, data)
                            ));
                        }
                        else
                        {
                            command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag,
                                string.Format((_zero ? ChainsConstants.msgNumericDecimalWithMaxValue : ChainsConstants.msgNumericDecimalZeroWithMaxValue), _max, _decimalPlaces, data, _maxValue)
                            ));
                        }
                    }
                }

                // Runs whether or not a format error was reported, so later links still validate
                // the line.
                ExecuteNextChain(line, command);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // Gathers diagnostics for the missing-field error: the joined line, the current
                // stack trace, the command's raw Data when it is an AbstractTransformToXml, and
                // the executing assembly's location and full name.
                string dadosLinha = string.Empty;

                if (command is AbstractTransformToXml)
                {
                    dadosLinha = (command as AbstractTransformToXml).Data;
                }

                if (!Empty)
                {
                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag,
                                    string.Format(ChainsConstants.msgFieldMissed), $"Erro Verify - Message: {ex.Message} - {string.Join(",", line)} - StaclTrace: {Environment.StackTrace} - Data: {dadosLinha} - Line: {command.NumberLine} - Diretório: {Assembly.GetExecutingAssembly().Location} - Dll: {Assembly.GetExecutingAssembly().FullName}"));
                }
                else
                {
                    // An absent optional field is not an error, so the chain just continues.
                    ExecuteNextChain(line, command);
                }
            }
            catch (Exception ex)
            {
                // Any other exception is reported as an unidentified problem, and the remaining
                // links do not run.
                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag,
                    string.Format(ChainsConstants.msgProblemUnidentified), ex.Message));
            }
        }
    }
}
