using System;
using System.Collections.Generic;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Generics
{
    /// <summary>
    /// Cadeia de responsabilidade de validação do string da versão para enumerador específico
    /// </summary>
    public class VersionChain : AbstractVerifyChain, IVerifyChain
    {
        #region Attributes

        /// <summary>
        /// Lista com todas as versões conhecidas
        /// </summary>
        private string[] _enumerator;

        #endregion

        #region Constructors

        /// <summary>
        /// Construtor padrão da classe
        /// </summary>
        /// <param name="next">Próximo método a ser executado</param>
        /// <param name="id">Identificação única</param>
        /// <param name="group">Segmento</param>
        /// <param name="tag">Tag</param>
        /// <param name="empty">Pode ser nulo</param>
        /// <param name="enumerator">Enumerador pai</param>
        public VersionChain(IVerifyChain next, string id, string group, string tag, bool empty, string[] enumerator)
            : base(next, id, group, tag, empty)
        {
            _enumerator = enumerator;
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
            try
            {
                var data = line[0];
                var erro = true;

                // When automatic fields are enabled, an empty version is replaced by the
                // configured one before it is checked.
                if (command.Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(data))
                    data = command.Engine.Parans.AutomaticVersion;

                if (string.IsNullOrEmpty(data))
                {
                    if (!Empty)
                        erro = false;
                }
                else
                {
                    // Array.BinarySearch needs _enumerator sorted by the default string comparer.
                    // An unsorted array can reject a listed version.
                    if (Array.BinarySearch(_enumerator, data) < 0)
                        erro = false;
                }

                if (!erro)
                {
                    var enume = string.Empty;
                    // The allowed versions are listed in the message, each followed by ", ".
                    for (int i = 0; i < _enumerator.Length; i++)
                    {
                        enume += _enumerator[i] + ", ";
                    }

                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgEnum, enume, data), ""));
                }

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
