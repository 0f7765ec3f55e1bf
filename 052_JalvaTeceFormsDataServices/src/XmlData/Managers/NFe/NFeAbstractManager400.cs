/*
 * Base class for NFe 400 managers that adds no behavior and only hands the conversion engine to
 * AbstractXmlDataManager.
 */
using JalvaTec.eForms.DataServices.XmlData.Engines;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.NFe
{
    public abstract class NFeAbstractManager400 : AbstractXmlDataManager
    {
        #region Constructors

        public NFeAbstractManager400(AbstractConvertXmlToXmlDataEngine engine) : base(engine) { }

        #endregion
    }
}
