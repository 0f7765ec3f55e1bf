/*
 * Keeps XmlValidation's single-schema Validate unchanged and only supplies the NFe namespace
 * through DefaultNamespace.
 */
namespace JalvaTec.eForms.Services.Validator.Strategy.XML
{
    public class XmlNFeValidation : XmlValidation
    {
        public override string DefaultNamespace
        {
            get { return "http://www.portalfiscal.inf.br/nfe"; }
        }

        public XmlNFeValidation() : base()
        {
        }
    }
}
