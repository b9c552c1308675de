using System;
using System.IO;
using System.Reflection;
using MUGPDAIFImportUI;

namespace ImportHost
{
	/// <summary>
	/// The host's part: creates the plug-in, sets each Name=Value of the command line through
	/// clsIFImportUI, calls Display, and reports what came back. OutFile=path writes the returned
	/// bytes to that file.
	/// </summary>
	class Program
	{
		[STAThread]
		static int Main(string[] sArgs)
		{
			clsIFImportUI oImportUI = new MUGPDAImageImportUIDSVII.clsMUGPDAImageImportUIDSVII();
			string sOutFile = null;
			foreach (string sArg in sArgs)
			{
				int i = sArg.IndexOf('=');
				string sName = i < 0 ? sArg : sArg.Substring(0, i);
				string sValue = i < 0 ? "" : sArg.Substring(i + 1);
				if (sName == "OutFile")
				{
					sOutFile = sValue;
					continue;
				}
				PropertyInfo oProperty = typeof(clsIFImportUI).GetProperty(sName);
				if (oProperty == null)
				{
					Console.Error.WriteLine("Unknown property: " + sName);
					return 2;
				}
				Type oType = oProperty.PropertyType;
				oProperty.SetValue(oImportUI, oType.IsEnum ? Enum.Parse(oType, sValue) : Convert.ChangeType(sValue, oType));
			}
			bool bResult = oImportUI.Display();
			byte[] oImage = oImportUI.ImageByteArray;
			Console.WriteLine("Display: " + bResult);
			Console.WriteLine("ImageType: " + oImportUI.ImageType);
			Console.WriteLine("ImageByteArray: " + (oImage == null ? "null" : oImage.Length + " bytes"));
			if (sOutFile != null && oImage != null)
			{
				File.WriteAllBytes(sOutFile, oImage);
				Console.WriteLine("Written to " + sOutFile);
			}
			oImportUI.DeInit();
			return bResult ? 0 : 1;
		}
	}
}
