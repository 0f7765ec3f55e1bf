// The client half of the ColdWebService (042) proxy whose delegates and enum stand in ColdWebService.Designer.cs:
// the SOAP client with the operations the Cold processors call, the result types and the completed-event arguments.
namespace JalvaTec.eForms.New.Core.Business.WSColdWebService {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Web.Services.WebServiceBindingAttribute(Name="ColdWebServiceSoap", Namespace="http://tempuri.org/")]
    public partial class ColdWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// Created by the first InsertDocumentAsync call and reused after that, so every
        /// asynchronous insert on this client completes through OnInsertDocumentOperationCompleted.
        /// </summary>
        private System.Threading.SendOrPostCallback InsertDocumentOperationCompleted;

        /// <remarks/>
        public event InsertDocumentCompletedEventHandler InsertDocumentCompleted;

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertDocument", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public OperationSummary InsertDocument(string xmlDocument, string xmlData, string xmlAdditionalData, string xmlAuthorization, int connectionId, int torrelioJobId, long logDocId, long processId, bool isForbidden, bool isExtraDocProcess) {
            // Invoke serializes these values, in this order, as the wrapped elements of the
            // InsertDocument request, so the array must follow the method's parameter order. A
            // SOAP fault from the service comes back as an exception thrown here, not as a
            // summary.
            object[] results = this.Invoke("InsertDocument", new object[] {
                        xmlDocument, xmlData, xmlAdditionalData, xmlAuthorization, connectionId, torrelioJobId, logDocId, processId, isForbidden, isExtraDocProcess});
            // The returned array holds the operation's return value at index 0, and the cast turns
            // it back into the summary whose Status and DetailList the caller reads.
            return ((OperationSummary)(results[0]));
        }

        /// <remarks/>
        public void InsertDocumentAsync(string xmlDocument, string xmlData, string xmlAdditionalData, string xmlAuthorization, int connectionId, int torrelioJobId, long logDocId, long processId, bool isForbidden, bool isExtraDocProcess) {
            // Starts the insert with a null user state, so the completed arguments carry a null
            // UserState for calls made through this overload.
            this.InsertDocumentAsync(xmlDocument, xmlData, xmlAdditionalData, xmlAuthorization, connectionId, torrelioJobId, logDocId, processId, isForbidden, isExtraDocProcess, null);
        }

        /// <remarks/>
        public void InsertDocumentAsync(string xmlDocument, string xmlData, string xmlAdditionalData, string xmlAuthorization, int connectionId, int torrelioJobId, long logDocId, long processId, bool isForbidden, bool isExtraDocProcess, object userState) {
            // The callback delegate is built only when it is still null, so later asynchronous
            // inserts reuse the same one.
            if ((this.InsertDocumentOperationCompleted == null)) {
                this.InsertDocumentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnInsertDocumentOperationCompleted);
            }
            // InvokeAsync returns at once. When the response or an error arrives, the callback is
            // posted through the calling thread's synchronization context, and userState is passed
            // on to the completed arguments.
            this.InvokeAsync("InsertDocument", new object[] {
                        xmlDocument, xmlData, xmlAdditionalData, xmlAuthorization, connectionId, torrelioJobId, logDocId, processId, isForbidden, isExtraDocProcess}, this.InsertDocumentOperationCompleted, userState);
        }

        /// <summary>
        /// Turns the framework's generic completion arguments into
        /// InsertDocumentCompletedEventArgs, whose Result casts results[0] to OperationSummary.
        /// </summary>
        private void OnInsertDocumentOperationCompleted(object arg) {
            // With no subscriber, the completed result is dropped without being raised, and so is
            // any error.
            if ((this.InsertDocumentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are copied unchanged. A failed call
                // therefore still raises the event, and the failure only shows when a handler
                // reads Result.
                this.InsertDocumentCompleted(this, new InsertDocumentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDocumentStatus", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetDocumentStatus(string documentKey, int coldConnectionId) {
            // Sends only the document key and the Cold connection id, and the status comes back as
            // a bare int, with no summary or detail list.
            object[] results = this.Invoke("GetDocumentStatus", new object[] {
                        documentKey, coldConnectionId});
            // Unboxes the return value at index 0, and any other type there raises
            // InvalidCastException.
            return ((int)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InutCte", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public OperationSummary InutCte(string inutXml, int connectionId, long logDocId, long processId) {
            // Sends inutXml with the connection, log document and process ids, in that order, as
            // the wrapped elements of the InutCte request.
            object[] results = this.Invoke("InutCte", new object[] {
                        inutXml, connectionId, logDocId, processId});
            return ((OperationSummary)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Event", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public OperationSummary Event(int connectionId, string eventXml, long eventId, string documentKey, long tpEvento, short nSeq, long logDocId, long processId, string extraDoc) {
            // The nine values are serialized in signature order, tpEvento as a long and nSeq as a
            // short, so changing a parameter's type or position changes the request the service
            // gets.
            object[] results = this.Invoke("Event", new object[] {
                        connectionId, eventXml, eventId, documentKey, tpEvento, nSeq, logDocId, processId, extraDoc});
            return ((OperationSummary)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateStatusCTe", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public OperationSummary UpdateStatusCTe(string ide_id, string accessKey, int connectionId, int status, long logDocId, long processId) {
            // Like the other synchronous calls, this blocks until the service answers or the
            // client's Timeout passes. ide_id and accessKey travel as strings and status as an
            // int.
            object[] results = this.Invoke("UpdateStatusCTe", new object[] {
                        ide_id, accessKey, connectionId, status, logDocId, processId});
            return ((OperationSummary)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateRelatedDocument", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public OperationSummary UpdateRelatedDocument(string ide_id, string ide_id_related, int connectionId, long logDocId, long processId) {
            // Sends ide_id and ide_id_related with the connection, log document and process ids,
            // and gets back an OperationSummary, as InsertDocument does.
            object[] results = this.Invoke("UpdateRelatedDocument", new object[] {
                        ide_id, ide_id_related, connectionId, logDocId, processId});
            return ((OperationSummary)(results[0]));
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class OperationSummary {

        /// <remarks/>
        public OperationStatusEnum Status { get; set; }

        /// <remarks/>
        public FieldSummary[] DetailList { get; set; }

        /// <remarks/>
        public string DocumentKey { get; set; }

        /// <remarks/>
        public string InsertQuery { get; set; }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class FieldSummary {

        /// <remarks/>
        public string FieldName { get; set; }

        /// <remarks/>
        public OperationStatusEnum Status { get; set; }

        /// <remarks/>
        public string Message { get; set; }
    }

    /// <remarks/>
    public partial class InsertDocumentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        /// <summary>
        /// Holds the raw return values just as the completion handed them over, and nothing is read
        /// from them until Result is accessed.
        /// </summary>
        private object[] results;

        /// <summary>
        /// Internal, so only code in this assembly, such as OnInsertDocumentOperationCompleted,
        /// builds these arguments.
        /// </summary>
        internal InsertDocumentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public OperationSummary Result {
            get {
                // Throws before the cast when the call failed or was cancelled: a
                // TargetInvocationException wrapping Error, or an InvalidOperationException for a
                // cancellation. Handlers should therefore check Error and Cancelled before reading
                // Result.
                this.RaiseExceptionIfNecessary();
                // On success, index 0 holds the operation's return value, cast back to the
                // summary.
                return ((OperationSummary)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    public partial class CancelCteCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        /// <summary>
        /// Laid out like InsertDocumentCompletedEventArgs: index 0 of this array carries the
        /// summary that Result returns after the error check.
        /// </summary>
        private object[] results;

        internal CancelCteCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public OperationSummary Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((OperationSummary)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    public partial class InutCteCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        internal InutCteCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public OperationSummary Result {
            get {
                // Throws for a failed or cancelled call before index 0 is read.
                this.RaiseExceptionIfNecessary();
                return ((OperationSummary)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    public partial class CancelNfeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        internal CancelNfeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public OperationSummary Result {
            get {
                // As in the other summary arguments, the error check comes before the cast of
                // index 0.
                this.RaiseExceptionIfNecessary();
                return ((OperationSummary)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    public partial class InutNfeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        internal InutNfeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public OperationSummary Result {
            get {
                // A failed or cancelled call throws here, and a successful one returns the summary
                // at index 0.
                this.RaiseExceptionIfNecessary();
                return ((OperationSummary)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    public partial class GetDocumentStatusCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        internal GetDocumentStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                // Unlike the summary arguments, this unboxes an int, the same value
                // GetDocumentStatus returns when called synchronously.
                return ((int)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    public partial class GetPDFFilesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        internal GetPDFFilesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public byte[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                // Returns the raw bytes at index 0 after the error check. A null value there comes
                // back as null, because casting a null reference to byte[] succeeds.
                return ((byte[])(this.results[0]));
            }
        }
    }

    /// <remarks/>
    public partial class UpdateStatusCTeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        internal UpdateStatusCTeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public OperationSummary Result {
            get {
                // The error check throws for a failed or cancelled status update before the
                // summary is read.
                this.RaiseExceptionIfNecessary();
                return ((OperationSummary)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    public partial class EventCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        internal EventCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public OperationSummary Result {
            get {
                // Raises the stored error or cancellation first, then returns the event call's
                // summary.
                this.RaiseExceptionIfNecessary();
                return ((OperationSummary)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    public partial class UpdateRelatedDocumentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        internal UpdateRelatedDocumentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public OperationSummary Result {
            get {
                // Same rule as the other arguments: Error or Cancelled throws here, before index 0
                // is cast.
                this.RaiseExceptionIfNecessary();
                return ((OperationSummary)(this.results[0]));
            }
        }
    }
}
