using System;
using System.Collections.Generic;
using System.IO;

namespace MUGPDAHuffman
{
	/// <summary>
	/// Huffman-codes a file for sending. The output starts with what the receiver's decoder needs:
	/// the original length (Int32, little-endian) and the code length of each of the 256 byte
	/// values (one byte each, 0 for an unused value). The canonical codes follow, most significant
	/// bit first, the last byte padded with zero bits.
	/// </summary>
	public class clsMUGPDAHuffman
	{
		private string m_sLastError = "";

		public string LastError()
		{
			return m_sLastError;
		}

		public int EncodeFile(string sInFile, string sOutFile)
		{
			try
			{
				byte[] oInput = File.ReadAllBytes(sInFile);
				byte[] iLengths = GetCodeLengths(oInput);
				ulong[] iCodes = GetCanonicalCodes(iLengths);
				using (BinaryWriter oWriter = new BinaryWriter(File.Create(sOutFile)))
				{
					oWriter.Write(oInput.Length);
					oWriter.Write(iLengths);
					ulong iBits = 0;
					int iBitCount = 0;
					foreach (byte b in oInput)
					{
						for (int i = iLengths[b] - 1; i >= 0; i--)
						{
							iBits = (iBits << 1) | ((iCodes[b] >> i) & 1);
							if (++iBitCount == 8)
							{
								oWriter.Write((byte)iBits);
								iBits = 0;
								iBitCount = 0;
							}
						}
					}
					if (iBitCount > 0)
					{
						oWriter.Write((byte)(iBits << (8 - iBitCount)));
					}
				}
				return 0;
			}
			catch (Exception oError)
			{
				m_sLastError = "clsMUGPDAHuffman.EncodeFile: " + oError.Message;
				return 1;
			}
		}

		/// <summary>
		/// Builds the Huffman tree over the byte counts and returns each value's depth in it. A
		/// file with one distinct value still gets a one-bit code.
		/// </summary>
		private static byte[] GetCodeLengths(byte[] oInput)
		{
			long[] iWeight = new long[511];
			int[] iParent = new int[511];
			foreach (byte b in oInput)
			{
				iWeight[b]++;
			}
			List<int> oActive = new List<int>();
			for (int i = 0; i < 256; i++)
			{
				iParent[i] = -1;
				if (iWeight[i] > 0) oActive.Add(i);
			}
			byte[] iLengths = new byte[256];
			if (oActive.Count == 1)
			{
				iLengths[oActive[0]] = 1;
				return iLengths;
			}
			int iNext = 256;
			while (oActive.Count > 1)
			{
				oActive.Sort((a, b) => iWeight[a] != iWeight[b] ? iWeight[a].CompareTo(iWeight[b]) : a.CompareTo(b));
				iWeight[iNext] = iWeight[oActive[0]] + iWeight[oActive[1]];
				iParent[iNext] = -1;
				iParent[oActive[0]] = iNext;
				iParent[oActive[1]] = iNext;
				oActive.RemoveRange(0, 2);
				oActive.Add(iNext++);
			}
			for (int i = 0; i < 256; i++)
			{
				if (iWeight[i] == 0) continue;
				int iDepth = 0;
				for (int j = i; iParent[j] != -1; j = iParent[j]) iDepth++;
				iLengths[i] = (byte)iDepth;
			}
			return iLengths;
		}

		/// <summary>
		/// Canonical codes: values in order of code length, then of value, take consecutive codes.
		/// </summary>
		private static ulong[] GetCanonicalCodes(byte[] iLengths)
		{
			ulong[] iCodes = new ulong[256];
			ulong iCode = 0;
			int iPreviousLength = 0;
			for (int iLength = 1; iLength <= 255; iLength++)
			{
				for (int i = 0; i < 256; i++)
				{
					if (iLengths[i] != iLength) continue;
					iCode <<= iLength - iPreviousLength;
					iPreviousLength = iLength;
					iCodes[i] = iCode++;
				}
			}
			return iCodes;
		}
	}
}
