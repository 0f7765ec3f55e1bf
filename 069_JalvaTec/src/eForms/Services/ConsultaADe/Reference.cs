// Web references of the AD-e services (auditoreletronico.srv.br/ade): the status, send, consult and
// return clients WSADeManager builds and the completed-event arguments of the consult delegate, in
// the shape wsdl.exe generates. Each operation takes the access token, the CNPJ/CPF it is made for
// and the request XML, and answers the service's XML as text.
namespace JalvaTec.eForms.Services.ConsultaADe {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4161.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="StatusServicoSoap", Namespace="http://www.auditoreletronico.srv.br/ade")]
    public partial class StatusServico : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public StatusServico() {
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.auditoreletronico.srv.br/ade/wsADeStatus", RequestNamespace="http://www.auditoreletronico.srv.br/ade", ResponseNamespace="http://www.auditoreletronico.srv.br/ade", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string wsADeStatus(string cnpj, string token) {
            object[] results = this.Invoke("wsADeStatus", new object[] {
                        cnpj,
                        token});
            return ((string)(results[0]));
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4161.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="EnviADeSoap", Namespace="http://www.auditoreletronico.srv.br/ade")]
    public partial class EnviADe : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public EnviADe() {
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.auditoreletronico.srv.br/ade/wsADeEnviCTe", RequestNamespace="http://www.auditoreletronico.srv.br/ade", ResponseNamespace="http://www.auditoreletronico.srv.br/ade", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string wsADeEnviCTe(string token, string cnpj, string xml, string versao) {
            object[] results = this.Invoke("wsADeEnviCTe", new object[] {
                        token,
                        cnpj,
                        xml,
                        versao});
            return ((string)(results[0]));
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4161.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ConsultaProcSoap", Namespace="http://www.auditoreletronico.srv.br/ade")]
    public partial class ConsultaProc : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public ConsultaProc() {
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.auditoreletronico.srv.br/ade/wsADeConsCTe", RequestNamespace="http://www.auditoreletronico.srv.br/ade", ResponseNamespace="http://www.auditoreletronico.srv.br/ade", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string wsADeConsCTe(string token, string cnpj, string xml) {
            object[] results = this.Invoke("wsADeConsCTe", new object[] {
                        token,
                        cnpj,
                        xml});
            return ((string)(results[0]));
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4161.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="RetADeSoap", Namespace="http://www.auditoreletronico.srv.br/ade")]
    public partial class RetADe : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public RetADe() {
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.auditoreletronico.srv.br/ade/wsADeRetCTe", RequestNamespace="http://www.auditoreletronico.srv.br/ade", ResponseNamespace="http://www.auditoreletronico.srv.br/ade", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string wsADeRetCTe(string token, string cnpj, string xml) {
            object[] results = this.Invoke("wsADeRetCTe", new object[] {
                        token,
                        cnpj,
                        xml});
            return ((string)(results[0]));
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4161.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class wsADeConsCTeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal wsADeConsCTeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
}
