/*
 * Checks header-style fields such as version, lot id, model, environment, emission process and
 * process version, and can first fill blanks from engine parameters. The rule for each Tag is
 * chosen on every call: an allowed-value list searched with Array.BinarySearch, a digits-only
 * length range, or a free-text length range with barred characters. A format failure is reported
 * through command.Engine.CreateError and the chain then continues. A required field missing from
 * the list, or any other exception, is reported and stops the chain.
 */
using System;
using System.Text.RegularExpressions;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using JalvaTec.eForms.DataServices.Extensions;
using System.Collections.Generic;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Generics
{
    public class AutomaticFieldsChain : AbstractVerifyChain, IVerifyChain
    {
        /// <summary>
        /// Rule state chosen from Tag on each call. _typeField 0 means an allowed-value list in
        /// _enumerator, 1 means digits only with length _min.._max, and 2 means free text with
        /// length _min.._max. These are assigned only when the engine is TransformToXmlEngineNFe400
        /// and Tag matches a case; otherwise they keep whatever values they already hold.
        /// </summary>
        string[] _enumerator;
        int _min, _max, _typeField;

        public AutomaticFieldsChain(IVerifyChain next, string id, string group, string tag, bool empty) : base(next, id, group, tag, empty)
        {
        }

        public void ExecuteChain(List<string> line, TransformEngines.TxtToXml.ITransformToXmlCommand command)
        {
            try
            {
                // An empty list makes line[0] throw ArgumentOutOfRangeException, which is handled
                // below as a missing field.
                var value = line[0];
                // Here error stays true while the value passes, and each failed check sets it to
                // false.
                bool error = true;

                if (command.Engine.GetType().IsEqualsAny(typeof(TransformToXmlEngineNFe400)))
                {
                    switch (Tag)
                    {
                        case "cancNFe": //Cancelamento DPEC
                            _enumerator = ChainsConstants.EnumVersionCancInut; _typeField = 0;
                            break;
                        case "enviNFe":
                            _enumerator = ChainsConstants.EnumVersionNFe400; _typeField = 0;
                            break;
                        case "inutNFe": //Inutilização
                            _enumerator = ChainsConstants.EnumVersionCancInutNFe400; _typeField = 0;
                            break;
                        case "nfe":
                            _enumerator = ChainsConstants.EnumVersionNFe400; _typeField = 0;
                            break;
                        case "idLote":
                            _min = 1; _max = 15; _typeField = 1;
                            break;
                        case "mod":
                            _enumerator = ChainsConstants.EnumMod; _typeField = 0;
                            break;
                        case "tpAmb":
                            _enumerator = ChainsConstants.EnumTpAmb; _typeField = 0;
                            break;
                        case "procEmi":
                            _enumerator = ChainsConstants.EnumProcEmi; _typeField = 0;
                            break;
                        case "verProc":
                            _min = 1; _max = 20; _typeField = 2;
                            break;
                    }
                }

                // With InsertAutomaticFields on, a blank value is replaced by the matching
                // Automatic parameter before checking. Only the local value changes; line[0] keeps
                // the blank.
                if (command.Engine.Parans.InsertAutomaticFields)
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        switch (Tag)
                        {
                            case "cancNFe":
                                value = command.Engine.Parans.AutomaticVersion;
                                break;
                            case "enviNFe":
                                value = command.Engine.Parans.AutomaticVersion;
                                break;
                            case "inutNFe":
                                value = command.Engine.Parans.AutomaticVersion;
                                break;
                            case "nfe":
                                value = command.Engine.Parans.AutomaticVersion;
                                break;
                            case "idLote":
                                value = command.Engine.Parans.AutomaticLote;
                                break;
                            case "mod":
                                value = command.Engine.Parans.AutomaticMod;
                                break;
                            case "tpAmb":
                                value = command.Engine.Parans.AutomaticTpAmb;
                                break;
                            case "procEmi":
                                value = command.Engine.Parans.AutomaticProcEmi;
                                break;
                            case "verProc":
                                value = command.Engine.Parans.AutomaticVerProc;
                                break;
                        }
                    }
                }

                // A blank required value fails here. A blank optional value goes on to the
                // per-type checks, which let it through.
                if (string.IsNullOrEmpty(value) && !Empty)
                {
                    error = false;
                }

                if (_typeField == 0)
                {
                    if (!Empty || !string.IsNullOrEmpty(value))
                    {
                        // Array.BinarySearch only finds values reliably if each ChainsConstants
                        // list is sorted by the default string comparer.
                        if (Array.BinarySearch(_enumerator, value) < 0)
                        {
                            error = false;
                        }
                    }


                    if (!error)
                    {
                        // Builds the list of allowed values for the message by appending each one
                        // followed by a comma and space, so the values 1 and 2 give "1, 2, ".
                        if (_enumerator.Length > 0)
                        {
                            string enums = string.Empty;
                            for (var i = 0; i < _enumerator.Length; i++)
                            {
                                enums += _enumerator[i] + ", ";
                            }

                            command.Engine.CreateError(
                                new TransformError(command.NumberLine, Id, Grupo, Tag,
                                    string.Format(ChainsConstants.msgEnum, enums, value), ""));
                        }

                    }
                }
                else if (_typeField == 1)
                {
                    // Any non-digit character fails the field. The loop keeps going after that,
                    // but the outcome is unchanged.
                    foreach (char c in value.ToCharArray())
                    {
                        if (!char.IsDigit(c))
                        {
                            error = false;
                        }
                    }

                    // An optional blank skips the length test; otherwise the length must lie in
                    // _min.._max. For idLote (1..15), sixteen digits fail, and so does an empty
                    // required value.
                    if (!(Empty && value.Length == 0) && (value.Length < _min || value.Length > _max))
                    {
                        error = false;
                    }

                    // The message template differs for optional and required fields and carries
                    // the range and the value read.
                    if (!error)
                        command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(Empty ? ChainsConstants.msgNumericIntegerWithZeroOptional : ChainsConstants.msgNumericIntegerWithZero, _min, _max, value)));

                }
                else if (_typeField == 2)
                {
                    if (!(Empty && value.Length == 0) && (value.Length < _min || value.Length > _max))
                    {
                        error = false;
                    }

                    // A double quote, ampersand, apostrophe, less-than sign, greater-than sign or
                    // euro sign anywhere in the value fails the field.
                    Regex regex = new Regex("[\"&'<>€]");

                    if (regex.Match(value).Success)
                    {
                        error = false;
                    }

                    if (!error)
                        command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(Empty ? ChainsConstants.msgCharactersOptional : ChainsConstants.msgCharacters, _min, _max, value), ""));

                }

                // This also runs after a reported format error, so one bad field does not stop the
                // remaining links.
                ExecuteNextChain(line, command);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // The list held no field for this link. A required field is reported and the chain
                // stops, while an optional one hands the empty list on.
                if (!Empty)
                {
                    command.Engine.CreateError(
                          new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgFieldMissed), ex.Message)
                        );
                }
                else
                {
                    ExecuteNextChain(line, command);
                }
            }
            catch (Exception ex)
            {
                // Any other exception is reported as an unidentified problem, and the chain stops
                // here.
                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgProblemUnidentified), ex.Message));
            }
        }
    }
}
