namespace JalvaTec.License.Client.WebLicense {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9037.0")]
    public delegate void DoOperationCompletedEventHandler(object sender, DoOperationCompletedEventArgs e);
}
