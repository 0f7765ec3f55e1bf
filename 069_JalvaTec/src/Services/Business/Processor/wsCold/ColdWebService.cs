// Client proxy of the Cold web service (042, ColdWebService.asmx at http://tempuri.org/), in the form "Add Web
// Reference" generates for it: the operations and types the Connector's Cold processors call. The address is set
// by the callers (Url, from the Cold connection).
using System;
using System.ComponentModel;
using System.Threading;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace JalvaTec.eForms.Services.wsCold
{
    /// <summary>
    /// SOAP proxy whose operations all go through the base class Invoke or InvokeAsync. The method
    /// name passed as a string must match a method of this class carrying SoapDocumentMethod,
    /// because the base class reads the action and namespaces from that method.
    /// </summary>
    [WebServiceBinding(Name = "ColdWebServiceSoap", Namespace = "http://tempuri.org/")]
    public class ColdWebService : SoapHttpClientProtocol
    {
        /// <summary>
        /// Callback for asynchronous InsertDocument calls, built on the first such call and reused
        /// by later ones.
        /// </summary>
        private SendOrPostCallback InsertDocumentOperationCompleted;

        /// <summary>
        /// Sets neither Url nor credentials, so the endpoint is whatever Url the caller assigns
        /// before calling.
        /// </summary>
        public ColdWebService()
        {
        }

        /// <summary>
        /// Raised when an InsertDocumentAsync call ends, with its result, error or cancellation;
        /// with no handler attached the outcome is dropped.
        /// </summary>
        public event InsertDocumentCompletedEventHandler InsertDocumentCompleted;

        /// <summary>
        /// Wrapped literal style: the ten arguments travel as child elements of one InsertDocument
        /// element, named after the parameters, so renaming or reordering a parameter changes the
        /// request.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/InsertDocument", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public OperationSummary InsertDocument(string xmlDocument, string xmlData, string xmlAdditionalData, string xmlAuthorization, int connectionId, int torrelioJobId, long logDocId, long processId, bool isForbidden, bool isExtraDocProcess)
        {
            // The array order must follow the parameter list, since the values are paired with the
            // method's parameters by position.
            object[] results = this.Invoke("InsertDocument", new object[] { xmlDocument, xmlData, xmlAdditionalData, xmlAuthorization, connectionId, torrelioJobId, logDocId, processId, isForbidden, isExtraDocProcess });
            // The return value comes first in the result array. A SOAP fault surfaces as an
            // exception instead of a result.
            return (OperationSummary)results[0];
        }

        public void InsertDocumentAsync(string xmlDocument, string xmlData, string xmlAdditionalData, string xmlAuthorization, int connectionId, int torrelioJobId, long logDocId, long processId, bool isForbidden, bool isExtraDocProcess)
        {
            this.InsertDocumentAsync(xmlDocument, xmlData, xmlAdditionalData, xmlAuthorization, connectionId, torrelioJobId, logDocId, processId, isForbidden, isExtraDocProcess, null);
        }

        public void InsertDocumentAsync(string xmlDocument, string xmlData, string xmlAdditionalData, string xmlAuthorization, int connectionId, int torrelioJobId, long logDocId, long processId, bool isForbidden, bool isExtraDocProcess, object userState)
        {
            if (this.InsertDocumentOperationCompleted == null)
                this.InsertDocumentOperationCompleted = new SendOrPostCallback(this.OnInsertDocumentOperationCompleted);
            // Returns at once. The callback runs when the reply arrives, posted to the
            // synchronization context captured at this call where one exists.
            this.InvokeAsync("InsertDocument", new object[] { xmlDocument, xmlData, xmlAdditionalData, xmlAuthorization, connectionId, torrelioJobId, logDocId, processId, isForbidden, isExtraDocProcess }, this.InsertDocumentOperationCompleted, userState);
        }

        private void OnInsertDocumentOperationCompleted(object arg)
        {
            // The event is read when the reply arrives, so a handler attached after the call but
            // before completion still gets it.
            if (this.InsertDocumentCompleted != null)
            {
                // Results of these base-class arguments hold the return value at index 0, which
                // InsertDocumentCompletedEventArgs.Result reads later.
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.InsertDocumentCompleted(this, new InsertDocumentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// logDocId and processId may be left out and then go over the wire as -1, unlike
        /// CancelNfe, where they are required, and InutNfe and InutCte, where they default to 0.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/CancelCte", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public OperationSummary CancelCte(string cancelXml, int connectionId, long logDocId = -1, long processId = -1)
        {
            object[] results = this.Invoke("CancelCte", new object[] { cancelXml, connectionId, logDocId, processId });
            return (OperationSummary)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/CancelNfe", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public OperationSummary CancelNfe(string cancelXml, int connectionId, long logDocId, long processId)
        {
            object[] results = this.Invoke("CancelNfe", new object[] { cancelXml, connectionId, logDocId, processId });
            return (OperationSummary)results[0];
        }

        /// <summary>
        /// The reply element is base64Binary, so the PDF data arrives already decoded into bytes.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/GetPDFFiles", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(DataType = "base64Binary")]
        public byte[] GetPDFFiles(long coldId, string keyNFe)
        {
            object[] results = this.Invoke("GetPDFFiles", new object[] { coldId, keyNFe });
            return (byte[])results[0];
        }

        /// <summary>
        /// logDocId, processId and extraDoc are optional and take -1, -1 and null when left out.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/Event", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public OperationSummary Event(int connectionId, string eventXml, long eventId, string documentKey, long tpEvento, short nSeq, long logDocId = -1, long processId = -1, string extraDoc = null)
        {
            object[] results = this.Invoke("Event", new object[] { connectionId, eventXml, eventId, documentKey, tpEvento, nSeq, logDocId, processId, extraDoc });
            return (OperationSummary)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/InutNfe", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public OperationSummary InutNfe(string inutXml, int connectionId, long logDocId = 0, long processId = 0)
        {
            object[] results = this.Invoke("InutNfe", new object[] { inutXml, connectionId, logDocId, processId });
            return (OperationSummary)results[0];
        }

        /// <summary>
        /// Sends the NF-e nullification without waiting for its summary (no log document or process: 0).
        /// </summary>
        public void InutNfeAsync(string inutXml, int connectionId, long logDocId = 0, long processId = 0)
        {
            // Fire and forget: the empty callback drops the reply and any error. No
            // SoapDocumentMethod is needed here because the operation's metadata is read from the
            // synchronous InutNfe method of the same name.
            this.InvokeAsync("InutNfe", new object[] { inutXml, connectionId, logDocId, processId }, arg => { }, null);
        }

        [SoapDocumentMethod("http://tempuri.org/InutCte", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public OperationSummary InutCte(string inutXml, int connectionId, long logDocId = 0, long processId = 0)
        {
            object[] results = this.Invoke("InutCte", new object[] { inutXml, connectionId, logDocId, processId });
            return (OperationSummary)results[0];
        }

        /// <summary>
        /// Sends the CT-e nullification without waiting for its summary (no log document or process: 0).
        /// </summary>
        public void InutCteAsync(string inutXml, int connectionId, long logDocId = 0, long processId = 0)
        {
            // Same as InutNfeAsync for the CT-e operation, so the reply and any error are
            // discarded.
            this.InvokeAsync("InutCte", new object[] { inutXml, connectionId, logDocId, processId }, arg => { }, null);
        }

        /// <summary>
        /// Returns the remote status as a plain int, with no mapping to OperationStatusEnum.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/GetDocumentStatus", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int GetDocumentStatus(string documentKey, int coldConnectionId)
        {
            object[] results = this.Invoke("GetDocumentStatus", new object[] { documentKey, coldConnectionId });
            return (int)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/UpdateStatusCTe", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public OperationSummary UpdateStatusCTe(string ide_id, string accessKey, int connectionId, int status, long logDocId, long processId)
        {
            object[] results = this.Invoke("UpdateStatusCTe", new object[] { ide_id, accessKey, connectionId, status, logDocId, processId });
            return (OperationSummary)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/UpdateRelatedDocument", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public OperationSummary UpdateRelatedDocument(string ide_id, string ide_id_related, int connectionId, long logDocId, long processId)
        {
            object[] results = this.Invoke("UpdateRelatedDocument", new object[] { ide_id, ide_id_related, connectionId, logDocId, processId });
            return (OperationSummary)results[0];
        }

        /// <summary>
        /// Hides the base method with the same effect. It cancels the pending asynchronous call
        /// started with this user state, and that call's completion then reports Cancelled.
        /// </summary>
        public new void CancelAsync(object userState)
        {
            base.CancelAsync(userState);
        }
    }

    /// <summary>
    /// Reply shape shared by most operations. XmlSerializer fills it through the public setters and
    /// the implicit parameterless constructor, leaving absent elements at null or default.
    /// </summary>
    [XmlType(Namespace = "http://tempuri.org/")]
    public class OperationSummary
    {
        /// <summary>
        /// A reply without a status leaves this at the default, the first enum member, Success.
        /// </summary>
        public OperationStatusEnum Status { get; set; }
        /// <summary>
        /// Per-field outcomes, null when the reply carries no list.
        /// </summary>
        public FieldSummary[] DetailList { get; set; }
        public string DocumentKey { get; set; }
        public string InsertQuery { get; set; }
    }

    /// <summary>
    /// Serialized by member name, so renaming a member breaks reading replies that use the old
    /// name.
    /// </summary>
    [XmlType(Namespace = "http://tempuri.org/")]
    public enum OperationStatusEnum
    {
        Success,
        Error,
        DataBaseConnectionError,
        FileCreated
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    public class FieldSummary
    {
        public OperationStatusEnum Status { get; set; }
        public string FieldName { get; set; }
        public string Message { get; set; }
        public string FieldDescription { get; set; }
    }

    public delegate void InsertDocumentCompletedEventHandler(object sender, InsertDocumentCompletedEventArgs e);

    /// <summary>
    /// Carries an InsertDocumentAsync outcome to InsertDocumentCompleted handlers.
    /// </summary>
    public class InsertDocumentCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        /// <summary>
        /// Internal, so only code in this assembly, here the proxy, creates it from the base
        /// class's completion data.
        /// </summary>
        internal InsertDocumentCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// On a failed call, reading this rethrows the error wrapped in a
        /// TargetInvocationException; on a cancelled call it throws InvalidOperationException.
        /// Handlers should check Error and Cancelled first.
        /// </summary>
        public OperationSummary Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return (OperationSummary)this.results[0];
            }
        }
    }
}
