namespace JalvaTec.eForms.VO.DFeService
{
    /// <summary>
    /// Origin of a distribution consult recorded with its return (CONSULTKIND of TBDFERETURNS): a
    /// consNSU request is manual and a distNSU request automatic; a key consult is recorded as 0.
    /// The values are the ones AbstractDFeConsultProcessor and the NF-e consult processor write for
    /// the same requests.
    /// </summary>
    public enum DFeReturnOriginEnum
    {
        Manual = 1,
        Automatic = 2
    }
}
