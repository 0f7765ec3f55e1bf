/*
 * Layout and page categories used to classify and rewrite form paths.
 */
namespace JalvaTec.eForms.DanfeRtcUpdater.Core
{
    public enum FormLayoutKind
    {
        PreserveSimplified,
        Landscape,
        Portrait,
        None
    }

    public enum FormPageKind
    {
        Page1,
        Page2
    }
}
