using JalvaTec.eForms.DataServices.XmlData.Engines;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.NFe
{
    /// <summary>
    /// Classe abstrata para gerenciador de dados
    /// específicos da NF-e enviados para geração de xml
    /// </summary>
    public abstract class NFeAbstractManager310 : AbstractXmlDataManager
    {
        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="engine">Mecanismo de conversão de xml para dado</param>
        public NFeAbstractManager310(AbstractConvertXmlToXmlDataEngine engine)
            : base(engine)
        { }

    }
}
