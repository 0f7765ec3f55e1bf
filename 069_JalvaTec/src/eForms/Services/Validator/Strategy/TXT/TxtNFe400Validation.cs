/*
 * Configures the base text validation with the TransformToXmlEngineNFe400 engine, so Validate
 * checks text with that engine's rules.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.Services.Validator.Strategy.TXT
{
    public class TxtNFe400Validation : TxtValidation
    {
        public TxtNFe400Validation() : base()
        {
            _transform = new TransformToXmlEngineNFe400();
        }
    }
}
