namespace JalvaTec.eForms.SEFAZ.WebReferences.MDFeRecepcaoSinc
{
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4161.0")]
    public delegate void mdfeRecepcaoCompletedEventHandler(object sender, mdfeRecepcaoCompletedEventArgs e);
}
