using JalvaTec.eForms.Services.Validator.Strategy.XML;

namespace JalvaTec.eForms.New.Core.Business.Util
{
    /// <summary>
    /// Schema check of a CT-e taken out of a rejected batch, before it is sent again (the batch and receive
    /// processors check the modal block on their own afterwards).
    /// </summary>
    public class ValidatorHelper
    {
        /// <summary>
        /// Validates the CT-e XML against the main send schema at xsdPath (the schema of layout version
        /// cabVersion); the validation, with its result, is handed back in validation.
        /// </summary>
        public void ValidateSendCTeXML(string xsdPath, string xml, ref XmlValidation validation, string cabVersion)
        {
            var sendValidation = new XmlCTeSendValidation();
            sendValidation.Content = xml;
            sendValidation.SchemaPath = xsdPath;
            sendValidation.Validate();
            validation = sendValidation;
        }
    }
}
