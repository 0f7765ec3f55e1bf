using System;
using System.Collections.Generic;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Generics
{
    /// <summary>
    /// Cadeia de responsabilidade de validação do string to Time
    /// </summary>
    public class TimeChain : AbstractVerifyChain, IVerifyChain
    {
        #region Attributes

        /// <summary>
        /// Exceção do erro de conversão
        /// </summary>
        private Exception _exception;

        #endregion

        #region Constructors

        /// <summary>
        /// Construtor padrão da classe
        /// </summary>
        /// <param name="next">Próximo método a ser executado</param>
        /// <param name="id">Identificação única</param>
        /// <param name="grupo">Segmento</param>
        /// <param name="tag">Tag</param>
        /// <param name="empty">Pode ser nulo</param>
        public TimeChain(IVerifyChain next, string id, string grupo, string tag, bool empty) : base(next, id, grupo, tag, empty) { }

        #endregion

        #region Interfaces

        /// <summary>
        /// Execução da cadeia de responsabilidade do segmento
        /// </summary>
        /// <param name="line">Linha do txt dividida em suas partes</param>
        /// <param name="command">Comando com parametros necessários para validar os segmentos em suas devidas cadeias definidas</param>
        public void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                string data = line[0];
                // Here erro means "still valid", and any failed rule clears it.
                bool erro = true;

                if (string.IsNullOrEmpty(data))
                {
                    if (!Empty)
                        erro = false;
                }
                else
                {
                    try
                    {
                        // Apart from the colons, only digits are allowed.
                        foreach (char valid in data.Replace(":", "").ToCharArray())
                        {
                            if (!char.IsDigit(valid))
                                erro = false;
                        }

                        // This enforces the HH:MM:SS shape. A value shorter than 6 characters
                        // throws here, and the inner catch turns that into a format error.
                        if (data[2] != ':' || data[5] != ':')
                            erro = false;

                        // Parsing with a fixed date rejects out-of-range parts. For example,
                        // "25:00:00" fails while "23:59:59" passes.
                        Convert.ToDateTime("1901-01-01 " + data);
                    }
                    catch (Exception e)
                    {
                        erro = false;
                        _exception = e;
                    }
                }

                if (!erro)
                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgTime, data), _exception));

                ExecuteNextChain(line, command);
            }
            catch (ArgumentOutOfRangeException e)
            {
                if (!Empty)
                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgFieldMissed), e.Message));
                else
                    ExecuteNextChain(line, command);
            }
            catch (Exception e)
            {
                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgProblemUnidentified), e.Message));
            }
        }
        #endregion
    }
}
