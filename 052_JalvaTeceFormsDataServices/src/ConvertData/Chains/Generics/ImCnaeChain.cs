using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Generics
{
    /// <summary>
    /// Classe responsável por conter as validações da chain geradas no arquivo xml
    /// </summary>
    public class ImCnaeChain : RangeVerifyChain, IVerifyChain
    {
        /// <summary>
        /// IE
        /// </summary>
        static private bool _empty;
        /// <summary>
        /// Construtor para criar uma nova instância de <see cref="ImCnaeChain"/>
        /// </summary>
        /// <param name="next">A próxima <see cref="IVerifyChain"/></param>
        /// <param name="id">TransformError Id</param>
        /// <param name="group">TransformError Grupo</param>
        /// <param name="tag">TransformError Tag</param>
        /// <param name="empty">TransformError Bool que avalia se o objeto é vazio</param>
        /// <param name="min">TransformError Inteiro contendo o numero mínimo</param>
        /// <param name="max">TransformError Inteiro contendeo o numero máximo</param>
        public ImCnaeChain(IVerifyChain next, string id, string group, string tag, bool empty, int min, int max) : base(next, id, group, tag, empty, min, max) { }

        /// <summary>
        /// Execução de chain para validar as informações de VerificaIE e CNAEImpressor
        /// </summary>
        /// <param name="line">Linha contendo informações da NF</param>
        /// <param name="command">Comando vincluado do evento de erro</param>
        public void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            // Any exception stops this chain unless it is an index error on an optional field. An
            // index error here means the line has run out of fields.
            try
            {
                // Pega a próxima letra para ser verificada de acordo com a seqüencia
                string value = line[0];
                // This flag is inverted: it starts true and is set to false on any failure, so
                // false means the field failed.
                bool hasError = true;

                // _empty is static, so every instance shares it. A CNAE instance therefore starts
                // from the value left by the most recent IM check, in any instance, rather than
                // from its own constructor flag.
                Empty = _empty;
                // The IM branch reads both line[0] and line[1], so an IM line with a single field
                // throws and is handled by the catch below.
                if (Tag == "IM")
                {
                    // Both IM and the following field blank marks the pair as absent, so a blank
                    // IM is allowed. IM alone blank is not.
                    if (String.IsNullOrEmpty(line[0]) && String.IsNullOrEmpty(line[1]))
                    {
                        _empty = true;
                    }
                    else
                    {
                        _empty = false;
                    }

                    // This overwrites the constructor's empty flag for this instance as well as
                    // for later CNAE checks.
                    Empty = _empty;

                    if (String.IsNullOrEmpty(value))
                    {
                        if (!Empty)
                            hasError = false;
                    }
                    else
                    {
                        // Length is checked against the inclusive Min..Max range. The character
                        // set below is checked separately, so both failures give one error.
                        if (value.Length < Min || value.Length > Max)
                            hasError = false;

                        // A match on any character in this set rejects the value.
                        Regex regex = new Regex(@"[\x22\x26\x27\x3c\x3e\u20ac]");
                        if (regex.Match(value).Success)
                            hasError = false;
                    }

                    // Se houver algum problema com a letra captada seta erro
                    if (hasError == false)
                    {
                        command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, String.Format(ChainsConstants.msgCharacters, Min, Max, value), ""));
                    }
                }
                else if (Tag == "CNAE")
                {
                    // Se não conseguiu captar alguma das letras obrigatórias
                    // excessão será lançada e adicionada as instâncias de tratamento
                    if (string.IsNullOrEmpty(value))
                    {
                        if (!Empty)
                            hasError = false;

                    }
                    else
                    {
                        // Every character must satisfy Char.IsDigit, and the loop does not stop at
                        // the first failure.
                        foreach (var c in value.ToCharArray())
                        {
                            if (!Char.IsDigit(c))
                                hasError = false;
                        }

                        // Verifica a quantidade de caracteres captados da expressão regular foi diferente do delimitado
                        if (value.Length < Min || value.Length > Max)
                            hasError = false;
                    }

                    if (hasError == false)
                    {
                        command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgNumericIntegerWithZero, Min, Max, value)));
                    }
                }
                // Chama a próxima chain a ser executada
                ExecuteNextChain(line, command);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // The line has fewer fields than this check reads. A required field reports it as
                // missing and ends the chain; an optional one lets the chain continue.
                if (!Empty)
                {
                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgFieldMissed), ex.Message));
                }
                else
                {
                    // Chama a próxima chain a ser executada
                    ExecuteNextChain(line, command);
                }
            }
            catch (Exception ex)
            {
                // Any other failure is reported and the rest of the chain is not run.
                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, String.Format(ChainsConstants.msgProblemUnidentified), ex.Message));
            }

        }
    }
}
