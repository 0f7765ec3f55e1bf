/*
 * Client proxy for the licence server's SOAP DoOperation operation. DoOperation sends one
 * serialized message string through SoapHttpClientProtocol.Invoke and returns the string reply.
 * GetWebRequest changes every outgoing request to HTTP 1.0 without keep-alive.
 * DoOperationCompletedEventArgs holds the reply of an asynchronous call.
 */
namespace JalvaTec.License.Client.WebLicense
{
    /// <summary>
    /// SOAP proxy of the licence server's DoOperation operation (the same service the support
    /// component's WSLicense.WebServer calls). The URL is set by the caller from the registry.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "WebServerSoap", Namespace = "http://tempuri.org/")]
    public partial class WebServer : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        /// <remarks/>
        protected override System.Net.WebRequest GetWebRequest(System.Uri uri)
        {
            System.Net.HttpWebRequest webRequest = (System.Net.HttpWebRequest)base.GetWebRequest(uri);
            // With keep-alive off and HTTP 1.0, each call opens and closes its own connection, and
            // no connection stays pooled between calls.
            webRequest.KeepAlive = false;
            webRequest.ProtocolVersion = System.Net.HttpVersion.Version10;
            return webRequest;
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DoOperation", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DoOperation(string crossTalkMessage)
        {
            object[] results = this.Invoke("DoOperation", new object[] {
                        crossTalkMessage});
            // The wrapped SOAP response carries its single return value as the first element.
            return ((string)(results[0]));
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DoOperationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal DoOperationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <remarks/>
        public string Result
        {
            get
            {
                // Reading Result throws when the asynchronous call failed or was cancelled, so a
                // failed call never looks like an empty reply.
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
}
