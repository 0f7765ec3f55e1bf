/*
 * Holds the release package names offered for NFe documents, NFe events, CTe and MDFe as shared
 * static lists. The constructor does nothing, and no instance is needed to read the lists.
 */
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Util
{
    public class ReleasePackageManager
    {
        public ReleasePackageManager() { }
        /// <summary>
        /// In the NFe, CTe and MDFe lists, each entry starts with a sequence number, and the
        /// entries run from highest to lowest. The event list holds a single entry with no such
        /// number.
        /// </summary>
        public static List<string> rpeNameNFe = new List<string>() { "41 PL_010h_v1.03", "40 PL_010g_v1.03", "39 PL_010f_v1.04", "38 PL_010e_v1.01", "37 PL_010d_NT2026.004", "36 PL_010c_NT2022_002v1.30", "35 PL_010b_NT2025_002_v1.30", "34 PL_010b_NT2025_002_v1.21", "33 PL_010b_NT2025_002_v1.00", "32 PL_010a_NT2025_002_v1.01" };
        public static List<string> rpeNameEventNFe = new List<string>() { "1.00" };
        public static List<string> rpNameCTe = new List<string>() { "14 PL_CTe_400_NT2026.004 RTC_1.00", "13 PL_CTe_400_NT2026.002 RTC_1.01_corr", "12 PL_CTe_400_NT2026.001 RTC_VincPgto_1.01c_corr", "11 PL_CTe_400_NT2026.001 RTC_VincPgto_1.01b", "10 PL_CTe_400_NT2026.001 RTC_VincPgto_1.01", "9 PL_CTe_400_NT2026.001 RTC_VincPgto_1.00", "8 PL_CTe_400_NT2025.001 RTC_1.10" };
        public static List<string> rpNameMDFe = new List<string>() { "17 PL_MDFe_300b_NT012025_1.03", "16 PL_MDFe_300b_NT012025_1.01", "15 PL_MDFe_300b_NT022024_1.02", "14 PL_MDFe_300b_NT022024", "13 PL_MDFe_300b_NT012024_v1.02" };
    }
}
