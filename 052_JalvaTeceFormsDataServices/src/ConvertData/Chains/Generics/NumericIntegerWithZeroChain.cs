using System;
using System.Collections.Generic;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Generics
{
    /// <summary>
    /// Classe responsável por conter as validações da chain geradas no arquivo xml
    /// </summary>
    public class NumericIntegerWithZeroChain : RangeVerifyChain, IVerifyChain
    {
        /// <summary>
        /// Construtor para criar uma nova instância de <see cref="NumericIntegerWithZeroChain"/>
        /// </summary>
        /// <param name="next">TransformError Próxima <see cref="IVerifyChain"/></param>
        /// <param name="id">TransformError Id</param>
        /// <param name="group">TransformError Grupo</param>
        /// <param name="tag">TransformError Tag</param>
        /// <param name="empty">TransformError Bool que avalia se o objeto é vazio</param>
        /// <param name="min">TransformError Inteiro contendo o numero mínimo</param>
        /// <param name="max">TransformError Inteiro contendeo o numero máximo</param>
        public NumericIntegerWithZeroChain(IVerifyChain next, string id, string group, string tag, bool empty, int min, int max)
            : base(next, id, group, tag, empty, min, max)
        {
        }


        /// <summary>
        /// Execução de chain para validar as informações de NumericChain
        /// </summary>
        /// <param name="line">Linha contendo informações da NF</param>
        /// <param name="command">Comando vincluado do evento de erro</param>
        public void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                // Pega a próxima letra para ser verificada de acordo com a seqüencia
                string value = line[0];
                // This flag is inverted: false means the field failed. Leading zeros are allowed
                // here, unlike NumericIntegerWithoutZeroChain.
                bool hasError = true;

                if (string.IsNullOrEmpty(value))
                {
                    if (!Empty)
                    {
                        hasError = false;
                    }
                }
                else
                {
                    // Every character must satisfy Char.IsDigit, and all of them are checked.
                    foreach (var c in value.ToCharArray())
                    {
                        if (!Char.IsDigit(c))
                            hasError = false;
                    }

                    // Verifica a quantidade de caracteres captados da expressão regular foi diferente do delimitado
                    if (value.Length < Min || value.Length > Max)
                        hasError = false;
                }
                // Se houver algum problema com a letra captada seta erro
                if (hasError == false)
                {
                    // Min and Max bound the character length, not the numeric value.
                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(Empty ? ChainsConstants.msgNumericIntegerWithZeroOptional : ChainsConstants.msgNumericIntegerWithZero, Min, Max, value)));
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
                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, String.Format(ChainsConstants.msgProblemUnidentified), ex.Message));
            }
        }
    }
}
