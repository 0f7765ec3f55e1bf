/*
 * Declares an abstract layer between AbstractXmlDataManager and the NFe 200 managers. It adds no
 * members of its own and only forwards its engine to the base constructor.
 */
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200;
using JalvaTec.eForms.DataServices.XmlData.Engines.NFe;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using JalvaTec.eForms.DataServices.XmlData.ReaderObjects;
using JalvaTec.eForms.DataServices.XmlData.RepositoryAccess.XmlDataConfig.DataAccess;
using JalvaTec.eForms.DataServices.XmlData.RepositoryAccess.XmlDataConfig.DataAccessInterface;
using JalvaTec.Framework.ExceptionHandling;
using JalvaTec.Framework.Logging;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.NFe
{
    public abstract class NFeAbstractManager200 : AbstractXmlDataManager
    {
        /// <summary>
        /// Any AbstractConvertXmlToXmlDataEngine is accepted here; NFeGlobalManager200 narrows this
        /// to ConversionEngineNFe200.
        /// </summary>
        public NFeAbstractManager200(DataServices.XmlData.Engines.AbstractConvertXmlToXmlDataEngine engine)
            : base(engine)
		{
        }
    }
}
