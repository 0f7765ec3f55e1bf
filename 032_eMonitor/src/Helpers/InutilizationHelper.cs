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

            return @"<?xml version=""1.0"" encoding=""UTF-8""?>"
                + "<inutNFe xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"" + cabVersion + "\">"
                + "<infInut Id=\"" + inutId + "\">"
                + "<tpAmb>" + ambientType + "</tpAmb>"
                + "<xServ>INUTILIZAR</xServ>"
                + "<cUF>" + uf.ToString("00") + "</cUF>"
                + "<ano>" + year.ToString("00") + "</ano>"
                + "<CNPJ>" + cnpj + "</CNPJ>"
                + "<mod>55</mod>"
                + "<serie>" + serie + "</serie>"
                + "<nNFIni>" + initialNumber + "</nNFIni>"
                + "<nNFFin>" + finalNumber + "</nNFFin>"
                + "<xJust>" + SecurityElement.Escape(justify) + "</xJust>"
                + "</infInut></inutNFe>";
        }

        /// <summary>
        /// inutCTe request for numbers nCTIni..nCTFin of a series (model 57). The Id is
        /// "ID" + cUF(2) + CNPJ(14) + mod(2) + serie(3) + nCTIni(9) + nCTFin(9); it is handed out
        /// as the name the request file is written under.
        /// </summary>
        public static string GenerateInuXmlCTe(int ambientType, int uf, short year, string cnpj, int serie, long initialNumber, long finalNumber, string justify, string cabVersion, out string inutId)
        {
            inutId = string.Format("ID{0:00}{1}57{2:000}{3:000000000}{4:000000000}", uf, cnpj, serie, initialNumber, finalNumber);

            return @"<?xml version=""1.0"" encoding=""UTF-8""?>"
                + "<inutCTe xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"" + cabVersion + "\">"
                + "<infInut Id=\"" + inutId + "\">"
                + "<tpAmb>" + ambientType + "</tpAmb>"
                + "<xServ>INUTILIZAR</xServ>"
                + "<cUF>" + uf.ToString("00") + "</cUF>"
                + "<ano>" + year.ToString("00") + "</ano>"
                + "<CNPJ>" + cnpj + "</CNPJ>"
                + "<mod>57</mod>"
                + "<serie>" + serie + "</serie>"
                + "<nCTIni>" + initialNumber + "</nCTIni>"
                + "<nCTFin>" + finalNumber + "</nCTFin>"
                + "<xJust>" + SecurityElement.Escape(justify) + "</xJust>"
                + "</infInut></inutCTe>";
        }
    }
}
