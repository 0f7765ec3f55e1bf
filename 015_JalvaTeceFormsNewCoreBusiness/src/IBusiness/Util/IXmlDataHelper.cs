using System;
using System.Xml.Linq;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util
{
    /// <summary>
    /// Xml Data Helper, as XmlDataHelper (015) implements it.
    /// </summary>
    public interface IXmlDataHelper
    {
    }
}
