/*
 * Two file kinds with explicit values 1 and 2; zero matches no member.
 */
namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    public enum FileTypeEnum
    {
        Xml = 1,
        Pdf = 2
    }
}
