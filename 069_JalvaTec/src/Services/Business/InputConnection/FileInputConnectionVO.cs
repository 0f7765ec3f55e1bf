/*
 * File-kind input connection; it adds nothing to the base connection type.
 */
namespace JalvaTec.Services.Business.InputConnection
{
    using JalvaTec.eForms.VO.Connection.InputConnection;
    public class FileInputConnectionVO : InputConnectionVO
    {
        public FileInputConnectionVO()
        {
        }
    }
}
