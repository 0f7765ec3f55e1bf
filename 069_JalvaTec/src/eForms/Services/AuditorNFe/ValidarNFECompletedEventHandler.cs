using System.Web.Services;

namespace JalvaTec.eForms.Services.AuditorNFe
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4161.0")]
    public delegate void ValidarNFECompletedEventHandler(object sender, ValidarNFECompletedEventArgs e);
}
