namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt
{
    /// <summary>
    /// Interface que serve como base para criar as classes de Transformers
    /// </summary>
    public interface IAbtractTransformXmlToTxtCreator
    {
        /// <summary>
        /// Cria a classe referente ao tipo passado no parâmetro
        /// </summary>
        /// <param name="type">Tipo referente a classe a ser criada</param>
        /// <returns></returns>
        AbstractTransformXmlToTxt Create(AbstractTransformXmlToTxtEnum type);
    }
}
