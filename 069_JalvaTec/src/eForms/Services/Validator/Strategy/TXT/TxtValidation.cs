using System;
using System.Collections.Generic;

using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using TxtToXml = JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.Services.Validator.Strategy.TXT
{
    /// <summary>
    /// Checks a text layout by running the conversion engine's text verification; findings are read
    /// through Errors.
    /// </summary>
    public class TxtValidation : AbstractValidationBehavior
    {
        protected AbstractTransformToXmlEngine _transform;

        public char SplitterCharacter { get; set; }

        public TransformTxtToXmlParam Parameter { get; set; }

        /// <summary>
        /// Subclasses must set _transform in their constructor, otherwise reading Errors throws.
        /// </summary>
        public List<TransformError> Errors
        {
            get { return _transform.ListError; }
        }

        public TxtValidation() : base()
        {
        }

        public override void Validate()
        {
            if (string.IsNullOrEmpty(SplitterCharacter.ToString())) throw new ArgumentNullException("SplitterCharacter");
            // Parameter supplies both the process type and the engine parameters, so it is
            // required.
            if (Parameter == null) throw new ArgumentNullException("Parameter");

            // Separator is static on AbstractTransformToXml, so this setting applies to every
            // engine in the process, not just this check.
            AbstractTransformToXml.Separator = this.SplitterCharacter;
            _transform.Parans = this.Parameter;

            // Process types without a case here run no verification at all.
            switch (Parameter.ProcessType)
            {
                case ProcessType.ProcessTypeInut:
                    _transform.VerifyText(TransformEngineEnum.Inut);
                    break;
                case ProcessType.ProcessTypeCanInu:
                    _transform.VerifyText(TransformEngineEnum.CanInu);
                    break;
                case ProcessType.ProcessTypeEvent:
                    _transform.VerifyText(TransformEngineEnum.Event);
                    break;
                case ProcessType.ProcessTypeSend:
                    _transform.VerifyText(TransformEngineEnum.Send);
                    break;
                case ProcessType.ProcessTypeCanc:
                    _transform.VerifyText(TransformEngineEnum.Canc);
                    break;
            }
        }
    }
}
