namespace JalvaTec.eForms.New.Core.Business.Model.Enum
{
    public enum ContingencySeriesEmissionTypeEnum
    {
        //1-Normal;2-FS;3-REG impr.matricial;4-EPEC;5-FS-DA;6-SVC-RS;7-SVC-SP;8-Contingencia EPEC CTe;9-Contingencia Offline CTe;
        All = 1,
        /// <summary>
        /// The values follow the numbered list above. 3 has no member here, and All takes 1.
        /// </summary>
        FS = 2,
        EPECNFe = 4,
        FSDA = 5,
        SVC = 6,
        Contingencia = 7,
        EPECCTe = 8,
        OFFLINE = 9,
        CTeContingency = 10, // value not known from the code
        CTeContingencyOtherservers = 11, // value not known from the code
    }
}
