using System;
using System.Collections.Generic;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Generics
{
    /// <summary>
    /// This class validates the paired CNPJPag and UFPag fields of a payment record. Other tags
    /// pass straight to the next chain.
    /// </summary>
    public class PagChain : AbstractVerifyChain, IVerifyChain
    {
        /// <summary>
        /// The required identifier length. The first 12 positions are alphanumeric and the last 2
        /// are digits.
        /// </summary>
        static private readonly int _cnpj = 14;
        private int _max;
        private int _decimalPlaces;
        private bool _zero;
        /// <summary>
        /// Permite uma lista de opções válidas
        /// </summary>
        private string[] _enumerator;


        /// <summary>
        /// Construtor para criar uma nova instância de Mod<see cref="PagChain"/>
        /// </summary>
        /// <param name="next">TransformError Próxima <see cref="IVerifyChain"/></param>
        /// <param name="id">TransformError Id</param>
        /// <param name="group">TransformError Grupo</param>
        /// <param name="tag">TransformError Tag</param>
        /// <param name="empty">TransformError Bool que avalia se o objeto é vazio</param>
        /// <param name="enumerator">TransformError Lista de opções válidas de String</param>
        public PagChain(IVerifyChain next, string id, string group, string tag, bool empty, String[] enumerator)
            : base(next, id, group, tag, empty)
        {
            _enumerator = enumerator;
        }

        /// <summary>
        /// Construtor para criar uma nova instância de <see cref="PagChain"/>
        /// </summary>
        /// <param name="next">TransformError Próxima <see cref="IVerifyChain"/></param>
        /// <param name="id">TransformError Id</param>
        /// <param name="group">TransformError Grupo</param>
        /// <param name="tag">TransformError Tag</param>
        /// <param name="empty">TransformError Bool que avalia se o objeto é vazio</param>
        public PagChain(IVerifyChain next, string id, string group, string tag, bool empty)
            : base(next, id, group, tag, empty)
        {
        }

        /// <summary>
        /// Execução de chain para validar as informações de Enumerate
        /// </summary>
        /// <param name="line">Linha contendo informações da NF</param>
        /// <param name="command">Comando vincluado do evento de erro</param>
        public void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {

            try
            {
                // Pega o valor a ser avaliado. O valor de CNPJPag está dentro da mesma linha do UFPag.
                string value = line.Count > 1 ? line[0] : string.Empty;
                // This flag is inverted: true means valid.
                var error = true;

                if (Tag == "CNPJPag")
                {
                    // An empty line means the pair is absent, which marks the field Empty and lets
                    // the chain continue.
                    if (line.Count > 0)
                    {
                        if (line.Count < 2)
                        {
                            command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, "CNPJPag UFPag", string.Format(@"Os campos CNPJPag e UFPag devem aparecer em conjunto ou não serem informados.")));
                        }
                        else
                        {
                            // This overwrites the constructor flag on every call, so an instance's
                            // Empty depends on the last line it checked.
                            this.Empty = string.IsNullOrEmpty(line[0]) && string.IsNullOrEmpty(line[1]);
                            if (!this.Empty)
                            {
                                // Exactly one of the two fields being blank is reported against
                                // the field that is missing.
                                if (string.IsNullOrEmpty(line[0]))
                                {
                                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, "UFPag", string.Format(ChainsConstants.msgPag)));
                                }
                                else if (string.IsNullOrEmpty(line[1]))
                                {
                                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, "CNPJPag", string.Format(ChainsConstants.msgPag)));
                                }
                            }


                            if (string.IsNullOrEmpty(value))
                            {

                                // Se houver algum problema com a letra captada seta erro
                                if (!Empty)
                                    error = true;
                            }
                            else
                            {

                                // Positions 0 to 11 accept digits or uppercase A to Z. Values
                                // shorter than 14 characters are reported as a format error.
                                error = value.Length >= _cnpj;
                                for (int i = 0; error && i < 12; i++)
                                {
                                    char cha = value[i];

                                    if (!Char.IsDigit(cha))
                                    {
                                        if ((cha < 'A') || (cha > 'Z'))
                                        {
                                            error = false;
                                            break;
                                        }
                                    }
                                }

                                if (error)
                                {
                                    // Positions 12 and 13 must be digits. Characters after
                                    // position 14 are never examined.
                                    for (int i = 12; i < _cnpj; i++)
                                    {
                                        char cha = value[i];

                                        if (!Char.IsDigit(cha))
                                        {
                                            error = false;
                                            break;
                                        }
                                    }
                                }

                            }

                            // Caso algo de errado no preenchimento do "value", exibe uma mensagem
                            if (!error)
                            {
                                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, String.Format(ChainsConstants.msgTCnpjRTC, Tag, _cnpj, value), ""));
                            }

                        }
                        
                    }
                    else this.Empty = true;
                }
                

                // Chama a próxima chain a ser executada
                ExecuteNextChain(line, command);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // Only optional fields continue the chain after an index error.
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
