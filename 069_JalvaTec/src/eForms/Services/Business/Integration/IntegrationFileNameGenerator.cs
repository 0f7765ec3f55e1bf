/*
 * Builds a string by substituting brace-wrapped placeholder tokens in the caller-supplied Pattern
 * with the values held for each token. Each property setter stores its value in a backing field
 * and also writes it into the matching PatternItem in a dictionary keyed by the token text. Format
 * then walks that dictionary and replaces every occurrence of each token. Pattern must be set
 * before Format is called, because Format calls Replace on it directly, and tokens never given a
 * value are replaced with empty text.
 */
using System.Collections.Generic;
using System;

namespace JalvaTec.eForms.Services.Business.Integration
{
    public class IntegrationFileNameGenerator
    {
        /// <summary>
        /// Token texts are matched literally and case-sensitively by string.Replace, so a pattern
        /// must contain them exactly as written here.
        /// </summary>
        private static string KeyPattern = "{chave}";
        private static string DatePattern = "{data}";
        private static string HourPattern = "{hora}";
        private static string HourCompletePattern = "{horaCompleta}";
        private static string TpEventoPattern = "{tpEvento}";
        private static string NSeqEventoPattern = "{Seq_Evento}";
        private static string SeriePattern = "{serie}";
        private static string NotaPattern = "{nota}";
        private static string ControlePattern = "{controle}";
        private static string InternalIdPattern = "{idInterno}";

        private string _key;
        private string _date;
        private string _hour;
        private string _hourComplete;
        private string _tpEvento;
        private string _nSegEvento;
        private string _serie;
        private string _nota;
        private string _internalId;

        /// <summary>
        /// One entry per token, each created in the constructor, so the setters can index straight
        /// into it without checking that the key exists.
        /// </summary>
        private IDictionary<string, PatternItem> _patterns = new Dictionary<string, PatternItem>();

        public IntegrationFileNameGenerator()
        {
            // Every token starts with an empty value, so a token whose property is never set is
            // removed from the output rather than left in place.
            _patterns[KeyPattern] = new PatternItem(KeyPattern, "");
            _patterns[DatePattern] = new PatternItem(DatePattern, "");
            _patterns[HourPattern] = new PatternItem(HourPattern, "");
            _patterns[HourCompletePattern] = new PatternItem(HourCompletePattern, "");
            _patterns[TpEventoPattern] = new PatternItem(TpEventoPattern, "");
            _patterns[NSeqEventoPattern] = new PatternItem(NSeqEventoPattern, "");
            _patterns[SeriePattern] = new PatternItem(SeriePattern, "");
            _patterns[NotaPattern] = new PatternItem(NotaPattern, "");
            // The control token is filled once, here, from the Controle getter, so it keeps the
            // tick count from construction time even though each later read of Controle returns a
            // new value.
            _patterns[ControlePattern] = new PatternItem(ControlePattern, Controle);
            _patterns[InternalIdPattern] = new PatternItem(InternalIdPattern, "");
        }
        public string Pattern { get; set; }
        public string Key
        {
            get
            {
                return _key;
            }
            set
            {
                _key = value;
                _patterns[KeyPattern].Value = _key;
            }
        }
        public string Date
        {
            get
            {
                return _date;
            }
            set
            {
                _date = value;
                _patterns[DatePattern].Value = _date;
            }
        }
        public string Hour
        {
            get
            {
                return _hour;
            }
            set
            {
                _hour = value;
                _patterns[HourPattern].Value = _hour;
            }
        }
        public string HourComplete
        {
            get
            {
                return _hourComplete;
            }
            set
            {
                _hourComplete = value;
                _patterns[HourCompletePattern].Value = _hourComplete;
            }
        }
        public string TpEvento
        {
            get
            {
                return _tpEvento;
            }
            set
            {

                _tpEvento = value;
                _patterns[TpEventoPattern].Value = _tpEvento;
            }
        }
        public string NSeqEvento
        {
            get
            {
                return _nSegEvento;
            }
            set
            {

                _nSegEvento = value;
                _patterns[NSeqEventoPattern].Value = _nSegEvento;
            }
        }
        public string Serie
        {
            get
            {
                return _serie;
            }
            set
            {
                _serie = value;
                _patterns[SeriePattern].Value = _serie;
            }
        }
        public string Nota
        {
            get
            {
                return _nota;
            }
            set
            {
                _nota = value;
                _patterns[NotaPattern].Value = _nota;
            }
        }
        /// <summary>
        /// Returns the current DateTime.Now tick count as a decimal string on every read, and has
        /// no setter.
        /// </summary>
        public string Controle
        {
            get
            {
                return DateTime.Now.Ticks.ToString();
            }
        }

        public string InternalId
        {
            get
            {
                return _internalId;
            }
            set
            {
                _internalId = value;
                _patterns[InternalIdPattern].Value = _internalId;
            }
        }
        /// <summary>
        /// Starts from Pattern and applies one Replace per token, so each token may appear any
        /// number of times. For example, with Pattern "{serie}-{chave}.xml", Serie "1" and Key
        /// "123", the result is "1-123.xml". A null value set through a property removes its token,
        /// as string.Replace does with a null replacement.
        /// </summary>
        public string Format()
        {
            string result = Pattern;
            foreach (PatternItem v in _patterns.Values)
            {
                result = result.Replace(v.Pattern, v.Value);
            }
            return result;
        }
        
    }

    /// <summary>
    /// A mutable token/value pair; the generator changes Value in place through its dictionary
    /// whenever a property is set.
    /// </summary>
    class PatternItem
    {
        public string Pattern;
        public string Value;

        public PatternItem(string pat, string val)
        {
            Pattern = pat;
            Value = val;
        }
    }
}
