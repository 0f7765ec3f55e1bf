/*
 * Converts a document payload described by a ConvertRequisition into a ConvertResponse. The string
 * overload deserializes the request, runs the typed overload and serializes the result. The typed
 * path builds a TransformTxtToXmlParam from the request, reads the version from the content's
 * header line, picks a transform engine by document kind and version, and runs it for the
 * requested process kind. It then validates the content again with a matching validator. Validator
 * errors replace the engine output with pipe-delimited error text plus a list of Error objects;
 * otherwise the engine output is returned as Success.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using JalvaTec.eForms.DataServices.Extensions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using JalvaTec.eForms.Services.Validator.Strategy.TXT;
using TransformEngines = JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.Services.Business.ConvertData
{
    /// <summary>
    /// Holds no fields, so one instance can serve many calls; each call creates its own engine and
    /// validator.
    /// </summary>
    public class ConvertDataHelper
    {
        /// <summary>
        /// Exceptions thrown while deserializing or converting are not caught here and reach the
        /// caller.
        /// </summary>
        public string ConvertDocument(string requisition)
        {
            ConvertRequisition convertRequisition = eForms.VO.Util.CoreUtil.Deserialize<ConvertRequisition>(requisition);
            ConvertResponse convertResponse = ConvertDocument(convertRequisition);
            return eForms.VO.Util.CoreUtil.Serialize(convertResponse);
        }

        /// <summary>
        /// Returns early with ResponseKind Error for a missing version, an unknown document kind or
        /// an unknown process kind; those cases never reach validation. Exceptions from the
        /// engine's TransformTextToXml are not caught here.
        /// </summary>
        public ConvertResponse ConvertDocument(ConvertRequisition requisition)
        {
            // The same param object goes to the engine and later to the validator, so both run
            // with one set of options.
            TransformTxtToXmlParam vo = CreateParamVO(requisition);
            AbstractTransformToXmlEngine engine = null;
            string content = null;

            string version = GetVersion(requisition);
            // Null when no line starts with "0000" or "00000" and the request's separator.
            if (string.IsNullOrWhiteSpace(version))
                return new ConvertResponse() { Content = "Versão não reconhecida", ResponseKind = ConversionResponseKindEnum.Error };

            // CTe is the only kind whose engine depends on the version. "3.00" selects the 3.00
            // engine; any other version selects a 4.00 engine, the simplified one when the content
            // contains "ENVIOSIMP" anywhere. NFe and MDFe each get one engine whatever the version
            // says. ValidateTXT and GetTextConversionErrors repeat this choice and must stay in
            // step with it.
            switch ((TransformEngines.TxtToXml.JobType)requisition.DocumentKind)
            {
                case TransformEngines.TxtToXml.JobType.JobTypeNFe:
                    engine = new TransformToXmlEngineNFe400();
                    break;
                case TransformEngines.TxtToXml.JobType.JobTypeCTe:
                    if (version.Equals("3.00"))
                    {
                        engine = new TransformToXmlEngineCTe300();
                    }
                    else
                    {
                        if (requisition.Content.Contains("ENVIOSIMP"))
                            engine = new eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp.TransformToXmlEngineCTeSimp400();
                        else
                            engine = new TransformToXmlEngineCTe400();
                    }
                    break;
                case TransformEngines.TxtToXml.JobType.JobTypeMDFe:
                    engine = new TransformToXmlEngineMDFe300();
                    break;
                default:
                    return new ConvertResponse() { Content = "Tipo de documento não reconhecido", ResponseKind = ConversionResponseKindEnum.Error };
            }

            engine.Parans = vo;

            // Each process kind maps to one TransformEngineEnum mode; the result is kept in
            // content and returned only if validation finds nothing.
            switch ((TransformEngines.TxtToXml.ProcessType)requisition.ProcessKind)
            {
                case eForms.DataServices.ConvertData.TransformEngines.TxtToXml.ProcessType.Generation:
                    content = engine.TransformTextToXml(TransformEngineEnum.Generate);
                    break;
                case eForms.DataServices.ConvertData.TransformEngines.TxtToXml.ProcessType.Sign:
                    content = engine.TransformTextToXml(TransformEngineEnum.Sign);
                    break;
                case eForms.DataServices.ConvertData.TransformEngines.TxtToXml.ProcessType.ProcessTypeSend:
                    content = engine.TransformTextToXml(TransformEngineEnum.Send);
                    break;
                case eForms.DataServices.ConvertData.TransformEngines.TxtToXml.ProcessType.Homologation:
                    content = engine.TransformTextToXml(TransformEngineEnum.Homolog);
                    break;
                case eForms.DataServices.ConvertData.TransformEngines.TxtToXml.ProcessType.ReturnWebServ:
                    content = engine.TransformTextToXml(TransformEngineEnum.TransformReturnTxt);
                    break;
                default:
                    return new ConvertResponse() { Content = "Tipo de processo não reconhecido", ResponseKind = ConversionResponseKindEnum.Error };
            }

            ConvertResponse response = new ConvertResponse();

            // Validation runs after the transform on requisition.Content as received, not on the
            // stripped StringTxt. The engine may therefore finish and the response still report
            // ConversionError.
            string errors = ValidateTXT(requisition, vo);
            if (!string.IsNullOrWhiteSpace(errors))
            {
                response.Content = errors;
                response.ResponseKind = ConversionResponseKindEnum.ConversionError;
                try
                {
                    // Runs the validator a second time to get structured errors; Errors stays null
                    // if this throws.
                    response.Errors = GetTextConversionErrors(requisition, vo);
                }
                catch (Exception)
                {
                    // Content already carries the validator failure text returned by ValidateTXT.
                }
            }
            else
            {
                response.Content = content;
                response.ResponseKind = ConversionResponseKindEnum.Success;
            }

            return response;
        }

        /// <summary>
        /// The request's integer kinds are cast straight onto the transform enums. An unmapped
        /// integer passes through as an undeclared enum value instead of failing here.
        /// </summary>
        private TransformTxtToXmlParam CreateParamVO(ConvertRequisition requisition)
        {
            TransformTxtToXmlParam vo = new TransformTxtToXmlParam();

            vo.JobType = (TransformEngines.TxtToXml.JobType)requisition.DocumentKind;
            vo.ProcessType = (TransformEngines.TxtToXml.ProcessType)requisition.ProcessKind;
            vo.FileType = (TransformEngines.TxtToXml.FileType)requisition.DocumentFormatKind;

            vo.CalcDigitVerifier = requisition.CalculateDigit;
            vo.RemoveSpacesEmpty = requisition.RemoveEmptySpaces;
            vo.RemoveSpecialCharEnabled = requisition.RemoveSpecialCharacters;

            // Only four separator values are mapped; any other leaves SplitterCharacter at the
            // param object's initial value, while GetVersion falls back to ';' in that case.
            switch ((ValueSeparatorEnum)requisition.ValueSeparator)
            {
                case ValueSeparatorEnum.Semicolon:
                    vo.SplitterCharacter = ';';
                    break;
                case ValueSeparatorEnum.Sharp:
                    vo.SplitterCharacter = '#';
                    break;
                case ValueSeparatorEnum.ExclamationMark:
                    vo.SplitterCharacter = '!';
                    break;
                case ValueSeparatorEnum.InterrogationMark:
                    vo.SplitterCharacter = '?';
                    break;
            }

            // StringTxt or StringXml is filled according to file type; for any other file type
            // both are left unset. Special-character removal applies only on the TXT path.
            if (vo.FileType == TransformEngines.TxtToXml.FileType.FileTypeTxt)
            {
                vo.StringTxt = vo.RemoveSpecialCharEnabled ? requisition.Content.RemoveSpecialCaracters() : requisition.Content;
            }
            else if (vo.FileType == TransformEngines.TxtToXml.FileType.FileTypeXml)
            {
                vo.StringXml = requisition.Content;
            }

            // Signature is set to none here regardless of ProcessKind.
            vo.Signature = SignatureState.SignatureNone;

            vo.InsertAutomaticFields = requisition.InsertAutomaticFields;

            // Automatic fields are filled only on request, with a fixed lot value and a model and
            // version picked by job type. NFe gets "55" and "3.10", CTe gets "57" and "2.00", and
            // every other job type, MDFe included, gets "58" and "1.00".
            if (vo.InsertAutomaticFields)
            {
                vo.AutomaticLote = "000000000000001";
                vo.AutomaticMod = vo.JobType == TransformEngines.TxtToXml.JobType.JobTypeNFe ? "55" :
                                        vo.JobType == TransformEngines.TxtToXml.JobType.JobTypeCTe ? "57" : "58";

                vo.AutomaticTpEmis = "1";
                vo.AutomaticTpAmb = "2";

                vo.AutomaticProcEmi = "0";
                vo.AutomaticVersion = vo.JobType == TransformEngines.TxtToXml.JobType.JobTypeNFe ? "3.10" :
                                        vo.JobType == TransformEngines.TxtToXml.JobType.JobTypeCTe ? "2.00" : "1.00";
            }

            // AutomaticVerProc is set even when automatic fields are off; in a central ambient it
            // becomes the bare type name, for example "CTe" for a CTe job.
            vo.AutomaticVerProc = vo.JobType == TransformEngines.TxtToXml.JobType.JobTypeNFe ? "JalvaTec NFe" :
                                    vo.JobType == TransformEngines.TxtToXml.JobType.JobTypeCTe ? "JalvaTec CTe" : "JalvaTec MDFe";

            if (Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                vo.AutomaticVerProc = vo.JobType == TransformEngines.TxtToXml.JobType.JobTypeNFe ? "NFe" :
                                        vo.JobType == TransformEngines.TxtToXml.JobType.JobTypeCTe ? "CTe" : "MDFe";

            return vo;
        }
        /// <summary>
        /// Returns null when the validator finds no error and pipe-delimited text when it does. Any
        /// exception inside the try is turned into a returned message holding the exception text.
        /// </summary>
        private string ValidateTXT(ConvertRequisition requisition, TransformTxtToXmlParam paramVO)
        {
            try
            {
                StringBuilder sbErrors = new StringBuilder();
                TxtValidation txtValidation = null;

                string version = GetVersion(requisition);

                // ConvertDocument calls this only after its own engine switch has accepted the job
                // type and version, so these cases mirror that switch.
                switch (paramVO.JobType)
                {
                    case TransformEngines.TxtToXml.JobType.JobTypeNFe:
                        txtValidation = new TxtNFe400Validation();
                        break;

                    case TransformEngines.TxtToXml.JobType.JobTypeCTe:
                        if (version.Equals("3.00"))
                        {
                            txtValidation = new TxtCTeValidation300();
                        }
                        else
                        {
                            if (requisition.Content.Contains("ENVIOSIMP"))
                                txtValidation = new TxtCTeSimpValidation400();
                            else
                                txtValidation = new TxtCTeValidation400();
                        }
                        break;

                    case TransformEngines.TxtToXml.JobType.JobTypeMDFe:
                        txtValidation = new TxtMDFeValidation300();
                        break;
                }

                txtValidation.Content = requisition.Content;
                txtValidation.Parameter = paramVO;

                switch ((ValueSeparatorEnum)requisition.ValueSeparator)
                {
                    case ValueSeparatorEnum.Semicolon:
                        txtValidation.SplitterCharacter = ';';
                        break;
                    case ValueSeparatorEnum.Sharp:
                        txtValidation.SplitterCharacter = '#';
                        break;
                    case ValueSeparatorEnum.ExclamationMark:
                        txtValidation.SplitterCharacter = '!';
                        break;
                    case ValueSeparatorEnum.InterrogationMark:
                        txtValidation.SplitterCharacter = '?';
                        break;
                }

                txtValidation.Validate();
                if (txtValidation.Errors.Count > 0)
                {
                    // Errors are sorted by line number so the text lists them in content order.
                    txtValidation.Errors.Sort(new TransformErrorComparer());

                    foreach (TransformError error in txtValidation.Errors)
                    {
                        string groupName = string.Empty;
                        if (!string.IsNullOrEmpty(error.GroupName))
                        {
                            groupName = error.GroupName.Replace("<", "").Replace(">", "");
                        }

                        sbErrors.Append(string.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}", new object[]{
                            error.NumberLine,
                            error.IdGroup,
                            groupName.Replace(Environment.NewLine, " "),
                            error.Tag.Replace(Environment.NewLine, " "),
                            error.Exc.Replace(Environment.NewLine, " "),
                            error.Description.Replace(Environment.NewLine, " "),
                            Environment.NewLine}));
                    }

                    return sbErrors.ToString();
                }

                return null;
            }
            catch (Exception ex)
            {
                return "Erro durante a conversão do documento. Detalhes: " + ex.ToString();
            }
        }

        /// <summary>
        /// Public counterpart of ValidateTXT that returns Error objects instead of text. It repeats
        /// the validator choice and separator mapping and does not catch exceptions. For a CTe
        /// request the content must contain a version line, since a null version makes
        /// version.Equals throw.
        /// </summary>
        public List<Error> GetTextConversionErrors(ConvertRequisition requisition, TransformTxtToXmlParam paramVO)
        {
            TxtValidation txtValidation = null;

            string version = GetVersion(requisition);

            switch (paramVO.JobType)
            {
                case TransformEngines.TxtToXml.JobType.JobTypeNFe:
                    txtValidation = new TxtNFe400Validation();
                    break;

                case TransformEngines.TxtToXml.JobType.JobTypeCTe:
                    if (version.Equals("3.00"))
                    {
                        txtValidation = new TxtCTeValidation300();
                    }
                    else
                    {
                        if (requisition.Content.Contains("ENVIOSIMP"))
                            txtValidation = new TxtCTeSimpValidation400();
                        else
                            txtValidation = new TxtCTeValidation400();
                    }
                    break;

                case TransformEngines.TxtToXml.JobType.JobTypeMDFe:
                    txtValidation = new TxtMDFeValidation300();
                    break;
            }

            txtValidation.Content = requisition.Content;
            txtValidation.Parameter = paramVO;

            switch ((ValueSeparatorEnum)requisition.ValueSeparator)
            {
                case ValueSeparatorEnum.Semicolon:
                    txtValidation.SplitterCharacter = ';';
                    break;
                case ValueSeparatorEnum.Sharp:
                    txtValidation.SplitterCharacter = '#';
                    break;
                case ValueSeparatorEnum.ExclamationMark:
                    txtValidation.SplitterCharacter = '!';
                    break;
                case ValueSeparatorEnum.InterrogationMark:
                    txtValidation.SplitterCharacter = '?';
                    break;
            }
            // Runs a fresh validation; nothing is shared with an earlier ValidateTXT call for the
            // same request.
            txtValidation.Validate();

            if (txtValidation.Errors.Count > 0)
            {
                txtValidation.Errors.Sort(new TransformErrorComparer());
            }

            // Copies each TransformError field by field. Except becomes its ToString() text, or
            // null when there is no exception. An empty list comes back when validation finds
            // nothing.
            var erros = new List<Error>(txtValidation.Errors.Select(x => new Error
            {
                Description = x.Description,
                DocumentIdentifier = x.DocumentIdentifier,
                DocumentNumber = x.DocumentNumber,
                Exc = x.Exc,
                Except = x.Except != null ? x.Except.ToString() : null,
                GroupName = x.GroupName,
                IdGroup = x.IdGroup,
                NumberLine = x.NumberLine,
                Tag = x.Tag,
            }));

            return erros;
        }

        /// <summary>
        /// Returns the second field of the first line starting with "0000" or "00000" and the
        /// request's separator (';' for a value the helper does not map). For example,
        /// "0000;4.00;X" gives "4.00", and "0000#4.00#X" with the sharp separator too. It returns
        /// null when no such line exists.
        /// </summary>
        private string GetVersion(ConvertRequisition requisition)
        {
            var sr = new StringReader(requisition.Content);
            var version = sr.ReadLine();   // Pegar 0000 no REMESSA e 00000 no LOTE

            ValueSeparatorEnum valueSeparator = (ValueSeparatorEnum)requisition.ValueSeparator;
            char separator = valueSeparator == ValueSeparatorEnum.Sharp ? '#' :
                                valueSeparator == ValueSeparatorEnum.ExclamationMark ? '!' :
                                valueSeparator == ValueSeparatorEnum.InterrogationMark ? '?' : ';';

            string stringVersion = null;
            // Scans line by line, so the header can sit anywhere in the content; the first
            // matching line wins.
            while (version != null)
            {
                if (version.StartsWith("0000" + separator) || version.StartsWith("00000" + separator))
                {
                    // Split takes the text between the first and second separator. "0000;" alone
                    // yields an empty string, which ConvertDocument rejects as a missing version.
                    stringVersion = version.Split(separator)[1];
                    break;
                }
                version = sr.ReadLine();
            }

            return stringVersion;
        }
    }

}
