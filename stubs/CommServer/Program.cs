// Stand-in for the mugshot database server at CommURL, which can't be had here. It takes the
// SaveImage documents that clsMUGPDACommXML posts, undoes clsMUGPDAHuffman's coding when the
// image is compressed, stores the image in a folder and answers in the reply format the client
// reads. It keeps no database: the database settings are only printed.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace CommServer
{
	class Program
	{
		static int Main(string[] sArgs)
		{
			if (sArgs.Length != 2)
			{
				Console.Error.WriteLine("usage: CommServer.exe http://127.0.0.1:8080/ <folder>");
				return 2;
			}
			Directory.CreateDirectory(sArgs[1]);
			HttpListener oListener = new HttpListener();
			oListener.Prefixes.Add(sArgs[0]);
			oListener.Start();
			Console.WriteLine("Listening on " + sArgs[0] + ", storing into " + sArgs[1]);
			while (true)
			{
				HttpListenerContext oContext = oListener.GetContext();
				string sReturnCode = "0", sError = "";
				try
				{
					Console.WriteLine(SaveImage(oContext.Request.InputStream, sArgs[1]));
				}
				catch (Exception oError)
				{
					sReturnCode = "1";
					sError = "CommServer: " + oError.Message;
					Console.WriteLine(sError);
				}
				MemoryStream oReply = new MemoryStream();
				using (XmlWriter oWriter = XmlWriter.Create(oReply, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
				{
					oWriter.WriteStartElement("MUGPDAReply");
					oWriter.WriteElementString("ReturnCode", sReturnCode);
					oWriter.WriteElementString("Error", sError);
					oWriter.WriteEndElement();
				}
				byte[] oBody = oReply.ToArray();
				oContext.Response.ContentType = "text/xml; charset=utf-8";
				oContext.Response.OutputStream.Write(oBody, 0, oBody.Length);
				oContext.Response.Close();
			}
		}

		/// <summary>
		/// Stores the image of one SaveImage document and returns the line that tells what came.
		/// </summary>
		static string SaveImage(Stream oInput, string sFolder)
		{
			XmlDocument oDocument = new XmlDocument();
			oDocument.Load(oInput);
			XmlElement oRequest = oDocument.DocumentElement;
			if (oRequest.Name != "MUGPDARequest" || oRequest.GetAttribute("Command") != "SaveImage")
			{
				throw new InvalidDataException("not a SaveImage document");
			}
			Func<string, string> Field = sName => oRequest[sName] == null ? "" : oRequest[sName].InnerText;
			bool bCompressed = Field("Compressed") == "true";
			byte[] oImage = Convert.FromBase64String(Field("Image"));
			if (bCompressed) oImage = HuffmanDecode(oImage);
			string sIDs = "";
			foreach (string sName in new string[] { "SI_ID", "Top_D_ID", "Parent_D_ID", "D_ID", "Top_R_ID", "Parent_R_ID", "R_ID", "F_ID", "FI_ID" })
			{
				sIDs += (sIDs == "" ? "" : "_") + Field(sName);
			}
			string sFile = Path.Combine(sFolder, sIDs + "." + Field("ImageExtension"));
			File.WriteAllBytes(sFile, oImage);
			return "SaveImage: SQLServer=" + Field("SQLServer") + " DSN=" + Field("DSN") + " DBUserName=" + Field("DBUserName") +
				" Site=" + Field("Site") + " UserName=" + Field("UserName") + " IDs=" + sIDs + " ImageExtension=" + Field("ImageExtension") +
				" Compressed=" + bCompressed + " Bytes=" + oImage.Length + " File=" + sFile;
		}

		/// <summary>
		/// Undoes clsMUGPDAHuffman.EncodeFile: original length (Int32), 256 code lengths, then the
		/// canonical codes, most significant bit first.
		/// </summary>
		static byte[] HuffmanDecode(byte[] oInput)
		{
			if (oInput.Length < 260) throw new InvalidDataException("Huffman data too short");
			int iLength = BitConverter.ToInt32(oInput, 0);
			int[] iCount = new int[256];
			int iMaxLength = 0;
			for (int i = 0; i < 256; i++)
			{
				iCount[oInput[4 + i]]++;
				iMaxLength = Math.Max(iMaxLength, oInput[4 + i]);
			}
			// Values in order of code length, then of value, as the encoder assigns them.
			int[] iSymbols = new int[256];
			int[] iFirstIndex = new int[256];
			int iIndex = 0;
			for (int iCodeLength = 1; iCodeLength <= iMaxLength; iCodeLength++)
			{
				iFirstIndex[iCodeLength] = iIndex;
				for (int i = 0; i < 256; i++)
				{
					if (oInput[4 + i] == iCodeLength) iSymbols[iIndex++] = i;
				}
			}
			if (iLength < 0 || (iLength > 0 && iIndex == 0)) throw new InvalidDataException("bad Huffman header");
			byte[] oOutput = new byte[iLength];
			int iBit = 260 * 8;
			for (int iOut = 0; iOut < iLength; iOut++)
			{
				long iCode = 0, iFirstCode = 0;
				for (int iCodeLength = 1; ; iCodeLength++)
				{
					if (iCodeLength > iMaxLength || iBit >= oInput.Length * 8) throw new InvalidDataException("bad Huffman data");
					iCode = (iCode << 1) | (uint)((oInput[iBit >> 3] >> (7 - (iBit & 7))) & 1);
					iBit++;
					if (iCode - iFirstCode < iCount[iCodeLength])
					{
						oOutput[iOut] = (byte)iSymbols[iFirstIndex[iCodeLength] + (int)(iCode - iFirstCode)];
						break;
					}
					iFirstCode = (iFirstCode + iCount[iCodeLength]) << 1;
				}
			}
			return oOutput;
		}
	}
}
