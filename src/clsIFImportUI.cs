namespace MUGPDAIFImportUI
{
	/// <summary>
	/// The host's contract for an import plug-in: the host sets the connection and record
	/// properties, calls Display, and reads the image back or lets the plug-in send it.
	/// </summary>
	public interface clsIFImportUI
	{
		/// <summary>
		/// Return codes of the int members; 0 is success, as for every other int result.
		/// </summary>
		enum MUGPDAImportReturnCode
		{
			MUGPDACommSuccess = 0
		}

		/// <summary>
		/// Image types a caller can ask for.
		/// </summary>
		enum MUGPDAImageType
		{
			mitBMP,
			MUGPDAImageTypeTIF
		}

		string CommURL { get; set; }
		bool Compress { get; set; }
		string DBPassword { get; set; }
		string DBUserName { get; set; }
		string DSN { get; set; }
		string SQLServer { get; set; }
		string Site { get; set; }
		string SI_ID { get; set; }
		string UserName { get; set; }
		string Password { get; set; }
		string Top_D_ID { get; set; }
		string Parent_D_ID { get; set; }
		string D_ID { get; set; }
		string Top_R_ID { get; set; }
		string Parent_R_ID { get; set; }
		string R_ID { get; set; }
		string F_ID { get; set; }
		string FI_ID { get; set; }
		string Finger { get; set; }
		byte[] ImageByteArray { get; set; }
		MUGPDAImageType ImageType { get; set; }
		bool Local { get; set; }
		bool KeepAlive { get; set; }
		bool ReturnImageByteArrayToCaller { get; set; }
		bool LimitFingers { get; set; }
		string[] LimitedFingers { get; set; }
		int NumLimitedFingers { get; set; }

		bool Display();
		int DeInit();
	}
}
