using System.Collections.Generic;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Generics
{
    /// <summary>
    /// Interface da cadeia de verificação dos segmentos
    /// </summary>
    public interface IVerifyChain
    {
        /// <summary>
        /// Execução da cadeia de responsabilidade do segmento
        /// </summary>
        /// <param name="line">Linha do txt dividida em suas partes</param>
        /// <param name="command">Comando com parametros necessários para validar os segmentos em suas devidas cadeias definidas</param>
        void ExecuteChain(List<string> line, ITransformToXmlCommand command);
    }
}
