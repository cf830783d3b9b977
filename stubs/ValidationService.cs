// Stand-in for the validation SOAP service: it answers Validate with the last of its releases
// (oldest first) whose Name is the asked CommonName.
using System;
using System.Linq;
using System.Net;
using System.Xml;
using System.Xml.Serialization;
using PictureSizer.net.obvirex;

namespace Stubs
{
	public class ValidationService
	{
		public const string Url = "http://127.0.0.1:47812/";
		private const string Ns = "http://obvirex.net/SharpValidation/";
		private const string Soap = "http://schemas.xmlsoap.org/soap/envelope/";
		private HttpListener m_Listener = new HttpListener();
		private SoftwareVersion[] m_Releases;

		public ValidationService(params SoftwareVersion[] releases)
		{
			m_Releases = releases;
			m_Listener.Prefixes.Add(Url);
			m_Listener.Start();
			m_Listener.BeginGetContext(new AsyncCallback(Answer), null);
		}
		private void Answer(IAsyncResult result)
		{
			HttpListenerContext context = m_Listener.EndGetContext(result);
			m_Listener.BeginGetContext(new AsyncCallback(Answer), null);
			XmlDocument request = new XmlDocument();
			request.Load(context.Request.InputStream);
			string name = request.GetElementsByTagName("CommonName", Ns)[0].InnerText;
			context.Response.ContentType = "text/xml; charset=utf-8";
			using (XmlWriter writer = XmlWriter.Create(context.Response.OutputStream))
			{
				writer.WriteStartElement("soap", "Envelope", Soap);
				writer.WriteStartElement("soap", "Body", Soap);
				writer.WriteStartElement("ValidateResponse", Ns);
				new XmlSerializer(typeof(SoftwareVersion), new XmlRootAttribute("ValidateResult") { Namespace = Ns })
					.Serialize(writer, m_Releases.LastOrDefault(r => r.Name == name));
			}
			context.Response.Close();
		}
	}
}
