/*
 * Configures the base text validation with the TransformToXmlEngineCTe300 engine, so Validate
 * checks text with that engine's rules.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.Services.Validator.Strategy.TXT
{
    public class TxtCTeValidation300 : TxtValidation
    {
        public TxtCTeValidation300() : base()
        {
            _transform = new TransformToXmlEngineCTe300();
        }
    }
}
