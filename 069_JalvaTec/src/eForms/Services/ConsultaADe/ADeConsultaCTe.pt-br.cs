namespace JalvaTec.eForms.Services.ConsultaADe {
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;


[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4161.0")]
public delegate void wsADeConsCTeCompletedEventHandler(object sender, wsADeConsCTeCompletedEventArgs e);
}
