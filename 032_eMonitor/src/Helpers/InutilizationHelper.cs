using System;
using System.Security;

namespace eMonitor.Helpers
{
    /// <summary>
    /// Builds the number-voiding request (ped-inu) the Connector picks up from the job's input connection.
    /// </summary>
    public static class InutilizationHelper
    {
        /// <summary>
        /// inutNFe request for numbers nNFIni..nNFFin of a series (model 55). The Id is
        /// "ID" + cUF(2) + ano(2) + CNPJ(14) + mod(2) + serie(3) + nNFIni(9) + nNFFin(9); it is handed out
        /// as the name the request file is written under.
        /// </summary>
        public static string GenerateInuXmlNFe(int ambientType, int uf, short year, string cnpj, int serie, long initialNumber, long finalNumber, string justify, string cabVersion, out string inutId)
        {
            inutId = string.Format("ID{0:00}{1:00}{2}55{3:000}{4:000000000}{5:000000000}", uf, year, cnpj, serie, initialNumber, finalNumber);
            return GenerateInuXml("NFe", "55", ambientType, uf, year, cnpj, serie, initialNumber, finalNumber, justify, cabVersion, inutId);
        }

        /// <summary>
        /// inutCTe request for numbers nCTIni..nCTFin of a series (model 57). The Id is
        /// "ID" + cUF(2) + CNPJ(14) + mod(2) + serie(3) + nCTIni(9) + nCTFin(9); it is handed out
        /// as the name the request file is written under.
        /// </summary>
        public static string GenerateInuXmlCTe(int ambientType, int uf, short year, string cnpj, int serie, long initialNumber, long finalNumber, string justify, string cabVersion, out string inutId)
        {
            inutId = string.Format("ID{0:00}{1}57{2:000}{3:000000000}{4:000000000}", uf, cnpj, serie, initialNumber, finalNumber);
            return GenerateInuXml("CTe", "57", ambientType, uf, year, cnpj, serie, initialNumber, finalNumber, justify, cabVersion, inutId);
        }

        /// <summary>The inut{NFe|CTe} request of a document family (its root and namespace, by name, and model).</summary>
        private static string GenerateInuXml(string family, string model, int ambientType, int uf, short year, string cnpj, int serie, long initialNumber, long finalNumber, string justify, string cabVersion, string inutId)
        {
            string number = family == "NFe" ? "nNF" : "nCT";
            return @"<?xml version=""1.0"" encoding=""UTF-8""?>"
                + "<inut" + family + " xmlns=\"http://www.portalfiscal.inf.br/" + family.ToLowerInvariant() + "\" versao=\"" + cabVersion + "\">"
                + "<infInut Id=\"" + inutId + "\">"
                + "<tpAmb>" + ambientType + "</tpAmb>"
                + "<xServ>INUTILIZAR</xServ>"
                + "<cUF>" + uf.ToString("00") + "</cUF>"
                + "<ano>" + year.ToString("00") + "</ano>"
                + "<CNPJ>" + cnpj + "</CNPJ>"
                + "<mod>" + model + "</mod>"
                + "<serie>" + serie + "</serie>"
                + "<" + number + "Ini>" + initialNumber + "</" + number + "Ini>"
                + "<" + number + "Fin>" + finalNumber + "</" + number + "Fin>"
                + "<xJust>" + SecurityElement.Escape(justify) + "</xJust>"
                + "</infInut></inut" + family + ">";
        }
    }
}
