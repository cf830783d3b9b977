/*
 * Client proxy for a SOAP validation service. SharpServices sends a CommonName string to the
 * remote Validate operation and returns the reply deserialized as a SoftwareVersion, either
 * synchronously or through a Begin/End pair. The SOAP action, the namespaces and the literal
 * wrapped style in the attributes must match what the service expects.
 */
namespace PictureSizer.net.obvirex {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SharpServicesSoap", Namespace="http://obvirex.net/SharpValidation/")]
    public class SharpServices : System.Web.Services.Protocols.SoapHttpClientProtocol {

        public SharpServices() {
            // Sets the default endpoint. Callers can change Url before making a call.
            this.Url = "http://obvirex.net/Validation.asmx";
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://obvirex.net/SharpValidation/Validate", RequestNamespace="http://obvirex.net/SharpValidation/", ResponseNamespace="http://obvirex.net/SharpValidation/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public SoftwareVersion Validate(string CommonName) {
            // Invoke serializes the arguments in order, posts the request and returns the decoded
            // response parts. The single return value is at index 0.
            object[] results = this.Invoke("Validate", new object[] {
                        CommonName});
            return ((SoftwareVersion)(results[0]));
        }

        /// <summary>
        /// Starts the same call without blocking. The returned IAsyncResult must be passed to
        /// EndValidate to get the result.
        /// </summary>
        public System.IAsyncResult BeginValidate(string CommonName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Validate", new object[] {
                        CommonName}, callback, asyncState);
        }

        public SoftwareVersion EndValidate(System.IAsyncResult asyncResult) {
            // EndInvoke blocks until the call completes and rethrows any failure from it.
            object[] results = this.EndInvoke(asyncResult);
            return ((SoftwareVersion)(results[0]));
        }
    }

    /// <summary>
    /// Plain data class filled by XML deserialization of the Validate response. Its namespace must
    /// match the response's for the fields to bind.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://obvirex.net/SharpValidation/")]
    public class SoftwareVersion {
        public string Name;
        /// <summary>
        /// Holds the version as an array of integer components rather than as a string.
        /// </summary>
        public int[] Version;
        public string ReleaseNotes;
        public string DownloadURL;
        public string PADFileURL;
    }
}
