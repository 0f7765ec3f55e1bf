using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Generics
{
    /// <summary>
    /// Cadeia de responsabilidade de validação da string de TagValue
    /// </summary>
    public class TagValueChain : RangeVerifyChain, IVerifyChain
    {   
        #region Attributes

        /// <summary>
        /// Valor do TagValue
        /// </summary>
        private bool _tagValue;
        /// <summary>
        /// Define se deve ou não verifica TagValue
        /// </summary>
        private bool _verifyTagValue = true;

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
        /// <param name="min">Tamanho minimo do conteúdo da TAG</param>
        /// <param name="max">Tamanho máximo do conteúdo da TAG</param>
        public TagValueChain(IVerifyChain next, string id, string group, string tag, bool empty, int min, int max) : base(next, id, group, tag, empty, min, max)
        {
            // This constructor turns off the Tag/TagValue handling, so Tag stays as configured.
            _verifyTagValue = false;
        }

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
        /// <param name="tagValue">Valor a setar para o TagValue</param>
        public TagValueChain(IVerifyChain next, string id, string group, string tag, bool empty, int min, int max, bool tagValue) : base(next, id, group, tag, empty, min, max)
        {
            _tagValue = tagValue;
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

                #region TagValue

                if (_verifyTagValue)
                {
                    // When true, the field's own value becomes the tag name, and later links read
                    // it through TagValue. When false, this link uses the name left in TagValue by
                    // an earlier link, so the order of the links matters.
                    if (_tagValue)
                    {
                        Tag = data;
                        TagValue = Tag;
                    }
                    else
                    {
                        Tag = TagValue;
                    }
                }

                #endregion

                var erro = false;

                if (string.IsNullOrEmpty(data))
                {
                    if (!Empty)
                        erro = true;
                }
                else
                {
                    // The length is checked before CDATA sections are removed, so their markup
                    // counts toward Max.
                    if (!(data.Length >= Min && data.Length <= Max))
                        erro = true;

                    // CDATA sections are cut out before the character check, so quotes and angle
                    // brackets inside them are accepted. Each pass removes from the first opener
                    // to the next "]]>"; for example, "a<![CDATA[x<y]]>b" becomes "ab".
                    while (data.IndexOf("<![CDATA[") > -1 && data.IndexOf("]]>") > -1)
                    {
                        var ini = data.IndexOf("<![CDATA[");
                        var tam = (data.IndexOf("]]>", ini) + 3 - ini);

                        data = data.Remove(ini, tam);
                    }

                    // The "<~[CDATA[" opener is removed the same way as the standard one.
                    while (data.IndexOf("<~[CDATA[") > -1 && data.IndexOf("]]>") > -1)
                    {
                        var ini = data.IndexOf("<~[CDATA[");
                        var tam = (data.IndexOf("]]>", ini) + 3 - ini);

                        data = data.Remove(ini, tam);
                    }

                    // Outside CDATA, double quote, apostrophe, angle brackets and the euro sign
                    // are not allowed in the value.
                    var validarEspecias = new Regex("[\"'<>€]");
                    if (validarEspecias.Match(data).Success)
                        erro = true;

                }

                if (erro)
                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgCharacters, Min, Max, data), ""));          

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
