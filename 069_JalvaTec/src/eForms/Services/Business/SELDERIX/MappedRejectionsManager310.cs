/*
 * Keeps a second, separate status-code-to-rejection table with its own static dictionary and lock,
 * filled lazily on the first GetMappedRejections call. Every later call returns that same
 * instance. Its entries follow the same shape as MappedRejectionsManager. The destination IE rules
 * need at least two digits, and the NF-e identification field for cMunFG sits at position 12 of
 * line "2100". Callers pick this table or the other by which class they call. Nothing in the shown
 * code links the two.
 */
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.SELDERIX
{
    public class MappedRejectionsManager310
    {
        /// <summary>
        /// Static per class, so this table is built and cached separately from
        /// MappedRejectionsManager's. It stays null until the first call.
        /// </summary>
        private static IDictionary<int, MappedRejectionVO> _mappedRejections;
        /// <summary>
        /// Serializes the first-call check and load for this class only. The other manager has its
        /// own lock.
        /// </summary>
        private static object _lockObj = new object();

        /// <summary>
        /// Returns one shared mutable dictionary. Edits made by any caller are visible to every
        /// later caller.
        /// </summary>
        public static IDictionary<int, MappedRejectionVO> GetMappedRejections()
        {
            lock (_lockObj)
            {
                // Building inside the lock makes concurrent first callers wait for a complete
                // table.
                if (_mappedRejections == null)
                    LoadMappedRejections();
            }

            // The field is only assigned once during the load, so this read after the lock returns
            // the finished table.
            return _mappedRejections;
        }

        /// <summary>
        /// Expects to run under _lockObj. The dictionary is published to the field before it is
        /// filled, and keys set by indexer overwrite silently on repeats.
        /// </summary>
        private static void LoadMappedRejections()
        {
            _mappedRejections = new Dictionary<int, MappedRejectionVO>();

            // Keys mirror each entry's CStat. The emitter IE is position 4 of line "2200": 2 to 14
            // digits or ISENTO, at most 14 characters.
            _mappedRejections[209] = new MappedRejectionVO(209, "Identificação do emitente",
                new TXTFileFieldVO("2200", 4, "IE do emitente", @"[0-9]{2,14}|ISENTO", 14, "IE"));

            // The destination IE needs two to fourteen digits, or ISENTO, or PR plus four to eight
            // digits. A blank or single-digit value does not match the digit branch.
            _mappedRejections[210] = new MappedRejectionVO(210, "Identificação do destinatário",
                new TXTFileFieldVO("2300", 4, "IE do destinatário", @"[0-9]{2,14}|ISENTO|PR[0-9]{4,8}", 14, "IE"));

            _mappedRejections[211] = new MappedRejectionVO(211, "Identificação do emitente",
                new TXTFileFieldVO("2200", 5, "IE do substituto", @"[0-9]{2,14}", 14, "IEST"));

            _mappedRejections[229] = new MappedRejectionVO(229, "Identificação do emitente",
                new TXTFileFieldVO("2200", 4, "IE do emitente", @"[0-9]{2,14}|ISENTO", 14, "IE"));

            _mappedRejections[230] = new MappedRejectionVO(230, "Identificação do emitente",
                new TXTFileFieldVO("2200", 4, "IE do emitente", @"[0-9]{2,14}|ISENTO", 14, "IE"));

            _mappedRejections[231] = new MappedRejectionVO(231, "Identificação do emitente",
                new TXTFileFieldVO("2200", 4, "IE do emitente", @"[0-9]{2,14}|ISENTO", 14, "IE"));

            _mappedRejections[232] = new MappedRejectionVO(232, "Identificação do destinatário",
                new TXTFileFieldVO("2300", 4, "IE do destinatário", @"[0-9]{2,14}|ISENTO|PR[0-9]{4,8}", 14, "IE"));

            _mappedRejections[233] = new MappedRejectionVO(233, "Identificação do destinatário",
                new TXTFileFieldVO("2300", 4, "IE do destinatário", @"[0-9]{2,14}|ISENTO|PR[0-9]{4,8}", 14, "IE"));

            // CPF is exactly eleven digits at position 1 of line "2300". Code 401 points to the
            // same place.
            _mappedRejections[237] = new MappedRejectionVO(237, "Identificação do destinatário",
                new TXTFileFieldVO("2300", 1, "CPF do destinatário", @"[0-9]{11}", 11, "CPF"));

            // Pattern holds a new List<string> copied from EnumUfEmi rather than a regex, so
            // consumers of Pattern meet both kinds.
            _mappedRejections[247] = new MappedRejectionVO(247, "Identificação do emitente",
                new TXTFileFieldVO("2210", 7, "UF do emitente", new List<string>(JalvaTec.eForms.DataServices.ConvertData.Chains.ChainsConstants.EnumUfEmi), 2, "UF"));

            // The municipality of the taxable event is read from position 12 of line "2100" in
            // this table.
            _mappedRejections[270] = new MappedRejectionVO(270, "Identificação da NF-e",
                new TXTFileFieldVO("2100", 12, "Cód. município do Fato Gerador", @"[0-9]{7}", 7, "cMunFG"));

            // Two fields on different lines. Fields keeps the "2100" entry first and the "2210" UF
            // entry second.
            _mappedRejections[271] = new MappedRejectionVO(271, "Identificação da NF-e/Identificação do emitente",
                new TXTFileFieldVO("2100", 12, "Cód. município do Fato Gerador", @"[0-9]{7}", 7, "cMunFG"),
                new TXTFileFieldVO("2210", 7, "UF do emitente", new List<string>(JalvaTec.eForms.DataServices.ConvertData.Chains.ChainsConstants.EnumUfEmi), 2, "UF"));

            _mappedRejections[272] = new MappedRejectionVO(272, "Identificação do emitente",
                new TXTFileFieldVO("2210", 5, "Cód. município do emitente", @"[0-9]{7}", 7, "cMun"));

            _mappedRejections[273] = new MappedRejectionVO(273, "Identificação do emitente",
                new TXTFileFieldVO("2210", 5, "Cód. município do emitente", @"[0-9]{7}", 7, "cMun"),
                new TXTFileFieldVO("2210", 7, "UF do emitente", new List<string>(JalvaTec.eForms.DataServices.ConvertData.Chains.ChainsConstants.EnumUfEmi), 2, "UF"));

            _mappedRejections[274] = new MappedRejectionVO(274, "Identificação do destinatário",
                new TXTFileFieldVO("2310", 5, "Cód. município do destinatário", @"[0-9]{7}", 7, "cMun"));

            _mappedRejections[275] = new MappedRejectionVO(275, "Identificação do destinatário",
                new TXTFileFieldVO("2310", 5, "Cód. município do destinatário", @"[0-9]{7}", 7, "cMun"),
                new TXTFileFieldVO("2310", 7, "UF do destinatário", new List<string>(JalvaTec.eForms.DataServices.ConvertData.Chains.ChainsConstants.EnumUf), 2, "UF"));

            _mappedRejections[276] = new MappedRejectionVO(276, "Identificação do local de retirada",
                new TXTFileFieldVO("2400", 6, "Cód. município do local de retirada", @"[0-9]{7}", 7, "cMun"));

            _mappedRejections[277] = new MappedRejectionVO(277, "Identificação do local de retirada",
                new TXTFileFieldVO("2400", 6, "Cód. município do local de retirada", @"[0-9]{7}", 7, "cMun"),
                new TXTFileFieldVO("2400", 8, "UF do local de retirada", new List<string>(JalvaTec.eForms.DataServices.ConvertData.Chains.ChainsConstants.EnumUf), 2, "UF"));

            _mappedRejections[278] = new MappedRejectionVO(278, "Identificação do local de entrega",
                new TXTFileFieldVO("2500", 6, "Cód. município do local de entrega", @"[0-9]{7}", 7, "cMun"));

            _mappedRejections[279] = new MappedRejectionVO(279, "Identificação do local de entrega",
                new TXTFileFieldVO("2500", 6, "Cód. município do local de entrega", @"[0-9]{7}", 7, "cMun"),
                new TXTFileFieldVO("2500", 8, "UF do local de entrega", new List<string>(JalvaTec.eForms.DataServices.ConvertData.Chains.ChainsConstants.EnumUf), 2, "UF"));

            _mappedRejections[287] = new MappedRejectionVO(287, "ISSQN",
                new TXTFileFieldVO("3197", 4, "Cód. município do fato gerador", @"[0-9]{7}", 7, "cMunFG"));

            _mappedRejections[288] = new MappedRejectionVO(288, "Dados do transporte da NF-e",
                new TXTFileFieldVO("5200", 6, "Cód. município do fato gerador", @"[0-9]{7}", 7, "cMunFG"));

            _mappedRejections[401] = new MappedRejectionVO(401, "Identificação do remetente",
                new TXTFileFieldVO("2300", 1, "CPF do remetente", @"[0-9]{11}", 11, "CPF"));

            // Code 405 is the only entry here with a null Pattern and a MaxLength of -1.
            _mappedRejections[405] = new MappedRejectionVO(405, "Identificação do emitente",
                new TXTFileFieldVO("2210", 9, "Cód. país do emitente", null, -1, "cPais"));

            // Country codes are matched against a copy of EnumTPais with a maximum length of 4.
            // Codes 510 and 511 reuse this field exactly.
            _mappedRejections[406] = new MappedRejectionVO(406, "Identificação do destinatário",
                new TXTFileFieldVO("2310", 9, "Cód. país do destinatário", new List<string>(JalvaTec.eForms.DataServices.ConvertData.Chains.ChainsConstants.EnumTPais), 4, "cPais"));

            _mappedRejections[509] = new MappedRejectionVO(509, "Identificação do destinatário",
                new TXTFileFieldVO("2310", 5, "Cód. município do destinatário", @"[0-9]{7}", 7, "cMun"));

            _mappedRejections[510] = new MappedRejectionVO(510, "Identificação do destinatário",
                new TXTFileFieldVO("2310", 9, "Cód. país do destinatário", new List<string>(JalvaTec.eForms.DataServices.ConvertData.Chains.ChainsConstants.EnumTPais), 4, "cPais"));

            _mappedRejections[511] = new MappedRejectionVO(511, "Identificação do destinatário",
                new TXTFileFieldVO("2310", 9, "Cód. país do destinatário", new List<string>(JalvaTec.eForms.DataServices.ConvertData.Chains.ChainsConstants.EnumTPais), 4, "cPais"));

            // The CNPJ rule's {0,14} also matches a value with no digits.
            _mappedRejections[512] = new MappedRejectionVO(512, "Identificação do local de retirada",
                new TXTFileFieldVO("2400", 1, "CNPJ do Local de retirada", @"[0-9]{0,14}", 14, "CNPJ"));

            // NCM is two to eight digits at position 4 of line "3000". The table holds 30 codes
            // once this last entry is added.
            _mappedRejections[516] = new MappedRejectionVO(516, "Dados dos produtos e serviços da NF-e",
                new TXTFileFieldVO("3000", 4, "Código NCM", @"[0-9]{2,8}", 8, "NCM"));
        }
    }
}
