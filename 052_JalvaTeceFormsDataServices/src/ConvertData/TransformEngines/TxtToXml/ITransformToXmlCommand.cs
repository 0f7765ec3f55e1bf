using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml
{
    /// <summary>
    /// Interface dos metodos necessários para a conversão de Txt para Xml
    /// </summary>
    public interface ITransformToXmlCommand
    {
        /// <summary>
        /// Linha do Txt que está sendo verificada
        /// </summary>
        int NumberLine { get; set; }

        /// <summary>
        /// Engine da Transformação
        /// </summary>
        AbstractTransformToXmlEngine Engine { get; set; }

        /// <summary>
        /// Executa a transformação
        /// </summary>
        /// <param name="sb">StringBuilder com a linha do txt a ser convertida</param>
        void Execute(StringBuilder sb);

        /// <summary>
        /// Executa Exceptions
        /// </summary>
        void Verify();
    }
}
