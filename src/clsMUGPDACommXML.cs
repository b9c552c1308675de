/*
 * Builds a SaveImage request as UTF-8 XML, posts it to CommURL and reads the MUGPDAReply. The
 * request carries the five connection settings, the record IDs, the image extension, a compressed
 * flag and the image in Base64. A reply whose ReturnCode is not 0 gives 1 and keeps the reply's
 * Error text for LastError. Any exception also gives 1, with the method name put before its
 * message; this includes a network failure, a reply that is not XML, or a reply missing either
 * node, whose null InnerText access throws. The connection settings are sent with every call, so
 * they must be set before SaveImage.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace MUGPDACommXML
{
	/// <summary>
	/// Talks to the database server at CommURL: one XML document is posted over HTTP for each
	/// call, and the server's XML reply carries a return code (0 for success) and an error text.
	/// </summary>
	public class clsMUGPDACommXML
	{
		/// <summary>
		/// Holds the text of the last failure. A later success does not clear it, so it only means
		/// something right after a call returned 1.
		/// </summary>
		private string m_sLastError = "";

		/// <summary>
		/// All five default to "", so a setting that is never assigned is still written into the
		/// request, as an empty element.
		/// </summary>
		public string CommURL { get; set; } = "";
		public string SQLServer { get; set; } = "";
		public string DSN { get; set; } = "";
		public string DBUserName { get; set; } = "";
		public string DBPassword { get; set; } = "";

		public string LastError()
		{
			return m_sLastError;
		}

		/// <summary>
		/// Sends an image and the record it belongs to. bCompressed tells the server that oImage
		/// is Huffman-coded.
		/// </summary>
		public int SaveImage(string sSite, string sSI_ID, string sUserName, string sTop_D_ID, string sParent_D_ID, string sD_ID, string sTop_R_ID, string sParent_R_ID, string sR_ID, string sF_ID, string sFI_ID, string sImageExtension, bool bCompressed, byte[] oImage)
		{
			try
			{
				MemoryStream oDocument = new MemoryStream();
				// The writer is disposed before ToArray so that its buffered output reaches
				// oDocument. UTF8Encoding(false) leaves out the byte-order mark.
				using (XmlWriter oWriter = XmlWriter.Create(oDocument, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
				{
					oWriter.WriteStartElement("MUGPDARequest");
					oWriter.WriteAttributeString("Command", "SaveImage");
					oWriter.WriteElementString("SQLServer", SQLServer);
					oWriter.WriteElementString("DSN", DSN);
					oWriter.WriteElementString("DBUserName", DBUserName);
					oWriter.WriteElementString("DBPassword", DBPassword);
					oWriter.WriteElementString("Site", sSite);
					oWriter.WriteElementString("SI_ID", sSI_ID);
					oWriter.WriteElementString("UserName", sUserName);
					oWriter.WriteElementString("Top_D_ID", sTop_D_ID);
					oWriter.WriteElementString("Parent_D_ID", sParent_D_ID);
					oWriter.WriteElementString("D_ID", sD_ID);
					oWriter.WriteElementString("Top_R_ID", sTop_R_ID);
					oWriter.WriteElementString("Parent_R_ID", sParent_R_ID);
					oWriter.WriteElementString("R_ID", sR_ID);
					oWriter.WriteElementString("F_ID", sF_ID);
					oWriter.WriteElementString("FI_ID", sFI_ID);
					oWriter.WriteElementString("ImageExtension", sImageExtension);
					oWriter.WriteElementString("Compressed", bCompressed ? "true" : "false");
					// A null oImage makes ToBase64String throw, which the catch turns into 1.
					oWriter.WriteElementString("Image", Convert.ToBase64String(oImage));
					oWriter.WriteEndElement();
				}
				byte[] oBody = oDocument.ToArray();

				HttpWebRequest oRequest = (HttpWebRequest)WebRequest.Create(CommURL);
				oRequest.Method = "POST";
				oRequest.ContentType = "text/xml; charset=utf-8";
				// ContentLength must be set before GetRequestStream and must equal the bytes
				// written there.
				oRequest.ContentLength = oBody.Length;
				using (Stream oStream = oRequest.GetRequestStream())
				{
					oStream.Write(oBody, 0, oBody.Length);
				}
				XmlDocument oReply = new XmlDocument();
				using (WebResponse oResponse = oRequest.GetResponse())
				using (Stream oStream = oResponse.GetResponseStream())
				{
					oReply.Load(oStream);
				}
				// Trim lets " 0 " count as success, but any other text, even "00", is a failure.
				if (oReply.SelectSingleNode("/MUGPDAReply/ReturnCode").InnerText.Trim() != "0")
				{
					m_sLastError = oReply.SelectSingleNode("/MUGPDAReply/Error").InnerText;
					return 1;
				}
				return 0;
			}
			catch (Exception oError)
			{
				m_sLastError = "clsMUGPDACommXML.SaveImage: " + oError.Message;
				return 1;
			}
		}
	}
}
