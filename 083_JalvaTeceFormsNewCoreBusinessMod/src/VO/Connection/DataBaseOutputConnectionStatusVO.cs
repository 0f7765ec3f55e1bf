namespace JalvaTec.eForms.New.Core.Business.Model.VO.Connection
{
    /// <summary>
    /// Define DataBase Output Connection Status for GetOutputConnectionsStatus method
    /// </summary>
    public class DataBaseOutputConnectionStatusVO : OutputConnectionStatusVO
    {
    }
}
