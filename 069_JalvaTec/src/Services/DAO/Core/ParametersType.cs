/*
 * Lists the parameter kinds, each with an explicit integer value. The values do not have to follow
 * declaration order or run without gaps: ParametersOkta is 35 and ParametersRedisServerIdentifier
 * is 32, yet both sit among lower values, and numbers such as 3, 5, 9, 11, 20 and 31 are not used.
 */
namespace JalvaTec.Services.DAO.Core
{
    public enum ParametersType
    {
        DataBaseVersion = 0,
        ParametersB2B = 1,
        ParametersCold = 2,
        /// <summary>
        /// Because every value is explicit, reordering members changes nothing. C# does accept a
        /// repeated value, which silently turns two names into aliases, so a new member needs a
        /// number that is not yet used.
        /// </summary>
        ParametersOkta = 35,
        ParametersContingency = 4,
        ParametersConversion = 6,
        ParametersAutomaticReprocessing = 7,
        ParametersProxy = 8,
        ParametersGeneralSettings = 10,
		ParametersColdImportXml = 12,
		ParametersPrint = 13,
        ParametersDatacenter = 14,
        ParametersEntryDocuments = 15,
		ParametersCertificates = 16,
		ParametersRejectionCodeSELDERIX = 17,
        DataBaseHasFileGroups = 18,
        ParametersADe = 19,
        ParametersRemotePrint = 21,
        ParametersDFe = 22,
        ServiceTools = 23,
        ParametersFrontEnd = 24,
        ParamatersADFS = 25,
        ParametersRedisServerIdentifier = 32,
        ParametersBlockPrint = 26,
        ParametersLastIndexCompare = 27,
        ParametersDatacenterConfig = 28,
        ParametersNumberFailure = 29,
        ParametersConnectionString = 30,
        ParameterCentral = 33,
        ParameterPix = 34,

        /* Parâmetros Adicionais */
        ParametersTools = 50,
        ParametersLicensePackageConfig = 90
    }
}
