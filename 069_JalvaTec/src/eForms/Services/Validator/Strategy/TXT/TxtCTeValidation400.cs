/*
 * Configures the base text validation with the TransformToXmlEngineCTe400 engine, so Validate
 * checks text with that engine's rules.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.Services.Validator.Strategy.TXT
{
    public class TxtCTeValidation400 : TxtValidation
    {
        public TxtCTeValidation400() : base()
        {
            _transform = new TransformToXmlEngineCTe400();
        }
    }
}
