/*
 * Checks the vICMSDeson, motDesICMS and indDeduzDeson group, selected by this link's Tag. For
 * vICMSDeson, the line holds the amount at index 0 and motDesICMS at index 1, and both must be
 * filled or both be blank. When both are blank, a filled indDeduzDeson is also an error. A
 * non-blank amount is checked by Verify against a digit limit and an exact number of decimal
 * places. The two code fields are checked against the enumerator list by EnumCondition. The
 * vICMSDeson link writes the Empty flag, which the later checks and the
 * ArgumentOutOfRangeException handler read.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Generics
{
    public class IcmsDesonChain : AbstractVerifyChain, IVerifyChain
    {
        /// <summary>
        /// Total digit limit and required fractional digits, set by the numeric constructor; the
        /// enumerator constructor leaves them at zero.
        /// </summary>
        private int _max, _decimalPlaces;
        private bool _zero;
        private string[] _enumerator;

        public IcmsDesonChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces) : base(next, id, group, tag, empty)
        {
            _max = max;
            _decimalPlaces = decimalPlaces;
            // True lets a zero amount pass Verify and selects the msgNumericDecimal template; the
            // enumerator constructor leaves it false.
            _zero = true;
        }

        public IcmsDesonChain(IVerifyChain next, string id, string group, string tag, bool empty, string[] enumerator) : base(next, id, group, tag, empty)
        {
            _enumerator = enumerator;
        }

        public void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                // An empty list gives an empty string instead of throwing.
                string data = line.Count > 0 ? line[0] : string.Empty;
                var erro = false;

                if (Tag == "vICMSDeson")
                {
                    if (line.Count > 0)
                    {
                        // With only the amount present, motDesICMS is missing, so a combined
                        // pairing error is raised and no value checks run.
                        if (line.Count < 2)
                        {
                            var itemError = new TransformError(
                                    command.NumberLine,
                                    this.Id,
                                    this.Grupo,
                                    "vICMSDeson motDesICMS",
                                    string.Format("Os campos vICMSDeson e motDesICMS devem aparecer em conjunto ou não serem informados."));
                            command.Engine.CreateError(itemError);
                        }
                        else
                        {
                            // Overwrites the constructor's Empty flag: the pair is optional only
                            // when both fields are blank.
                            Empty = (string.IsNullOrEmpty(line[0]) && string.IsNullOrEmpty(line[1]));
                            if (!Empty)
                            {
                                if (string.IsNullOrEmpty(line[0]))
                                {
                                    var itemError = new TransformError(
                                                    command.NumberLine,
                                                    this.Id,
                                                    this.Grupo,
                                                    "vICMSDeson",
                                                    string.Format(ChainsConstants.msgIcmsDeson));
                                    command.Engine.CreateError(itemError);
                                }
                                else if (string.IsNullOrEmpty(line[1]))
                                {
                                    var itemError = new TransformError(
                                                    command.NumberLine,
                                                    this.Id,
                                                    this.Grupo,
                                                    "motDesICMS",
                                                    string.Format(ChainsConstants.msgIcmsDeson));
                                    command.Engine.CreateError(itemError);
                                }
                            }

                            else
                            {
                                // When both pair fields are blank, indDeduzDeson must be blank
                                // too. It is read at index 4 on lines with more than four fields
                                // and at index 2 otherwise. On a line with exactly two fields,
                                // line[2] throws, and the catch passes the line on because Empty
                                // is true.
                                if (line.Count > 4)
                                {
                                    if (!string.IsNullOrEmpty(line[4]))
                                    {
                                        var itemError = new TransformError(
                                                    command.NumberLine,
                                                    this.Id,
                                                    this.Grupo,
                                                    "indDeduzDeson",
                                                    string.Format("Quando informando o campo indDeduzDeson os campos vICMSDeson e motDesICMS devem aparecer em conjunto ou não serem informados."));
                                        command.Engine.CreateError(itemError);
                                    }
                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(line[2]))
                                    {
                                        var itemError = new TransformError(
                                                    command.NumberLine,
                                                    this.Id,
                                                    this.Grupo,
                                                    "indDeduzDeson",
                                                    string.Format("Quando informando o campo indDeduzDeson os campos vICMSDeson e motDesICMS devem aparecer em conjunto ou não serem informados."));
                                        command.Engine.CreateError(itemError);
                                    }
                                }
                            }

                            if (string.IsNullOrEmpty(data))
                            {
                                if (!Empty)
                                    erro = true;
                            }
                            else
                            {
                                // Verify returns true for an invalid amount.
                                erro = Verify(data)
                                    ;
                            }

                            if (erro)
                            {
                                // The template is chosen by _zero and filled with _max,
                                // _decimalPlaces and the raw value.
                                var itemError = new TransformError(
                                    command.NumberLine,
                                    this.Id,
                                    this.Grupo,
                                    this.Tag,
                                    string.Format(_zero ? ChainsConstants.msgNumericDecimal : ChainsConstants.msgNumericDecimalZero, _max, _decimalPlaces, data));
                                command.Engine.CreateError(itemError);
                            }
                        }
                    }
                    else
                    {
                        this.Empty = true;
                    }

                }
                else if (Tag == "motDesICMS" && line.Count > 0)
                {
                    // erro is still false here, so EnumCondition alone decides the result.
                    erro = EnumCondition(command, data, erro);
                }
                else if (Tag == "indDeduzDeson" && line.Count > 0)
                {
                    erro = EnumCondition(command, data, erro);
                }

                // Pads an empty line with one blank field so the next links can read index 0.
                if (line.Count == 0 && Tag == "vICMSDeson")
                    line = new List<string>() { "" };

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
                    // Reached when a pair or indDeduzDeson index is missing; while the group is
                    // blank, the chain continues.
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
        /// A blank value fails only when Empty is false; otherwise data must equal one enumerator
        /// entry. On failure, one error lists the allowed values, e.g. "0, 1, ", and the flag is
        /// returned.
        /// </summary>
        private bool EnumCondition(ITransformToXmlCommand command, string data, bool erro)
        {
            if (string.IsNullOrEmpty(data))
            {
                if (!Empty)
                    erro = true;
            }
            else if (!this._enumerator.ToList().Any(x => x.Equals(data)))
                erro = true;

            if (erro)
            {
                var enuns = string.Empty;
                for (int i = 0; i < this._enumerator.Length; i++)
                    enuns += this._enumerator[i] + ", ";
                string msg = string.Format(ChainsConstants.msgEnum, enuns, data);
                var itemError = new TransformError(command.NumberLine, this.Id, this.Grupo, this.Tag, msg, "");
                command.Engine.CreateError(itemError);
            }

            return erro;
        }

        /// <summary>
        /// Returns true when data is not a plain decimal number that fits the limits. First, a
        /// character scan counts digits before and after the point. Then it checks the fractional
        /// digit count, the total digit count and leading zeros. Example with _max 15 and
        /// _decimalPlaces 2: "12.34" passes, "12.3" fails on the fractional count, and "012.34"
        /// fails on the leading zero.
        /// </summary>
        private bool Verify(string data)
        {
            char[] x = data.ToCharArray();
            int decimalCount = 0, stringCount = 0, intergerCount = 0;
            bool decimalOnly = false, erro = false;

            foreach (var item in x)
            {
                // A second '.' marks an error but scanning goes on. Any other non-digit, such as
                // '-', ',' or a space, stops the scan with an error.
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
                // A point with no digits after it, as in "12.", counts as an error through the
                // decimalOnly branch.
                if (decimalCount != 0)
                {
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
                    // stringCount counts digits on both sides of the point but not the point
                    // itself, so "123.45" gives 5. The round trip through Int64 flags leading
                    // zeros: "007" prints as "7", which is shorter. An empty integer part, as in
                    // ".50", makes Convert.ToInt64 throw, and ExecuteChain reports it as an
                    // unidentified problem.
                    if (stringCount > _max)
                        erro = true;
                    else if (Convert.ToInt64(data.Substring(0, data.IndexOf("."))).ToString().Length < data.Substring(0, data.IndexOf(".")).Length)
                        erro = true;
                }
                else
                {
                    // Without a point the value is whole units, so it may have at most _max -
                    // _decimalPlaces digits, e.g. 13 when _max is 15 and _decimalPlaces is 2.
                    if (stringCount > (_max - _decimalPlaces))
                        erro = true;
                    else if (!string.IsNullOrWhiteSpace(data))
                    {
                        if (Convert.ToInt64(data).ToString().Length < data.Length)
                            erro = true;
                    }

                }

                // With _zero false, a value equal to zero such as "0.00" is rejected.
                if (!_zero && !erro && Convert.ToDouble(data) == 0)
                    erro = true;
            }


            return erro;
        }
    }
}
