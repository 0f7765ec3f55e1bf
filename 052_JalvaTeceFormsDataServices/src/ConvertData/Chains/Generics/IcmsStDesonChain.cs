/*
 * Checks the vICMSSTDeson and motDesICMSST pair, chosen by Tag. The vICMSSTDeson link expects the
 * amount at index 0 and the reason code at index 1, and requires both or neither. It sets the
 * Empty flag from that and checks a non-blank amount with Verify. The motDesICMSST link checks its
 * value against the enumerator list. For vICMSSTDeson, an empty line is padded so the next link
 * can still read index 0.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Generics
{
    /// <summary>
    /// Declared without an access modifier, so only code in the same assembly can use it.
    /// </summary>
    class IcmsStDesonChain : AbstractVerifyChain, IVerifyChain
    {
        /// <summary>
        /// Digit limit and required fractional digits, set by the numeric constructor.
        /// </summary>
        private int _max, _decimalPlaces;
        private bool _zero;
        /// <summary>
        /// Allowed reason codes, set by the enumerator constructor and read by the motDesICMSST
        /// branch.
        /// </summary>
        private string[] _enumerator;

        public IcmsStDesonChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces) : base(next, id, group, tag, empty)
        {
            _max = max;
            _decimalPlaces = decimalPlaces;
            _zero = true;
        }

        public IcmsStDesonChain(IVerifyChain next, string id, string group, string tag, bool empty, string[] enumerator) : base(next, id, group, tag, empty)
        {
            _enumerator = enumerator;
        }

        public void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                // An empty list yields an empty string here instead of throwing.
                string data = line.Count > 0 ? line[0] : string.Empty;
                var erro = false;

                if (Tag == "vICMSSTDeson")
                {
                    if (line.Count > 0)
                    {
                        // A lone amount means the reason code is missing, so a combined pairing
                        // error is raised and the value checks are skipped.
                        if (line.Count < 2)
                        {
                            var itemError = new TransformError(
                                    command.NumberLine,
                                    this.Id,
                                    this.Grupo,
                                    "vICMSSTDeson motDesICMSST",
                                    string.Format("Os campos vICMSSTDeson e motDesICMSST devem aparecer em conjunto ou não serem informados."));
                            command.Engine.CreateError(itemError);
                        }
                        else
                        {
                            // Overwrites the constructor's Empty flag: the pair is optional only
                            // when both fields are blank.
                            Empty = (string.IsNullOrEmpty(line[0]) && string.IsNullOrEmpty(line[1]));
                            if (!Empty)
                            {
                                // Names whichever field is blank; both cases use the msgIcmsDeson
                                // template.
                                if (string.IsNullOrEmpty(line[0]))
                                {
                                    var itemError = new TransformError(
                                                    command.NumberLine,
                                                    this.Id,
                                                    this.Grupo,
                                                    "vICMSSTDeson",
                                                    string.Format(ChainsConstants.msgIcmsDeson));
                                    command.Engine.CreateError(itemError);
                                }
                                else if (string.IsNullOrEmpty(line[1]))
                                {
                                    var itemError = new TransformError(
                                                    command.NumberLine,
                                                    this.Id,
                                                    this.Grupo,
                                                    "motDesICMSST",
                                                    string.Format(ChainsConstants.msgIcmsDeson));
                                    command.Engine.CreateError(itemError);
                                }
                            }

                            // A blank amount with a filled code sets erro here as well, so that
                            // line gets two errors: the pairing one above and a numeric one below.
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
                        // With no fields the group counts as absent, and no error is raised.
                        this.Empty = true;
                    }

                }
                else if (Tag == "motDesICMSST" && line.Count > 0)
                {
                    // A blank code fails only when Empty is false; otherwise the code must equal
                    // an enumerator entry exactly.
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
                        // Lists the allowed codes for the message, e.g. "3, 9, 12, ".
                        for (int i = 0; i < this._enumerator.Length; i++)
                            enuns += this._enumerator[i] + ", ";
                        string msg = string.Format(ChainsConstants.msgEnum, enuns, data);
                        var itemError = new TransformError(command.NumberLine, this.Id, this.Grupo, this.Tag, msg, "");
                        command.Engine.CreateError(itemError);
                    }
                }

                // Pads an empty list with one blank field for the next links.
                if (line.Count == 0 && Tag == "vICMSSTDeson")
                    line = new List<string>() { "" };

                ExecuteNextChain(line, command);
            }
            catch (System.ArgumentOutOfRangeException ex)
            {
                // A missing index on an optional group continues down the chain; on a required one
                // it is reported.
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
                // Any other exception is reported generically and stops the chain for this line.
                var itemError = new TransformError(command.NumberLine, this.Id, this.Grupo, this.Tag,
                                                   string.Format(ChainsConstants.msgProblemUnidentified), ex.Message);
                command.Engine.CreateError(itemError);
            }
        }


        /// <summary>
        /// Returns true when data is not a plain decimal number within the limits. With
        /// _decimalPlaces 2, "100.00" passes, "100.0" fails on the fractional count, and "1..00"
        /// fails on the second point.
        /// </summary>
        private bool Verify(string data)
        {
            char[] x = data.ToCharArray();
            int decimalCount = 0, stringCount = 0, intergerCount = 0;
            bool decimalOnly = false, erro = false;

            foreach (var item in x)
            {
                // Any character other than a digit or '.' ends the scan with an error.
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
                    // A point must be followed by exactly _decimalPlaces digits; a trailing point
                    // with none fails in the else branch.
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
                    // Leading zeros in the whole part fail: "007.50" turns into "7" after the
                    // Int64 round trip and is shorter, while "0.50" keeps its length and passes.
                    if (stringCount > _max)
                        erro = true;
                    else if (Convert.ToInt64(data.Substring(0, data.IndexOf("."))).ToString().Length < data.Substring(0, data.IndexOf(".")).Length)
                        erro = true;
                }
                else
                {
                    // Without a point, the limit on whole digits is _max - _decimalPlaces.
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
