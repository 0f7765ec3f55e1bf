/*
 * Configures the base text validation with the TransformToXmlEngineMDFe300 engine, so Validate
 * checks text with that engine's rules.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.Services.Validator.Strategy.TXT
{
    public class TxtMDFeValidation300 : TxtValidation
    {
        public TxtMDFeValidation300() : base()
        {
            _transform = new TransformToXmlEngineMDFe300();
        }
    }
}
