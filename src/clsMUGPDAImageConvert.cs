using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using MUGPDAIFImportUI;

namespace MUGPDAImageConvert
{
	/// <summary>
	/// Converts the captured still between the image types a caller can ask for.
	/// </summary>
	public class clsMUGPDAImageConvert
	{
		private string m_sLastError = "";

		public string LastError()
		{
			return m_sLastError;
		}

		/// <summary>
		/// The file extension, without the dot, that files of this type are written with.
		/// </summary>
		public string GetImageTypeFileExtension(clsIFImportUI.MUGPDAImageType eImageType)
		{
			switch (eImageType)
			{
				case clsIFImportUI.MUGPDAImageType.mitBMP:
					return "bmp";
				case clsIFImportUI.MUGPDAImageType.MUGPDAImageTypeTIF:
					return "tif";
			}
			return "";
		}

		/// <summary>
		/// Reads sFileName with the source type's extension and writes sFileName with the target
		/// type's extension in that format. fRatio is set to the written size over the source
		/// size. The four int options are accepted as the caller passes them (0) and not used.
		/// </summary>
		public int ConvertImage(string sFileName, clsIFImportUI.MUGPDAImageType eFromType, clsIFImportUI.MUGPDAImageType eToType, int iOption1, int iOption2, int iOption3, int iOption4, ref double fRatio)
		{
			string sFromFile = sFileName + "." + GetImageTypeFileExtension(eFromType);
			string sToFile = sFileName + "." + GetImageTypeFileExtension(eToType);
			try
			{
				if (!File.Exists(sFromFile))
				{
					m_sLastError = "clsMUGPDAImageConvert.ConvertImage: " + sFromFile + " does not exist.";
					return 1;
				}
				// The source is read into memory first, so the target may be the source file
				// itself.
				byte[] oSource = File.ReadAllBytes(sFromFile);
				using (MemoryStream oStream = new MemoryStream(oSource))
				using (Image oImage = Image.FromStream(oStream))
				{
					oImage.Save(sToFile, eToType == clsIFImportUI.MUGPDAImageType.mitBMP ? ImageFormat.Bmp : ImageFormat.Tiff);
				}
				fRatio = (double)new FileInfo(sToFile).Length / (double)oSource.Length;
				return 0;
			}
			catch (Exception oError)
			{
				m_sLastError = "clsMUGPDAImageConvert.ConvertImage: " + oError.Message;
				return 1;
			}
		}
	}
}
