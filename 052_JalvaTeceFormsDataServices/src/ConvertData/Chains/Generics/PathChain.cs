using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Generics
{
    /// <summary>
    /// This class checks that the value is a Windows-style relative or absolute folder path.
    /// </summary>
    public class PathChain : AbstractVerifyChain, IVerifyChain
    {
        /// <summary>
        /// Construtor para criar uma nova instância de <see cref="PathChain"/>
        /// </summary>
        /// <param name="next">Próxima <see cref="IVerifyChain"/></param>
        /// <param name="id">Id</param>
        /// <param name="group">Grupo</param>
        /// <param name="tag">Tag</param>
        /// <param name="empty">Bool que avalia se o objeto é vazio</param>
        public PathChain(IVerifyChain next, string id, string group, string tag, bool empty) : base(next, id, group, tag, empty) { }

        /// <summary>
        /// Execução de chain para validar as informações de Enumerate
        /// </summary>
        /// <param name="line">Linha contendo informações da NF</param>
        /// <param name="command">Comando vincluado do evento de erro</param>
        public void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                // Pega o valor a ser avaliado
                string value = line[0];
                bool hasError=false;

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
                    // The pattern allows an optional drive letter or a leading backslash, followed
                    // by backslash-separated segments. Each segment must be ".", "..", or a name
                    // that neither starts nor ends with a point or a space and contains none of
                    // the reserved path characters.
                    const string cnpjPattern = @"^(([a-zA-Z]:|\\)\\)?(((\.)|(\.\.)|([^\\/:\*\?""\|<>\. ](([^\\/:\*\?""\|<>\. ])|([^\\/:\*\?""\|<>]*[^\\/:\*\?""\|<>\. ]))?))\\)*[^\\/:\*\?""\|<>\. ](([^\\/:\*\?""\|<>\. ])|([^\\/:\*\?""\|<>]*[^\\/:\*\?""\|<>\. ]))?$";
                    Regex regex = new Regex(cnpjPattern);

                    // Forward slashes are converted so that "a/b/" and "a\b" are treated alike. A
                    // single trailing separator is dropped before matching.
                    value = value.Replace("/", @"\");
                    if (value.EndsWith(@"\"))
                        value = value.Substring(0, value.Length - 1);

                    // Since the pattern is anchored at both ends, any match means the whole value
                    // is a valid path.
                    if (regex.Matches(value).Count == 0)
                        hasError = true;
                }

                // Caso algo de errado no preenchimento do "value", exibe uma mensagem
                if (hasError)
                {
                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag,ChainsConstants.msgPath));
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
