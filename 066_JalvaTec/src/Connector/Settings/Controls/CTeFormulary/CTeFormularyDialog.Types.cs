// Types the CTe formulary dialog declares fields of (CTeFormularyDialog.CountValidation.cs/.Constructor.cs) and that stand nowhere in the
// product. The dialog only stores them: _cteFormulary feeds atualizaAbaAutomaticFields, patternList and the two
// services are set and never read. No formulary pattern type is defined anywhere, so the list starts empty.
using System.Collections.Generic;

namespace JalvaTec.eForms.New.Core.Business.Model
{
    public class CteFormulary
    {
        public CteFormulary() { AutomaticFields = new List<global::JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.AutomaticField>(); }
        public List<global::JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.AutomaticField> AutomaticFields { get; set; }
    }

    public class FormularyPatternType
    {
        public long Id { get; set; }
        public string Name { get; set; }
    }
}

namespace JalvaTec.eForms.New.Core.Business.Interface
{
    using JalvaTec.eForms.New.Core.Business.Model;

    public interface ICteFormularyServices { }

    public interface IFormularyPatternTypeServices
    {
        List<FormularyPatternType> GetAllPatterns();
    }

    public class FormularyPatternTypeServices : IFormularyPatternTypeServices
    {
        private readonly List<FormularyPatternType> _patterns = new List<FormularyPatternType>();
        public List<FormularyPatternType> GetAllPatterns() { return new List<FormularyPatternType>(_patterns); }
    }

    public class CteFormularyServices : ICteFormularyServices { }
}

namespace JalvaTec.Connector.Settings.Controls.CTeFormulary
{
    using JalvaTec.eForms.New.Core.Business.Interface;

    public static class CteFormularyServicesFactory
    {
        public static ICteFormularyServices Create() { return new CteFormularyServices(); }
    }
}
