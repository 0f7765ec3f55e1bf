namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml
{
    /// <summary>
    /// Base of the conversion settings: the options every document kind shares. The engines read
    /// them while converting; the caller sets them before calling TransformTextToXml/VerifyText.
    /// </summary>
    public abstract class AbstractTransformToXmlParans
    {
        /// <summary>TXT content to convert.</summary>
        public string StringTxt { get; set; } = string.Empty;

        /// <summary>
        /// Field separator of the TXT layout: the commands split their records on
        /// AbstractTransformToXml.Separator, so this setting is kept there.
        /// </summary>
        public char SplitterCharacter
        {
            get => AbstractTransformToXml.Separator;
            set => AbstractTransformToXml.Separator = value;
        }

        /// <summary>Fill empty automatic fields (version, verProc, tpAmb, mod, lote...) from the values below.</summary>
        public bool InsertAutomaticFields { get; set; }

        /// <summary>Trim spaces and drop empty optional fields.</summary>
        public bool RemoveSpacesEmpty { get; set; }

        /// <summary>Compute the access key's check digit instead of taking the file's.</summary>
        public bool CalcDigitVerifier { get; set; }

        /// <summary>Replace special characters in the TXT values.</summary>
        public bool RemoveSpecialCharEnabled { get; set; }

        /// <summary>What to do with the signature of the produced XML.</summary>
        public SignatureState Signature { get; set; } = SignatureState.Default;

        /// <summary>Write only the default namespace (no prefixed ones).</summary>
        public bool UseOnlyDefaultNamespace { get; set; }

        public string AutomaticVersion { get; set; } = string.Empty;
        public string AutomaticVerProc { get; set; } = string.Empty;
        public string AutomaticTpAmb { get; set; } = string.Empty;
        public string AutomaticMod { get; set; } = string.Empty;
        public string AutomaticLote { get; set; } = string.Empty;
        public string AutomaticProcEmi { get; set; } = string.Empty;
        public string AutomaticTpEmis { get; set; } = string.Empty;

        /// <summary>IBGE code of the ERP's state.</summary>
        public int ERPUfCode { get; set; }
    }
}
