/*
 * Holds the settings for the default file-based integration: a target folder and file type, one
 * file-name pattern per return kind, destination file specifications keyed by string, extra
 * repository paths, and naming options. The constructor gives each return kind a default pattern.
 * Each pattern is made of brace-delimited tokens such as {chave}, {data}, {hora}, {tpEvento} and
 * {idInterno}, followed by a fixed suffix that differs for each kind.
 */
using System;
using System.Collections.Generic;
using JalvaTec.Services.Business.Config;



namespace JalvaTec.Services.Business.Integration
{
    public class DefaultIntegrationVO : AbstractIntegrationVO, ICloneable
    {
        public string PatternFileNameEvent { get; set; }
        public string PatternFileNameDestConsult { get; set; }
        public string PatternFileNameADe { get; set; }
        /// <summary>
        /// Starts as an empty Dictionary and is shared with any copy made by Clone.
        /// </summary>
        public IDictionary<string, EspecificationDestFileVO> ListEspecification { get; set; }
        public Format Encode { get; set; }
        public string PatternFileNameEnv { get; set; }
        public string PatternFileNameCanc { get; set; }
        public string PatternFileNameCanc2 { get; set; }
        public string PatternFileNameInut { get; set; }
        public string PatternFileNamePrint { get; set; }
        public string PatternFileNameDPEC { get; set; }
        public string PatternFileNameEPEC { get; set; }
        public string PatternFileNameError { get; set; }
        public string PatternFileNameRelated { get; set; }
        public string PatternFileNameProcEvent { get; set; }
        public string PatternFileNameAuditorNFe { get; set; }
        public string PatternFileNameDFe { get; set; }
        public string PatternFileNameConsNaoEnc { get; set; }
        public string PatternFileNameRecopi { get; set; }
        public string PatternFileNamePix { get; set; }
        public string FilePath { get; set; }
        public string FileType { get; set; }
        public bool HaveHierarchy { get; set; }
        public bool HaveDigVal { get; set; }
        public bool HyphenSeparator { get; set; }
        public string PatternFileNameBol { get; set; }
        /// <summary>
        /// Starts as an empty list and, like ListEspecification, is shared between an instance and
        /// its clones.
        /// </summary>
        public List<string> AdditionalRepositories { get; set; }

        /// <summary>
        /// Sets all nineteen file-name patterns. HaveDigVal starts true, while HaveHierarchy and
        /// HyphenSeparator keep the default of false.
        /// </summary>
        public DefaultIntegrationVO()
        {
            // The two event patterns also carry {tpEvento}, so event files differ by that token as
            // well as by key, date and time.
            this.PatternFileNameProcEvent = "{chave}_{tpEvento}_{data}_{hora}_procevt";
            this.PatternFileNameRelated = "{chave}_{data}_{hora}_rel";
            this.PatternFileNameError = "{chave}_{data}_{hora}_erro";
            this.PatternFileNameEPEC = "{chave}_{data}_{hora}_epec";
            this.PatternFileNameDPEC = "{chave}_{data}_{hora}_dpec";
            this.PatternFileNamePrint = "{chave}_{data}_{hora}_imp";
            this.PatternFileNameInut = "{chave}_{data}_{hora}_inut";
            this.PatternFileNameCanc2 = "{chave}_{data}_{hora}_canc2";
            this.PatternFileNameCanc = "{chave}_{data}_{hora}_canc";
            this.PatternFileNameEnv = "{chave}_{data}_{hora}_env";
            this.PatternFileNameADe = "{chave}_{data}_{hora}_ade";
            // DestConsult, DFe and ConsNaoEnc have no {chave} and use only date and time before
            // their suffix. Recopi uses {idInterno} in place of {chave}.
            this.PatternFileNameDestConsult = "{data}_{hora}_consDest";
            this.PatternFileNameEvent = "{chave}_{tpEvento}_{data}_{hora}_evt";
            this.PatternFileNameAuditorNFe = "{chave}_{data}_{hora}_audit";
            this.PatternFileNameDFe = "{data}_{hora}_DFe";
            this.PatternFileNameConsNaoEnc = "{data}_{hora}_consNaoEnc";
            this.PatternFileNameBol = "{chave}_{data}_{hora}_bol";
            this.PatternFileNameRecopi = "{idInterno}_{data}_{hora}_recopi";
            this.PatternFileNamePix = "{chave}_{data}_{hora}_pix";

            // The collections start empty rather than null, so callers can add to them or iterate
            // them without a null check.
            this.ListEspecification = new Dictionary<string, EspecificationDestFileVO>();
            this.Type = IntegrationType.Default;
            this.Encode = Format.UTF8;
            this.HaveDigVal = true;
            this.AdditionalRepositories = new List<string>();
        }

        /// <summary>
        /// Shallow copy: the clone refers to the same ListEspecification dictionary and
        /// AdditionalRepositories list, so adding an entry through either object shows up in both.
        /// </summary>
        public new object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
