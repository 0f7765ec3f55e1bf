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
    public class ObsChain : RangeVerifyChain, IVerifyChain
    {
        /// <summary>
        /// Construtor para criar uma nova instância de <see cref="ObsChain"/>
        /// </summary>
        /// <param name="next">TransformError Próxima <see cref="IVerifyChain"/></param>
        /// <param name="id">TransformError Id</param>
        /// <param name="group">TransformError Grupo</param>
        /// <param name="tag">TransformError Tag</param>
        /// <param name="empty">TransformError Bool que avalia se o objeto é vazio</param>
        /// <param name="min">TransformError Inteiro contendo o numero mínimo</param>
        /// <param name="max">TransformError Inteiro contendeo o numero máximo</param>
        public ObsChain(IVerifyChain next, string id, string group, string tag, bool empty, int min, int max) : base(next, id, group, tag, empty, min, max) { }

        /// <summary>
        /// Execução de chain para validar as informações de Obs
        /// </summary>
        /// <param name="line">Linha contendo informações da NF</param>
        /// <param name="command">Comando vincluado do evento de erro</param>
        public void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                // Pega o valor a ser avaliado
                string value = line[0];
                // Here true means the field failed, the opposite of the IM/CNAE chains.
                bool hasError = false;

                // Se não conseguiu captar alguma das letras obrigatórias
                // excessão será lançada e adicionada as instâncias de tratamento
                if (string.IsNullOrEmpty(value))
                {
                    // Se houver algum problema com a letra captada seta erro
                    if (!Empty)
                        hasError = true;
                }
                else
                {
                    // Verifica a quantidade de caracteres captados da expressão regular foi diferente do delimitado
                    if (value.Length < Min || value.Length > Max)
                        hasError = true;

                    // Each CDATA block is removed, markers included, so its content is never
                    // checked against the character set. An opening marker with no closing one
                    // stops the stripping.
                    while (value.IndexOf("<![CDATA[") > -1)
                    {
                        if (value.IndexOf("]]>") > -1)
                        {
                            int dadosCdataInicio = value.IndexOf("<![CDATA[");
                            int tam = (value.IndexOf("]]>", dadosCdataInicio) + 3) - dadosCdataInicio;
                            value = value.Remove(dadosCdataInicio, tam);
                        }
                        else
                        {
                            break;
                        }
                    }

                    // The "<~[CDATA[" variant is stripped the same way. The loop runs only while
                    // both its opener and a closing marker are present.
                    while (value.IndexOf("<~[CDATA[") > -1 && value.IndexOf("]]>") > -1)
                    {
                        int dadosCdataInicio = value.IndexOf("<~[CDATA[");
                        int tam = (value.IndexOf("]]>", dadosCdataInicio) + 3) - dadosCdataInicio;
                        value = value.Remove(dadosCdataInicio, tam);
                    }

                    // This set differs from the IM set, so notes may contain one character that IM
                    // rejects.
                    Regex regex = new Regex(@"[\x22\x27\x3c\x3e\u20ac]");
                    if (regex.Match(value).Success)
                        hasError = true;

                }



                // Se houver algum problema com a letra captada seta erro
                if (hasError)
                {
                    // The message shows the value after CDATA stripping, not as it was read.
                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, String.Format(ChainsConstants.msgCharacters, Min, Max, value), ""));
                }
                // Chama a próxima chain a ser executada
                ExecuteNextChain(line, command);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // Only optional fields continue the chain when the line has too few fields.
                if (!Empty)
                {
                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, String.Format(ChainsConstants.msgFieldMissed), ex.Message));
                }
                else
                {
                    // Chama a próxima chain a ser executada
                    ExecuteNextChain(line, command);
                }
            }
            catch (Exception ex)
            {
                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, String.Format(ChainsConstants.msgProblemUnidentified), ex.Message));
            }

        }
    }
}
