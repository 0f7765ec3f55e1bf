/*
 * Validates a CTe access key field taken from the first item of a TXT line, as one link in a
 * verification chain built on AbstractVerifyChain. The value has its "CTe" or "ID" prefix stripped
 * and must then hold only digits and uppercase letters. Grupo then selects the prefix and length
 * rules. When the engine's CalcDigitVerifier parameter is off, the 44th key digit is also compared
 * with DataServiceHelper.CheckVerifierDigit over the first 43. Problems are recorded through
 * command.Engine.CreateError rather than thrown, and the next link runs afterwards except when the
 * character check fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.Extensions.Helper;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.CTe
{
    /// <summary>
    /// Cadeia de verificação da chave de acesso do CTe
    /// </summary>
    public class CteKeyChain : AbstractVerifyChain, IVerifyChain
    {
        #region Constantes

        /// <summary>
        /// Máximo de dígitos do CTe completo com o leitor óptico
        /// </summary>
        private static readonly int MaxNumberNumberWithDigit = 44;
        /// <summary>
        /// Máximo de dígitos do CTe completo sem o leitor óptico
        /// </summary>
        private static readonly int MaxNumberNumberNoDigit = 43;
        /// <summary>
        /// Máximo de dígitos da ID da inutilização com o leitor óptico
        /// </summary>
        private static readonly int CTeInutKeyLength = 39;

        #endregion

        #region Constructors

        /// <summary>
        /// Takes no key-specific settings: the lengths are the class constants, so group, tag and
        /// the Empty flag are all that vary between instances.
        /// </summary>
        public CteKeyChain(IVerifyChain next, string id, string group, string tag, bool empty) : base(next, id, group, tag, empty)
        {
        }

        #endregion

        #region Interfaces

        /// <summary>
        /// Execução da cadeia de responsabilidade do segmento
        /// </summary>
        /// <param name="line">Linha do txt dividida em suas partes</param>
        /// <param name="command">Comando com parametros necessários para validar os segmentos em suas devidas cadeias definidas</param>
        public void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            // For the chCTe tag the literal "ID" is put in front of the value, so it is checked
            // under the same "ID" prefix rules as a full identifier; other tags keep the value as
            // read.
            var errorData = "";
            if (Tag == "chCTe")
                errorData = "ID";

            // The unprefixed value is kept so that each error message shows the field as it was
            // written; every error branch below resets errorData to it before formatting.
            var originalData = line[0];

            // An optional key (refCTeCanc) left empty is not checked.
            if (Empty && string.IsNullOrEmpty(originalData))
            {
                ExecuteNextChain(line, command);
                return;
            }

            errorData += line[0];
            // Only one prefix is removed, tried in this order; for example "CTe" followed by 44
            // digits leaves the 44 digits, while a value with neither prefix is taken whole.
            var allNumbers = errorData.StartsWith("CTe") ? errorData.Substring(3) : errorData.StartsWith("ID") ? errorData.Substring(2) : errorData;

            // Lowercase letters, spaces and punctuation fail here; the prefix letters were removed
            // first so they are not tested. This is the only failure that returns at once, so
            // later links of the chain are not run for this line.
            if (allNumbers.Any(c => (!char.IsDigit(c) && (c < 'A' || c > 'Z'))))
            {
                errorData = originalData;
                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgIdKey, MaxNumberNumberWithDigit, errorData)));
                return;
            }
            else
            {
                // SEGMENTO INFCANC
                if (Grupo.Equals(@"<infCanc>"))
                {
                    // A missing "ID" is reported but checking goes on, so one value can produce
                    // both this error and a length or digit error.
                    if (!errorData.StartsWith("ID"))
                    {
                        errorData = originalData;
                        command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgIdLiteral, "ID", errorData)));
                    }

                    // With CalcDigitVerifier set, a key of 43 or 44 characters after the prefix is
                    // accepted and no verifier digit is compared.
                    if (command.Engine.Parans.CalcDigitVerifier)
                    {
                        if (MaxNumberNumberNoDigit != allNumbers.Length && MaxNumberNumberWithDigit != allNumbers.Length)
                        {
                            errorData = originalData;
                            command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgIdKey, MaxNumberNumberWithDigit, errorData)));
                        }
                    }
                    else
                    {
                        // Subtracting 2 counts the characters after an "ID" prefix: "ID" plus 44
                        // digits is 46 characters, giving 44, which passes.
                        if (MaxNumberNumberWithDigit != errorData.Length-2)
                        {
                            errorData = originalData;
                            command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgIdKey, MaxNumberNumberWithDigit, errorData)));
                        }
                        else
                        {
                            #region Verificador
                            
                            // The 43 characters after the two-character prefix form the key body,
                            // and the single character at index 45 is its stored verifier; a
                            // mismatch reports the computed digit together with the original
                            // value.
                            var verifierDigit = DataServiceHelper.CheckVerifierDigit(errorData.Substring(2, MaxNumberNumberNoDigit));
                            if (verifierDigit != errorData.Substring(MaxNumberNumberNoDigit + 2, MaxNumberNumberWithDigit - MaxNumberNumberNoDigit))
                            {
                                errorData = originalData;
                                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgIdKeyDigit, verifierDigit, errorData)));
                            }

                            #endregion
                        }
                    }
                }
                // SEGMENTO INFINUT
                else if (Grupo.Equals(@"<infInut>"))
                {
                    // Identifiers in this group must start with "ID" and then hold exactly 39
                    // characters; the length test runs only when the prefix is present, and no
                    // verifier digit is checked here.
                    if (!errorData.StartsWith("ID"))
                    {
                        errorData = originalData;
                        command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgIdLiteral, "ID", errorData)));
                    }
                    else if (CTeInutKeyLength != errorData.Length-2)
                    {
                        errorData = originalData;
                        command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgIdKey, CTeInutKeyLength, errorData)));
                    }
                }
                else if (Grupo.Equals(@"<cteCancInut>"))
                {
                    // This group measures allNumbers, so the key may carry "ID", "CTe" or no
                    // prefix at all.
                    if (command.Engine.Parans.CalcDigitVerifier)
                    {
                        if (MaxNumberNumberNoDigit != allNumbers.Length && MaxNumberNumberWithDigit != allNumbers.Length)
                        {
                            errorData = originalData;
                            command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgIdKey, MaxNumberNumberWithDigit, errorData)));
                        }
                    }
                    else
                    {
                        if (MaxNumberNumberWithDigit != allNumbers.Length)
                        {
                            errorData = originalData;
                            command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgIdKey, MaxNumberNumberWithDigit, errorData)));
                        }
                        else
                        {
                            #region Verificador

                            // Here the verifier is taken straight from the stripped key:
                            // characters 0 to 42 are the body and character 43 is compared with
                            // the computed digit.
                            var verifierDigit = DataServiceHelper.CheckVerifierDigit(allNumbers.Substring(0, MaxNumberNumberNoDigit));
                            if (verifierDigit != allNumbers.Substring(MaxNumberNumberNoDigit, MaxNumberNumberWithDigit - MaxNumberNumberNoDigit))
                            {
                                errorData = originalData;
                                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgIdKeyDigit, verifierDigit, errorData)));
                            }

                            #endregion
                        }
                    }
                }
                // SEGMENTO INFCTE
                else
                {
                    // Any other group, including infCte, expects the "CTe" prefix; a missing
                    // prefix is reported and the length checks still run.
                    if (!errorData.StartsWith("CTe"))
                    {
                        errorData = originalData;
                        command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgIdLiteral, "CTe", errorData)));
                    }

                    if (command.Engine.Parans.CalcDigitVerifier)
                    {
                        // Subtracting 3 counts the characters after a "CTe" prefix, so "CTe" plus
                        // 44 digits is 47 characters, giving 44; 43 is also accepted in this mode.
                        if (MaxNumberNumberNoDigit != errorData.Length-3 && MaxNumberNumberWithDigit != errorData.Length-3)
                        {
                            errorData = originalData;
                            command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgIdKey, MaxNumberNumberWithDigit, errorData)));
                        }
                    }
                    else
                    {
                        if (MaxNumberNumberWithDigit != errorData.Length-3)
                        {
                            errorData = originalData;
                            command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgIdKey, MaxNumberNumberWithDigit, errorData)));
                        }
                        else
                        {
                            #region Verificador

                            // Body is Substring(3, 43) and the stored verifier is the single
                            // character at index 46, right after it.
                            var verifierDigit = DataServiceHelper.CheckVerifierDigit(errorData.Substring(3, MaxNumberNumberNoDigit));
                            if (verifierDigit != errorData.Substring(MaxNumberNumberNoDigit+3, MaxNumberNumberWithDigit - MaxNumberNumberNoDigit))
                            {
                                errorData = originalData;
                                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgIdKeyDigit, verifierDigit, errorData)));
                            }

                            #endregion
                        }
                    }
                }
            }

            // Reached after every group branch whether or not errors were recorded, so later
            // fields on the line are still validated.
            ExecuteNextChain(line, command);
        }
        #endregion
    }
}
