/*
 * Configures the base text validation with the TransformToXmlEngineCTeSimp400 engine, so Validate
 * checks text with that engine's rules.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.Services.Validator.Strategy.TXT
{
    public class TxtCTeSimpValidation400 : TxtValidation
    {
        public TxtCTeSimpValidation400() : base()
        {
            _transform = new TransformToXmlEngineCTeSimp400();
        }
    }
}
