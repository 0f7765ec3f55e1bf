/*
 * Validates a deferral rate field as a plain decimal string. For the chain whose tag is pDifIBS,
 * it also checks that the four deferral fields are either all filled or all blank. ExecuteChain
 * runs VerifyFields first, which may overwrite the inherited Empty flag, and then Verify, which
 * reads that flag to decide whether a blank first field is allowed. Verify walks line[0] character
 * by character and counts integer and decimal digits. It applies length, decimal-count and
 * leading-zero rules, reports a single format error through command.Engine, and then hands the
 * same line to the next link, except when an unexpected exception is caught.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.NFe
{
    /// <summary>
    /// Classe responsável pelas validações das tags de diferimento (pDif, vlIBSMonoDif, pDifCBS, vCBSMonoDif)
    /// </summary>
    public class DifChain : AbstractVerifyChain, IVerifyChain
    {
        /// <summary>
        /// Digit budget for the value, with the dot not counted: with a dot all digits must fit in
        /// _max, and without one only _max - _decimalPlaces digits are allowed.
        /// </summary>
        private int _max;
        /// <summary>
        /// In fixed mode this is the exact number of decimal digits required when a dot is present;
        /// in variable mode it is the upper bound.
        /// </summary>
        private int _decimalPlaces;
        /// <summary>
        /// When false, a value equal to zero is rejected and the "Zero" message templates are used;
        /// both constructors set it to true, so zero is accepted.
        /// </summary>
        private bool _zero;
        /// <summary>
        /// Switches Verify from an exact decimal count to the range
        /// _minDecimalDigits.._decimalPlaces, and selects the "DecimalVariable" message templates.
        /// </summary>
        private bool _variableDecimalLenght;
        /// <summary>
        /// A positive value caps the digits before the dot; zero or less disables the cap.
        /// </summary>
        private int _maxIntegerDigits;
        /// <summary>
        /// Lower bound on decimal digits, checked only in variable mode and only when the value has
        /// decimal digits.
        /// </summary>
        private int _minDecimalDigits;
        /// <summary>
        /// A positive value caps the parsed number and selects the "WithMaxValue" message
        /// templates; zero leaves the value uncapped.
        /// </summary>
        private double _maxValue;

        /// <summary>
        /// Método construtor
        /// </summary>
        public DifChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces) : base(next, id, group, tag, empty)
        {
            this._max = max;
            this._decimalPlaces = decimalPlaces;
            this._zero = true;
        }

        /// <summary>
        /// Variable-length constructor: same as the first but also fixes the decimal range and the
        /// integer-digit cap used by Verify.
        /// </summary>
        public DifChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces, bool variableDecimalLenght, int maxIntegerDigits, int minDecimalDigits) : base(next, id, group, tag, empty)
        {
            this._max = max;
            this._decimalPlaces = decimalPlaces;
            this._zero = true;
            this._variableDecimalLenght = variableDecimalLenght;
            this._maxIntegerDigits = maxIntegerDigits;
            this._minDecimalDigits = minDecimalDigits;
        }

        /// <summary>
        /// Método responsável por realizar as validações das tags de diferimento
        /// </summary>
        /// <param name="line">Linha de arquivo ou dados</param>
        /// <param name="command">Objeto contendo informações que são necessárias para realizar a validação</param>
        public virtual void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            // VerifyFields must run first because it may reset Empty, which Verify reads. A group
            // error from VerifyFields does not stop Verify, so one line can get both a group error
            // and a format error.
            VerifyFields(line, command);
            Verify(line, command);
        }

        /// <summary>
        /// Método responsável por realizar as validações das tags de diferimento
        /// </summary>
        /// <param name="line">Linha de arquivo ou dados</param>
        /// <param name="command">Objeto contendo informações que são necessárias para realizar a validação</param>
        protected void VerifyFields(List<string> line, ITransformToXmlCommand command)
        {
            // Only the chain built for pDifIBS checks the group. It expects line[0..3] to be
            // pDifIBS, vIBSMonoDif, pDifCBS and vCBSMonoDif. Entries missing from a shorter line
            // are treated as blank.
            if (this.Tag == "pDifIBS" && line.Count > 0)
            {
                // Empty becomes true only when all four entries are blank, and it stays on the
                // instance until the next line recomputes it.
                this.Empty = string.IsNullOrEmpty(line[0]) && string.IsNullOrEmpty(line.ElementAtOrDefault(1)) && string.IsNullOrEmpty(line.ElementAtOrDefault(2)) && string.IsNullOrEmpty(line.ElementAtOrDefault(3));
                if (!Empty)
                {
                    // Only the first blank field in the order pDifIBS, vIBSMonoDif, pDifCBS,
                    // vCBSMonoDif is reported, so a partly filled group yields one error.
                    if (string.IsNullOrEmpty(line[0]))
                    {
                        command.Engine.CreateError(new TransformError(command.NumberLine, this.Id, this.Grupo, "pDifIBS", string.Format(ChainsConstants.msgCredPres)));
                        return;
                    }
                    if (string.IsNullOrEmpty(line.ElementAtOrDefault(1)))
                    {
                        command.Engine.CreateError(new TransformError(command.NumberLine, this.Id, this.Grupo, "vIBSMonoDif", string.Format(ChainsConstants.msgCredPres)));
                        return;
                    }
                    if (string.IsNullOrEmpty(line.ElementAtOrDefault(2)))
                    {
                        command.Engine.CreateError(new TransformError(command.NumberLine, this.Id, this.Grupo, "pDifCBS", string.Format(ChainsConstants.msgCredPres)));
                        return;
                    }
                    if (string.IsNullOrEmpty(line.ElementAtOrDefault(3)))
                    {
                        command.Engine.CreateError(new TransformError(command.NumberLine, this.Id, this.Grupo, "vCBSMonoDif", string.Format(ChainsConstants.msgCredPres)));
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Validações das tags de diferimento
        /// </summary>
        /// <param name="line">Linha de arquivo ou dados</param>
        /// <param name="command">Objeto contendo informações que são necessárias para realizar a validação</param>
        protected void Verify(List<string> line, ITransformToXmlCommand command)
        {
            // ExecuteNextChain sits inside this try, so exceptions escaping later links are caught
            // and reported by this chain's handlers too.
            try
            {
                // On an empty list this indexer throws ArgumentOutOfRangeException, handled by the
                // first catch below.
                var numeric = line[0];
                var error = false;

                var array = numeric.ToCharArray();
                //tamanho da parte decimal
                var numDecer = 0;
                //tamanho geral
                var numOne = 0;
                //tamanho da parte inteira
                var numInteger = 0;
                //verifica se já passou a parte decimal
                var separatedDec = false;

                // A blank value on an optional field produces no error, and the line goes straight
                // on to the next chain.
                if (string.IsNullOrEmpty(numeric) && this.Empty)
                {
                }
                else
                {
                    if (string.IsNullOrEmpty(numeric))
                    {
                        if (!this.Empty)
                        {
                            error = true;
                        }
                    }
                    else
                    {
                        // Digits are counted as integer or decimal depending on whether a dot has
                        // been seen; numOne counts digits only.
                        foreach (var element in array)
                        {
                            if (!Char.IsDigit(element))
                            {
                                if (element == '.')
                                {
                                    if (separatedDec)
                                    {
                                        error = true;
                                        // A second dot flags the error but the scan goes on, so
                                        // the remaining digits are still counted.
                                        continue;
                                    }

                                    separatedDec = true;
                                    continue;
                                }

                                // Any other character, such as a sign, comma or space, stops the
                                // scan at once.
                                error = true;
                                break;
                            }

                            if (separatedDec)
                            {
                                numDecer++;
                            }
                            else
                            {
                                numInteger++;
                            }

                            numOne++;
                        }
                        if (!error)
                        {
                            // A value without a dot, such as "12", skips the decimal-count checks
                            // in both modes, so whole numbers pass whenever the length rules
                            // allow.
                            if (numDecer != 0)
                            {
                                // Example with _decimalPlaces 4 and _minDecimalDigits 2: "1.5"
                                // fails (1 < 2), "1.50" passes, and "1.50000" fails (5 > 4).
                                if (this._variableDecimalLenght)
                                {
                                    if (numDecer > this._decimalPlaces)
                                    {
                                        error = true;
                                    }

                                    if (numDecer < this._minDecimalDigits)
                                    {
                                        error = true;
                                    }


                                }
                                //** Check if has decimal places - Begin **//
                                else if (numDecer != this._decimalPlaces)
                                {
                                    error = true;
                                }
                                //** Check if has decimal places - End **//
                            }
                            //** Check if number end with . - Begin **//
                            else
                            {
                                // A trailing dot with no digits after it, as in "12.", is
                                // rejected.
                                if (separatedDec)
                                {
                                    error = true;
                                }
                            }
                            //** Check if number end with . - End **//

                            //** Check if has max integer digits - Begin **//
                            if (this._maxIntegerDigits > 0 && numInteger > this._maxIntegerDigits)
                            {
                                // Example with _maxIntegerDigits 3: "1234.00" has four integer
                                // digits and is rejected.
                                error = true;
                            }
                            //** Check if has max integer digits - End **//

                            //** Check if exceded comprimento max - Begin **//
                            if (separatedDec)
                            {
                                // Example with _max 7: "123.4567" has seven digits and passes,
                                // while "1234.5678" has eight and fails.
                                if (numOne > this._max)
                                {
                                    error = true;
                                }
                                else
                                {
                                    //** Verify if invalid char after separator - Begin **//                                    
                                    if (Convert.ToInt64(numeric.Substring(0, numeric.IndexOf("."))).ToString().Length < numeric.Substring(0, numeric.IndexOf(".")).Length)
                                    {
                                        // The integer part, parsed as Int64 and printed back, gets
                                        // shorter when it has leading zeros. "05.50" becomes "5",
                                        // which is shorter than "05", so that value fails, while
                                        // "0.50" passes. An empty integer part, as in ".50", makes
                                        // Convert.ToInt64 throw FormatException, which the general
                                        // catch reports.
                                        error = true;
                                    }
                                    //** Verify if invalid char after separator - End **//
                                }
                            }
                            else
                            {
                                // Without a dot, the decimal places are reserved: with _max 7 and
                                // _decimalPlaces 4, "123" passes and "1234" fails.
                                if (numOne > this._max - this._decimalPlaces)
                                {
                                    error = true;
                                }
                                //** Verify if invalid char after first number - Begin **//
                                else if (Convert.ToInt64(numeric).ToString().Length < numeric.Length)
                                {
                                    // Same leading-zero test on the whole value: "007" becomes "7"
                                    // and fails, while "0" passes.
                                    error = true;
                                }
                                //** Verify if invalid char after first number - End **//
                            }
                            //** Check if exceded comprimento max - End **//

                            //** Check if zero - Begin **//
                            if (!this._zero && !error && Convert.ToDouble(numeric, CultureInfo.InvariantCulture) == 0)
                                error = true;
                            //** Check if zero - End **//

                            if (this._maxValue > 0 && Convert.ToDouble(numeric, CultureInfo.InvariantCulture) > this._maxValue)
                            {
                                // Both parses use InvariantCulture, so '.' is always read as the
                                // decimal separator.
                                error = true;
                            }
                        }

                    }
                }
                //** Check if error has occurred - Begin **//
                if (error)
                {
                    // The message template depends on the mode, on whether a minimum decimal count
                    // is set, and on whether a maximum value is set; the arguments follow the same
                    // choice.
                    if (this._variableDecimalLenght)
                    {
                        if (this._maxValue == 0)
                        {
                            if (this._minDecimalDigits > 0)
                            {
                                command.Engine.CreateError(new TransformError(command.NumberLine, this.Id, this.Grupo, this.Tag, string.Format(ChainsConstants.msgNumericDecimalVariableWithMinDecimalValue,
                                    this._max, this._minDecimalDigits, this._decimalPlaces, numeric)));
                            }
                            else
                            {
                                command.Engine.CreateError(new TransformError(command.NumberLine, this.Id, this.Grupo, this.Tag, string.Format(ChainsConstants.msgNumericDecimalVariable,
                                    this._max, this._decimalPlaces, numeric)));
                            }
                        }
                        else
                        {
                            if (this._minDecimalDigits > 0)
                            {
                                command.Engine.CreateError(new TransformError(command.NumberLine, this.Id, this.Grupo, this.Tag, string.Format(ChainsConstants.msgNumericDecimalVariableWithMinDecimalValueAndMaxValue,
                                    this._max, this._minDecimalDigits, this._decimalPlaces, numeric, this._maxValue)));
                            }
                            else
                            {
                                command.Engine.CreateError(new TransformError(command.NumberLine, this.Id, this.Grupo, this.Tag, string.Format(ChainsConstants.msgNumericDecimalVariableWithMaxValue,
                                    this._max, this._decimalPlaces, numeric, this._maxValue)));
                            }

                        }
                    }
                    else
                    {
                        if (this._maxValue == 0)
                        {
                            // In fixed mode, _zero picks between the plain and the "Zero"
                            // template, each filled with _max, _decimalPlaces and the rejected
                            // text.
                            command.Engine.CreateError(new TransformError(command.NumberLine, this.Id, this.Grupo, this.Tag, string.Format(this._zero ? ChainsConstants.msgNumericDecimal : ChainsConstants.msgNumericDecimalZero,
                                this._max, this._decimalPlaces, numeric)));
                        }
                        else
                        {
                            command.Engine.CreateError(new TransformError(command.NumberLine, this.Id, this.Grupo, this.Tag, string.Format(this._zero ? ChainsConstants.msgNumericDecimalWithMaxValue : ChainsConstants.msgNumericDecimalZeroWithMaxValue,
                                this._max, this._decimalPlaces, numeric, this._maxValue)));
                        }

                    }
                }
                //** Check if error has occurred - End **//

                //** Call next chain - Begin **//
                this.ExecuteNextChain(line, command);
                //** Call next chain - End **//
            }
            catch (ArgumentOutOfRangeException aorEx)
            {
                // The raw input text is taken only when the command is an AbstractTransformToXml;
                // otherwise the diagnostic shows it as empty.
                string dataCapured = string.Empty;
                if (command is AbstractTransformToXml)
                {
                    dataCapured = ((AbstractTransformToXml)command).Data;
                }
                // For a required field the missing entry is reported with full diagnostics and the
                // chain stops here; for an optional field the line is passed on silently.
                if (!Empty)
                {
                    command.Engine.CreateError(new TransformError(command.NumberLine, this.Id, this.Grupo, this.Tag, string.Format(ChainsConstants.msgFieldMissed),
                    string.Format("Erro Verify - Message: {0} - {1} - StaclTrace: {2} - Data: {3} - Line: {4} - Diretório: {5} - Dll: {6}", aorEx.Message, String.Join(",", line), Environment.StackTrace, dataCapured, command.NumberLine, Assembly.GetExecutingAssembly().Location, Assembly.GetExecutingAssembly().FullName)));
                }
                else
                {
                    this.ExecuteNextChain(line, command);
                }

            }
            catch (Exception ex)
            {
                // No next chain is called after an unexpected exception, so later links do not run
                // for this line.
                command.Engine.CreateError(new TransformError(command.NumberLine, this.Id, this.Grupo, this.Tag, string.Format(ChainsConstants.msgProblemUnidentified), ex.Message));
            }
        }
    }
}
