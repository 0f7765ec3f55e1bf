/*
 * Two validation links for NF-e line fields. NfeKeyChain checks an access key or Id; its accepted
 * prefix, length and check-digit rule depend on the Grupo the link belongs to. RetenChain checks a
 * decimal number against limits on digits, decimal places and leading zeros. For qBCMonoReten it
 * first requires its two following fields to be all present or all blank along with it. Both
 * report failures through command.Engine.CreateError and then pass the line on through
 * ExecuteNextChain, except where a method returns early or a required field is missing.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using System.Linq;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.Extensions.Helper;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.NFe
{
    /// <summary>
    /// Key rules by Grupo. &lt;infCanc&gt; needs an ID prefix, &lt;infInut&gt; needs an ID or NFe
    /// prefix and a 41-character body, &lt;nfeCancInut&gt; has no prefix check, and any other group
    /// needs an NFe prefix. Outside &lt;infInut&gt;, the body must be 44 characters, or 43 or 44
    /// when CalcDigitVerifier is on.
    /// </summary>
    public class NfeKeyChain: AbstractVerifyChain, IVerifyChain
    {

        private int MaxNumberNumberWithDigit = 44;
        private int MaxNumberNumberNoDigit = 43;

        public NfeKeyChain(IVerifyChain next, string id, string group, string tag, bool empty)
            : base(next, id, group, tag, empty) { }

        public void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            // Reset on every call, since the <infInut> branch sets MaxNumberNumberWithDigit to 41
            // on this instance and the field keeps that value.
            MaxNumberNumberWithDigit = 44;
            MaxNumberNumberNoDigit = 43;

            string result = string.Empty;
            if(Tag == "chNFe")
            {
                // For chNFe the ID prefix is added here, so the key is supplied without it.
                result = "ID";
            }
            string origin = line[0];
            result += line[0];

            // intr drops a leading NFe (3 characters) or ID (2). Any character in it other than a
            // digit or ASCII A–Z is reported, and the method returns without running later links.
            string intr = result.StartsWith("NFe") ? result.Substring(3) : result.StartsWith("ID") ? result.Substring(2) : result;
            if (intr.Any(c => !char.IsDigit(c) && (c < 65 || c > 90)))
            {
                result = origin;
                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgIdKey, MaxNumberNumberWithDigit, result)));
                return;
            }

            if (Grupo.Equals("<infCanc>"))
            {
                if (!result.StartsWith("ID"))
                {
                    result = origin;
                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgIdLiteral, "ID", result)));
                }
                if (command.Engine.Parans.CalcDigitVerifier)
                {
                    // With CalcDigitVerifier on, a body of 43 or 44 characters is accepted and no
                    // digit is checked.
                    if (MaxNumberNumberNoDigit != intr.Length && MaxNumberNumberWithDigit != intr.Length)
                    {
                        result = origin;
                        command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgIdKey, MaxNumberNumberWithDigit, result)));
                    }
                }
                else 
                {
                    if (MaxNumberNumberWithDigit != intr.Length)
                    {
                        result = origin;
                        command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgIdKey, MaxNumberNumberWithDigit, result)));
                    }
                    else
                    {
                        // Example: chNFe with 44 digits gives a result of ID plus those digits.
                        // intr holds the 44 digits; the first 43 go to CheckVerifierDigit, and its
                        // result must equal the 44th.
                        string dv = DataServiceHelper.CheckVerifierDigit(intr.Substring(0, MaxNumberNumberNoDigit));
                        if (dv != intr.Substring(MaxNumberNumberNoDigit, MaxNumberNumberWithDigit - MaxNumberNumberNoDigit))
                        {
                            result = origin;
                            command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgIdKeyDigit, dv, result)));
                        }
                    }
                } 
            }
            else if (Grupo.Equals("<infInut>"))
            {
                // Ids in this group are checked for a 41-character body after the prefix and get
                // no check-digit test.
                MaxNumberNumberWithDigit = 41;
                if (!result.StartsWith("ID") && !result.StartsWith("NFe"))
                {
                    result = origin;
                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgIdLiteral, "ID ou NFe", result)));
                }
                else if (MaxNumberNumberWithDigit != intr.Length)
                {
                    result = origin;
                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgIdCharDigit, MaxNumberNumberWithDigit, result)));
                }
                else
                {
                    result = intr;
                    foreach (char c in result.ToCharArray())
                    {
                        if (!char.IsDigit(c))
                        {
                            if (c < 65 || c > 90)
                            {
                                result = origin;
                                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgIdCharDigit, MaxNumberNumberWithDigit, result)));
                            }
                        }
                    }
                }
               
            }
            else if (Grupo.Equals("<nfeCancInut>"))
            {
                // This group requires no prefix; only the body length and, when CalcDigitVerifier
                // is off, the check digit are tested.
                if (command.Engine.Parans.CalcDigitVerifier)
                {
                    if (MaxNumberNumberNoDigit != intr.Length && MaxNumberNumberWithDigit != intr.Length)
                    {
                        result = origin;
                        command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgIdKey, MaxNumberNumberWithDigit, result)));
                    }
                }
                else
                {
                    if (MaxNumberNumberWithDigit != intr.Length)
                    {
                        result = origin;
                        command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgIdKey, MaxNumberNumberWithDigit, result)));
                    }
                    else
                    {
                        string dv = DataServiceHelper.CheckVerifierDigit(intr.Substring(0, MaxNumberNumberNoDigit));
                        if (dv != intr.Substring(MaxNumberNumberNoDigit, MaxNumberNumberWithDigit - MaxNumberNumberNoDigit))
                        {
                            result = origin;
                            command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgIdKeyDigit, dv, result)));
                        }
                    }
                }
            }
            else
            {
                // In any other group the NFe prefix is required, and lengths are taken as
                // result.Length - 3, which is the length after that prefix.
                if (!result.StartsWith("NFe"))
                {
                    result = origin;
                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgIdLiteral, "NFe", result)));
                }
                if (command.Engine.Parans.CalcDigitVerifier)
                {
                    if (MaxNumberNumberNoDigit != result.Length - 3 && MaxNumberNumberWithDigit != result.Length - 3)
                    {
                        result = origin;
                        command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgIdKey, MaxNumberNumberWithDigit, result)));
                    }
                }
                else 
                {
                    if (MaxNumberNumberWithDigit != result.Length - 3)
                    {
                        result = origin;
                        command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgIdKey, MaxNumberNumberWithDigit, result)));
                    }
                    else
                    {
                        // CheckVerifierDigit runs over indexes 3..45 of result, and its result is
                        // compared with index 46, the last character of a 47-character key.
                        string dv = DataServiceHelper.CheckVerifierDigit(result.Substring(3, MaxNumberNumberNoDigit));
                        if (dv != result.Substring(MaxNumberNumberNoDigit + 3, MaxNumberNumberWithDigit - MaxNumberNumberNoDigit))
                        {
                            result = origin;
                            command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgIdKeyDigit, dv, result)));
                        }
                    }
                }
            }

            // Reached after every reported key error except bad characters, so the chain
            // continues.
            ExecuteNextChain(line, command);
        }
    }

    /// <summary>
    /// Validates a decimal number field. _max caps the total digit count, and _decimalPlaces is the
    /// exact number of digits after the dot, or the maximum when the decimal length is variable.
    /// _maxIntegerDigits caps the digits before the dot when it is above zero.
    /// </summary>
    public class RetenChain : AbstractVerifyChain, IVerifyChain
    {
        int _max, _decimalPlaces;
        bool _zero;
        /// <summary>
        /// When true, the decimal count becomes a range from _minDecimalDigits to _decimalPlaces
        /// instead of an exact number.
        /// </summary>
        bool _variableDecimalLenght = false;
        int _maxIntegerDigits, _minDecimalDigits = 0;

        double _maxValue = 0;


        public RetenChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces)
            : base(next, id, group, tag, empty)
        {
            _max = max;
            _decimalPlaces = decimalPlaces;
            // Both constructors set _zero to true, so a zero value is accepted and the plain
            // decimal message templates are chosen.
            _zero = true;
        }

        public RetenChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces, bool variableDecimalLenght, int maxIntegerDigits, int minDecimalDigits)
            :base(next, id, group, tag, empty)
        {
            _max = max;
            _decimalPlaces = decimalPlaces;
            _zero = true;
            _variableDecimalLenght = variableDecimalLenght;
            _maxIntegerDigits = maxIntegerDigits;
            _minDecimalDigits = minDecimalDigits;
        }

        /// <summary>
        /// VerifyFields runs first because it can rewrite Empty, which Verify and ExecuteNextChain
        /// then read.
        /// </summary>
        public virtual void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            VerifyFields(line, command);
            Verify(line, command);
        }


        /// <summary>
        /// For qBCMonoReten, this field and the next two in the list form a group. On every call,
        /// Empty is set to true only when all three are blank, and ElementAtOrDefault treats a
        /// missing position as blank. If any of the three is filled, the first blank one is
        /// reported under its own tag. The returns only leave this method; Verify still runs.
        /// </summary>
        protected void VerifyFields(List<string> line, ITransformToXmlCommand command)
        {
            if (Tag == "qBCMonoReten" && line.Count > 0)
            {
                Empty = string.IsNullOrEmpty(line[0]) && string.IsNullOrEmpty(line.ElementAtOrDefault(1)) && string.IsNullOrEmpty(line.ElementAtOrDefault(2));
                if (!Empty)
                {
                    if (string.IsNullOrEmpty(line[0]))
                    {
                        command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, "qBCMonoReten", string.Format(ChainsConstants.msgReten)));
                        return;
                    }
                    else if (string.IsNullOrEmpty(line.ElementAtOrDefault(1)))
                    {
                        command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, "adRemIBSREten", string.Format(ChainsConstants.msgReten)));
                        return;
                    }
                    else if (string.IsNullOrEmpty(line.ElementAtOrDefault(2)))
                    {
                        command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, "vIBSMonoReten", string.Format(ChainsConstants.msgReten)));
                    }
                }
            }
        }

        protected void Verify(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                string value = line[0];
                // In Verify, error is true on failure, the opposite of the other links.
                bool error = false;
                char[] chars = value.ToCharArray();

                int decimalPlaces = 0;
                int completeValue = 0;
                int integerDigits = 0;
                bool hasDot = false;

                if (string.IsNullOrEmpty(value))
                {
                    if (!Empty)
                    {
                        error = true;
                    }
                }
                else
                {
                    #region Verifica se o campo contem somente valores numericos ou ponto(.)
                    // Counts the digits before and after the dot; completeValue counts digits
                    // only. A second dot marks an error but scanning continues, while any other
                    // non-digit stops the scan.
                    foreach (char c in chars)
                    {
                        if (!char.IsDigit(c))
                        {
                            if (c == '.')
                            {
                                if (hasDot)
                                {
                                    error = true;
                                }
                                else
                                {
                                    hasDot = true;
                                }
                            }
                            else
                            {
                                error = true;
                                break;
                            }
                        }
                        else
                        {
                            if (hasDot)
                            {
                                decimalPlaces++;
                            }
                            else
                            {
                                integerDigits++;
                            }

                            completeValue++;
                        }
                    }
                    #endregion

                    #region Verifica se a casa decimal é a mesma vinda nos parans e se o valor completo é maior que o mesmo enviado ( _max ) nos parans
                    if (!error)
                    {
                        if (decimalPlaces != 0)
                        {
                            // With a variable decimal length, the decimals must lie in
                            // _minDecimalDigits.._decimalPlaces; otherwise there must be exactly
                            // _decimalPlaces of them. A dot with no digits after it, as in 12.,
                            // fails.
                            if (_variableDecimalLenght)
                            {
                                if (decimalPlaces > _decimalPlaces)
                                {
                                    error = true;
                                }

                                if (decimalPlaces < _minDecimalDigits)
                                {
                                    error = true;
                                }
                            }
                            else
                            {
                                if (decimalPlaces != _decimalPlaces)
                                {
                                    error = true;
                                }
                            }
                        }
                        else if (hasDot)
                        {
                            error = true;
                        }

                        if (_maxIntegerDigits > 0 && integerDigits > _maxIntegerDigits)
                        {
                            error = true;
                        }

                        // With a dot, all digits count against _max. Leading zeros are rejected by
                        // parsing the integer part and comparing lengths: 0012.50 parses to 12,
                        // which has two characters against four, so it fails, while 0.50 keeps 0
                        // and passes. A value like .5 gives an empty integer part, which
                        // Convert.ToInt64 cannot parse.
                        if (hasDot)
                        {
                            if (completeValue > _max)
                            {
                                error = true;
                            }
                            else if ((Convert.ToInt64(value.Substring(0, value.IndexOf(".")))).ToString().Length < value.Substring(0, value.IndexOf(".")).Length)
                            {
                                error = true;
                            }
                        }
                        else
                        {
                            // Without a dot, the decimal digits stay reserved, so _max 15 with
                            // _decimalPlaces 2 allows at most 13 digits. The same leading-zero
                            // test then applies to the whole value.
                            if (completeValue > (_max - _decimalPlaces))
                            {
                                error = true;
                            }
                            else if ((Convert.ToInt64(value)).ToString().Length < value.Length)
                            {
                                error = true;
                            }
                        }

                        // Parsed with InvariantCulture so that the dot is read as the decimal
                        // separator whatever the machine culture.
                        if (!_zero && !error && Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture) == 0)
                        {
                            error = true;
                        }

                        if (_maxValue > 0 && Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture) > _maxValue)
                        {
                            error = true;
                        }
                    }
                    #endregion
                }

                // The message template follows the same switches: variable or fixed decimals,
                // whether a minimum decimal count applies, and whether _maxValue is set.
                if (error)
                {
                    if (_variableDecimalLenght)
                    {

                        if (_maxValue == 0)
                        {
                            if (_minDecimalDigits > 0)
                            {
                                command.Engine.CreateError(
                                                  new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgNumericDecimalVariableWithMinDecimalValue, _max, _minDecimalDigits, _decimalPlaces, value)));
                            }
                            else
                            {
                                command.Engine.CreateError(
                                              new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgNumericDecimalVariable, _max, _decimalPlaces, value)));
                            }
                        }
                        else
                        {
                            if (_minDecimalDigits > 0)
                            {
                                command.Engine.CreateError(
                                                  new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgNumericDecimalVariableWithMinDecimalValueAndMaxValue, _max, _minDecimalDigits, _decimalPlaces, value, _maxValue)));
                            }
                            else
                            {
                                command.Engine.CreateError(
                                              new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgNumericDecimalVariableWithMaxValue, _max, _decimalPlaces, value, _maxValue)));
                            }
                        }
                    }
                    else
                    {
                        if (_maxValue == 0)
                        {
                            command.Engine.CreateError(
                                              new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(_zero ? ChainsConstants.msgNumericDecimal : ChainsConstants.msgNumericDecimalZero, _max, _decimalPlaces, value)));
                        }
                        else
                        {
                            command.Engine.CreateError(
                                              new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(_zero ? ChainsConstants.msgNumericDecimalWithMaxValue : ChainsConstants.msgNumericDecimalZeroWithMaxValue, _max, _decimalPlaces, value, _maxValue)));
                        }

                    }
                }
                // A blank optional value reaches here with no error, and the chain goes on.
                ExecuteNextChain(line, command);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // When the field is absent, the required-field error carries diagnostics: the
                // remaining fields, the stack trace, the command's Data when the command is an
                // AbstractTransformToXml, the line number, and the executing assembly's location
                // and full name.
                var data = string.Empty;
                if (command is AbstractTransformToXml)
                {
                    data = ((AbstractTransformToXml)command).Data;
                }

                if (!Empty)
                {
                    command.Engine.CreateError(
                          new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgFieldMissed),
                           $"Erro Verify - Message: {ex.Message} - {string.Join(",", line)} - StaclTrace: {Environment.StackTrace} - Data: {data} - Line: {command.NumberLine} - Diretório: {System.Reflection.Assembly.GetExecutingAssembly().Location} - Dll: {System.Reflection.Assembly.GetExecutingAssembly().FullName}")
                        );
                }
                else
                {
                    ExecuteNextChain(line, command);
                }
            }
            catch (Exception ex)
            {
                // Other exceptions, such as the FormatException from a value like .5, are reported
                // as unidentified, and the chain stops here.
                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgProblemUnidentified), ex.Message));
            }
        }
    }
}
