/*
 * Spool-kind input connection, adding no members to the base type.
 */
namespace JalvaTec.Services.Business.InputConnection
{
    using JalvaTec.eForms.VO.Connection.InputConnection;
    public class SpoolInputConnectionVO : InputConnectionVO
    {
        public SpoolInputConnectionVO() { }
    }
}
