/*
 * Checks the vBCSTRet and vICMSSTRet pair of amounts. Only a link whose Tag is vBCSTRet does any
 * checking. It reads indexes 0 and 1, sets Empty when both are blank, reports whichever one is
 * blank when the other is filled, and runs Verify on index 0. Links with any other Tag pass the
 * line straight on. Verify applies digit-count, decimal-place and leading-zero rules to the
 * amount.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Generics
{
    public class IcmsStChain : AbstractVerifyChain, IVerifyChain
    {
        private int _max, _decimalPlaces;
        /// <summary>
        /// The single constructor sets this to true, so zero amounts pass and msgNumericDecimal is
        /// the template chosen.
        /// </summary>
        private bool _zero;

        public IcmsStChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces) : base(next, id, group, tag, empty)
        {
            _max = max;
            _decimalPlaces = decimalPlaces;
            _zero = true;
        }

        public void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                // line[0] on an empty list throws here and is handled by the
                // ArgumentOutOfRangeException catch.
                string cont = line[0];
                var erro = false;

                if (Tag == "vBCSTRet")
                {
                    // A one-field line throws on line[1] before the assignment, so the catch still
                    // sees the previous Empty value.
                    Empty = (string.IsNullOrEmpty(line[0]) && string.IsNullOrEmpty(line[1]));
                    if (!Empty)
                    {
                        // Empty is false, so at most one of the two fields is blank and at most
                        // one of these two errors is raised.
                        if (string.IsNullOrEmpty(line[0]))
                        {
                            var itemError = new TransformError(
                                                    command.NumberLine,
                                                    this.Id,
                                                    this.Grupo,
                                                    "vBCSTRet",
                                                    string.Format(_zero ? ChainsConstants.msgNumericDecimal : ChainsConstants.msgNumericDecimalZero, _max, _decimalPlaces, line[0]));
                            command.Engine.CreateError(itemError);
                        }

                        if (string.IsNullOrEmpty(line[1]))
                        {
                            var itemError = new TransformError(
                                                    command.NumberLine,
                                                    this.Id,
                                                    this.Grupo,
                                                    "vICMSSTRet",
                                                    string.Format(_zero ? ChainsConstants.msgNumericDecimal : ChainsConstants.msgNumericDecimalZero, _max, _decimalPlaces, line[1]));
                            command.Engine.CreateError(itemError);
                        }
                    }

                    // A blank value passes Verify, because no characters are scanned and the Int64
                    // check is skipped for blank text.
                    erro = Verify(cont)
                        ;
                }

                // Amount errors are reported under this link's own Tag, separately from the
                // pairing errors above.
                if (erro)
                {
                    var itemError = new TransformError(
                        command.NumberLine,
                        this.Id,
                        this.Grupo,
                        this.Tag,
                        string.Format(_zero ? ChainsConstants.msgNumericDecimal : ChainsConstants.msgNumericDecimalZero, _max, _decimalPlaces, cont));
                    command.Engine.CreateError(itemError);
                }
                ExecuteNextChain(line, command);
            }
            catch (System.ArgumentOutOfRangeException ex)
            {
                if (!Empty)
                {
                    var itemError = new TransformError(command.NumberLine, this.Id, this.Grupo, this.Tag,
                                                       string.Format(ChainsConstants.msgFieldMissed), ex.Message);
                    command.Engine.CreateError(itemError);
                }
                else
                {
                    ExecuteNextChain(line, command);
                }
            }
            catch (System.Exception ex)
            {
                var itemError = new TransformError(command.NumberLine, this.Id, this.Grupo, this.Tag,
                                                   string.Format(ChainsConstants.msgProblemUnidentified), ex.Message);
                command.Engine.CreateError(itemError);
            }
        }

        /// <summary>
        /// Returns true when data is not a plain decimal number within the limits. For example,
        /// with _max 15 and _decimalPlaces 2, "1234567890123.45" passes while "12345678901234"
        /// fails for having too many whole digits.
        /// </summary>
        private bool Verify(string data)
        {
            char[] x = data.ToCharArray();
            int decimalCount = 0, stringCount = 0, intergerCount = 0;
            bool decimalOnly = false, erro = false;

            foreach (var item in x)
            {
                // Any non-digit other than '.' stops the scan, so "-1.00" and "1,00" are invalid.
                if (!char.IsDigit(item))
                {
                    if (item == '.')
                    {
                        if (!decimalOnly)
                        {
                            decimalOnly = true;
                            continue;
                        }
                        else
                        {
                            erro = true;
                            continue;
                        }

                    }

                    erro = true;

                    break;
                }

                if (decimalOnly)
                    decimalCount++;
                else
                    intergerCount++;

                stringCount++;
            }

            if (!erro)
            {
                if (decimalCount != 0)
                {
                    // The fractional digit count must match exactly, so with two places "1.5" and
                    // "1.500" both fail.
                    if ((decimalCount != _decimalPlaces))
                        erro = true;
                }
                else
                {
                    if (decimalOnly)
                        erro = true;
                }

                if (decimalOnly)
                {
                    // Digits are counted on both sides of the point but the point is not, and
                    // leading zeros such as "01.00" fail the Int64 round trip.
                    if (stringCount > _max)
                        erro = true;
                    else if (Convert.ToInt64(data.Substring(0, data.IndexOf("."))).ToString().Length < data.Substring(0, data.IndexOf(".")).Length)
                        erro = true;
                }
                else
                {
                    // A value without a point may use only _max - _decimalPlaces digits.
                    if (stringCount > (_max - _decimalPlaces))
                        erro = true;
                    else if (!string.IsNullOrWhiteSpace(data))
                    {
                        if (Convert.ToInt64(data).ToString().Length < data.Length)
                            erro = true;
                    }

                }

                if (!_zero && !erro && Convert.ToDouble(data) == 0)
                    erro = true;
            }


            return erro;
        }
    }
}
