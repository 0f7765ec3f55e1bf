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
    public class ImCnaeChainNFe400 : RangeVerifyChain, IVerifyChain
    {
        /// <summary>
        /// Construtor para criar uma nova instância de <see cref="ImCnaeChainNFe400"/>
        /// </summary>
        /// <param name="next">A próxima <see cref="IVerifyChain"/></param>
        /// <param name="id">TransformError Id</param>
        /// <param name="group">TransformError Grupo</param>
        /// <param name="tag">TransformError Tag</param>
        /// <param name="empty">TransformError Bool que avalia se o objeto é vazio</param>
        /// <param name="min">TransformError Inteiro contendo o numero mínimo</param>
        /// <param name="max">TransformError Inteiro contendeo o numero máximo</param>
        public ImCnaeChainNFe400(IVerifyChain next, string id, string group, string tag, bool empty, int min, int max) : base(next, id, group, tag, empty, min, max) { }

        /// <summary>
        /// Execução de chain para validar as informações de VerificaIE e CNAEImpressor
        /// </summary>
        /// <param name="line">Linha contendo informações da NF</param>
        /// <param name="command">Comando vincluado do evento de erro</param>
        public void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            // This class has the same rules as ImCnaeChainNFe310, including its message constant.
            try
            {
                // Pega a próxima letra para ser verificada de acordo com a seqüencia
                string value = line[0];
                // This flag is inverted: false means the field failed.
                bool hasError = true;

                if (Tag == "IM")
                {
                    // A blank IM with a filled second field is reported here, and the general IM
                    // checks still follow.
                    if (String.IsNullOrEmpty(line[0]) && !String.IsNullOrEmpty(line[1]))
                    {
                        command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, String.Format(ChainsConstants.msgImCnaeNFe310)));
                    }

                    if (String.IsNullOrEmpty(value))
                    {
                        if (!Empty)
                            hasError = false;
                    }
                    else
                    {
                        // The inclusive Min..Max length range is checked first. The character set
                        // is checked after it.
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
                        // Every character must satisfy Char.IsDigit.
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
                // Only optional fields continue the chain when the line has too few fields.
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
                // The chain stops after an unexpected exception.
                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, String.Format(ChainsConstants.msgProblemUnidentified), ex.Message));
            }

        }
    }
}
