/*
 * Lists the sources an input connection can read from: file, spool or database.
 */
namespace JalvaTec.eForms.VO.Connection.InputConnection
{
    public enum InputConnectionType
    {
        FileInput,
        SpoolInput,
        DataBaseInput
    }
}
