using System;
using System.Xml.Linq;
using JalvaTec.eForms.New.Core.Business.Model.VO.Formulary;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util
{
    /// <summary>
    /// Xml Data Helper, as XmlDataHelper (015) implements it.
    /// </summary>
    public interface IXmlDataHelper
    {
        bool HasModalFormularyCTe(string eXml, FormularyCTeVO formularyCTe);
    }
}
