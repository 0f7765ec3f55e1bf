using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Generics
{
    /// <summary>
    /// Cadena de responsabilidade de validação da string da TAG
    /// </summary>
    public class TagChain : RangeVerifyChain, IVerifyChain
    {
        #region Constructors

        /// <summary>
        /// Construtor padrão da classe
        /// </summary>
        /// <param name="next">Próximo método a ser executado</param>
        /// <param name="id">Identificação única</param>
        /// <param name="group">Segmento</param>
        /// <param name="tag">Tag</param>
        /// <param name="empty">Pode ser nulo</param>
        /// <param name="min">Tamanho minimo do conteúdo da TAG</param>
        /// <param name="max">Tamanho máximo do conteúdo da TAG</param>
        public TagChain(IVerifyChain next, string id, string group, string tag, bool empty, int min, int max) : base(next, id, group, tag, empty, min, max)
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
            try
            {
                var data = line[0];
                // As in the other "true means valid" chains, each failed rule clears erro.
                var erro = true;

                if (string.IsNullOrEmpty(data))
                {
                    if (!Empty)
                        erro = false;
                }
                else
                {
                    // A tag name may not contain a space.
                    if (data.IndexOf(" ") > -1)
                        erro = false;

                    if (data.Length < Min || data.Length > Max)
                        erro = false;

                    // This rejects punctuation and symbol characters in the listed ranges, so only
                    // letters, digits and underscore-like characters are left.
                    var validarEspecias = new Regex(@"[!--/:-@[-^`{-¿Ð-ßæðñ÷øýþÿ]");
                    if (validarEspecias.Match(data).Success)
                        erro = false;

                    // A tag name may not start with a digit. For example, "1abc" is reported.
                    if (char.IsNumber(data.ToCharArray()[0]))
                        erro = false;

                }

                // The message carries the offending value, so an empty value still shows as empty.
                if(!erro)
                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgTag, data), ""));              
              
                // The next link always runs after a format error. It does not run after an
                // unexpected exception.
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
