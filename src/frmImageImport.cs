/*
 * Runs a modal camera dialog that shows a live preview from a hardware still camera, freezes a
 * frame to a BMP file, converts it and then either hands the bytes back to the caller or sends
 * them to a database. The dialog's Load event arms a one-shot timer; its tick initializes the
 * camera and then calls DoAction, which starts the preview. After that, DoAction alternates
 * between capture and live preview on each F1 press. OK saves through SaveMugshot and tears the
 * camera down, and Cancel only tears it down. Helper methods return 0 on success and 1 on failure,
 * with the text left in m_sLastError for the caller to show.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MUGPDAImageImportUIDSVII
{
	/// <summary>
	/// Caller sets the public fields, calls Display, and reads m_bOK and, when requested,
	/// m_oImageByteArray after the dialog closes.
	/// </summary>
	public class frmImageImport : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mnuMain;
		private System.Windows.Forms.Button btnAction;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// DeInitCamera removes this control from the form, disposes it and sets the field to null.
		/// </summary>
		private AxDATASTRIPSTILLCAMERALib.AxDsStillCamera m_oHardwareCamera;
		/// <summary>
		/// One-shot timer: Load enables it and the first tick disables it, so camera start-up runs
		/// once the form's message loop is running.
		/// </summary>
		private System.Windows.Forms.Timer Timer1;
		/// <summary>
		/// Polls preview frames every 100 ms while the preview runs; StartPreview enables it and
		/// StopPreview disables it.
		/// </summary>
		private System.Windows.Forms.Timer TimerPreview;
		private System.Windows.Forms.MenuItem mnuSettings;
		private System.Windows.Forms.MenuItem mnuSettingsFlash;
		private System.Windows.Forms.MenuItem mnuSettingsCaptureSize;
		private System.Windows.Forms.MenuItem mnuSettingsCaptureSize640x480;
		private System.Windows.Forms.MenuItem mnuSettingsCaptureSize1280x1024;
		private System.Windows.Forms.MenuItem mnuSettingsFlashOff;
		private System.Windows.Forms.MenuItem mnuSettingsFlash25;
		private System.Windows.Forms.MenuItem mnuSettingsFlash50;
		private System.Windows.Forms.MenuItem mnuSettingsFlash75;
		private System.Windows.Forms.MenuItem mnuSettingsFlash100;
		private System.Windows.Forms.MenuItem mnuSettingsFlashAuto;
		private System.Windows.Forms.MenuItem mnuSettingsZoom;
		private System.Windows.Forms.MenuItem mnuSettingsZoom50;
		private System.Windows.Forms.MenuItem mnuSettingsZoom100;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;

		/// <summary>
		/// Connection values copied onto the communication object in SaveMugshot when the image
		/// goes to the database.
		/// </summary>
		public string m_sCommURL;
		public string m_sSQLServer;
		public string m_sDSN;
		public string m_sDBUserName;
		public string m_sDBPassword;
		public string m_sSite;
		public string m_sSI_ID;
		public string m_sUserName;
		public string m_sPassword;
		/// <summary>
		/// Record identifiers passed unchanged, in this order, to SaveImage.
		/// </summary>
		public string m_sTop_D_ID,m_sParent_D_ID,m_sD_ID;
		public string m_sTop_R_ID = "",m_sParent_R_ID = "",m_sR_ID = "";
		public string m_sF_ID;
		public string m_sFI_ID;
		/// <summary>
		/// Base path in the executable's folder without an extension; ".bmp", the converted type's
		/// extension and ".cmp" are appended to it.
		/// </summary>
		private string m_sFileName = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "MUGPDAImage");

		/// <summary>
		/// Shared status display: each path that shows it hides it again before returning,
		/// including on failure.
		/// </summary>
		MUGPDADisplayStatus.clsMUGPDADisplayStatus m_oMUGPDADisplayStatus = new MUGPDADisplayStatus.clsMUGPDADisplayStatus();

		/// <summary>
		/// Set by each int-returning helper before it returns 1, then shown by the event handler
		/// that called it.
		/// </summary>
		public string m_sLastError = "";
		/// <summary>
		/// When true, SaveMugshot stores the final bytes in m_oImageByteArray and skips the
		/// database send.
		/// </summary>
		public bool m_bReturnImageByteArrayToCaller = false;
		public byte[] m_oImageByteArray = null;
		/// <summary>
		/// Target format for conversion from the captured BMP; its file extension also names the
		/// output file.
		/// </summary>
		public MUGPDAIFImportUI.clsIFImportUI.MUGPDAImageType m_eImageType;
		public bool m_bCompress;

		/// <summary>
		/// True between a successful InitCamera and DeInitCamera; DeInitCamera does nothing when it
		/// is false.
		/// </summary>
		private bool m_bCameraInited;
		/// <summary>
		/// Set by StartPreview and cleared by StopPreview; the settings handlers copy it first so
		/// they can restart a preview that was running.
		/// </summary>
		private bool m_bPreview;
		public bool m_bLocal = false;
		/// <summary>
		/// Preview size is fixed at 320 by 240 in InitCamera; capture size comes from
		/// SetCaptureSizeChecks and feeds the buffer size in CaptureImage.
		/// </summary>
		private int m_iPreviewHeight,m_iPreviewWidth,m_iCaptureHeight,m_iCaptureWidth;
		/// <summary>
		/// Layout bounds filled by PlaceControls; SetCaptureSizeChecks fits and centres the camera
		/// control inside them.
		/// </summary>
		private int m_iMinCameraTop,m_iMinCameraLeft,m_iMaxCameraHeight,m_iMaxCameraWidth;
		private bool m_bInputPanelEnabled;
		private bool m_bCancelled;
		/// <summary>
		/// Dialog result: only set true after a successful save in btnOK_Click, and set false by
		/// Cancel.
		/// </summary>
		public bool m_bOK;



		public frmImageImport()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Blocks in ShowDialog until OK or Cancel calls Close, then reports whether an image was
		/// saved.
		/// </summary>
		public bool Display()
		{
			ShowDialog();
			return m_bOK;
		}

		/// <summary>
		/// Remembers the soft input panel state so Closing can restore it after DisplayInit
		/// disables the panel.
		/// </summary>
		private void frmImageImport_Load(object sender, System.EventArgs e)
		{
			m_bInputPanelEnabled = inputPanel1.Enabled;
			Timer1.Interval = 10; Timer1.Enabled = true;
		}

		/// <summary>
		/// Runs initialization and then the first DoAction, which starts the live preview. Any
		/// failure is only reported, and the dialog stays open for Cancel.
		/// </summary>
		private void Timer1_Tick(object sender, System.EventArgs e)
		{
			Timer1.Enabled = false;
			int iRetVal = DisplayInit();
			if (iRetVal!=0) 
			{
				MessageBox.Show(m_sLastError,this.Text,MessageBoxButtons.OK,MessageBoxIcon.None,MessageBoxDefaultButton.Button1);
				return;
			}
			iRetVal = DoAction();
			if (iRetVal!=0) 
			{
				MessageBox.Show(m_sLastError,this.Text,MessageBoxButtons.OK,MessageBoxIcon.None,MessageBoxDefaultButton.Button1);
			}
		}

		/// <summary>
		/// Initializes the camera and UI. Buttons are disabled first and only F1 is re-enabled
		/// afterwards, so OK stays off until a frame is captured.
		/// </summary>
		private int DisplayInit()
		{
			try
			{
				m_oMUGPDADisplayStatus.DisplayStatus(this.Text,"Initializing");
				m_bCameraInited = false;
				m_bPreview = false;

				inputPanel1.Enabled = false;
				int iRetVal = DisableButtons();
				if (iRetVal !=0) 
				{
					m_oMUGPDADisplayStatus.HideStatus();
					return 1;
				}

				// Must run before the capture size is applied, because SetCaptureSizeChecks reads
				// the maximum bounds it computes.
				PlaceControls();

				//Initialize the camera
				iRetVal = InitCamera();
				// A failed first start gets one teardown and one more InitCamera attempt before
				// the error is returned with a prefix.
				if (iRetVal !=0) 
				{
					DeInitCamera();
					iRetVal = InitCamera();
					if (iRetVal !=0) 
					{
						m_oMUGPDADisplayStatus.HideStatus();
						m_sLastError = "Mugshot Camera Initialization failed - \n\n" + m_sLastError;
						return 1;
					}
				}
				// Defaults are applied by calling the menu handlers directly. The items start
				// unchecked, so each handler sets its check mark and pushes the setting to the
				// camera. Passing no event data is fine because the handlers only use the sender.
				SetFlashChecks(mnuSettingsFlashAuto, null);
				SetCaptureSizeChecks(mnuSettingsCaptureSize640x480, null);
				SetZoomChecks(mnuSettingsZoom100, null);

				iRetVal = EnableButtons();
				if (iRetVal !=0) 
				{
					m_oMUGPDADisplayStatus.HideStatus();
					return 1;
				}
				m_oMUGPDADisplayStatus.HideStatus();
				return 0;
			}
			catch( Exception oError ) 
			{
				m_oMUGPDADisplayStatus.HideStatus();
				m_sLastError = "frmImageImport.DisplayInit: " + oError.Message;
				return 1;
			}
		}

		/// <summary>
		/// Lays out the camera control above a row of three buttons, with Action on the left, OK
		/// next to it and Cancel right-aligned with the camera's right edge.
		/// </summary>
		private void PlaceControls()
		{
			//Place all needed controls
			long iScreenWidth,iScreenHeight,iCaptionHeight,iBorderWidth;
			iScreenWidth = ClientSize.Width;
			iScreenHeight = ClientSize.Height;
			// The difference between the outer and client sizes gives the caption and border
			// allowances used as the camera's minimum top and left.
			iCaptionHeight = Height - iScreenHeight;
			iBorderWidth = Width - iScreenWidth;
			try
			{
				m_iMinCameraTop = (int)(iCaptionHeight+6);
				m_iMinCameraLeft = (int)(iBorderWidth+3);
				// Reads the camera's Left before it is moved, so the width comes from the designer
				// position of 3.
				m_iMaxCameraWidth = (int)(iScreenWidth - m_oHardwareCamera.Left - 4);
				m_oHardwareCamera.Top = m_iMinCameraTop;
				m_oHardwareCamera.Left = m_iMinCameraLeft;
				m_oHardwareCamera.Width = m_iMaxCameraWidth;
				btnAction.Top = (int)(iScreenHeight - (btnAction.Height+4));
				btnAction.Left = m_oHardwareCamera.Left;
				btnOK.Top = btnAction.Top;
				btnOK.Left = btnAction.Left+btnAction.Width+4;
				btnCancel.Top = btnAction.Top;
				btnCancel.Left = m_oHardwareCamera.Left+m_oHardwareCamera.Width-btnCancel.Width;
				// Height is whatever remains between the camera's top and the button row, less a
				// 4-pixel gap.
				m_iMaxCameraHeight = btnCancel.Top - m_oHardwareCamera.Top - 4;
				m_oHardwareCamera.Height = m_iMaxCameraHeight;
			}
			catch(Exception oError)
			{
				m_oMUGPDADisplayStatus.HideStatus();
				MessageBox.Show("frmImageImport.PlaceControls: " + oError.Message,this.Text,MessageBoxButtons.OK,MessageBoxIcon.None,MessageBoxDefaultButton.Button1);
			}
		}

		private int DisableButtons()
		{
			try
			{
				btnAction.Enabled = false;
				btnOK.Enabled = false;
				return 0;
			}
			catch(Exception oError)
			{
				m_sLastError = "frmImageImport.DisableButtons: " + oError.Message;
				return 1;
			}
		}

		/// <summary>
		/// Puts the Action caption back to the live-mode label and enables it; OK is left alone.
		/// </summary>
		private int EnableButtons()
		{
			//Enable all buttons
			try
			{
				btnAction.Text = "F1 Live";
				btnAction.Enabled = true;
				return 0;
			}
			catch(Exception oError)
			{
				m_sLastError = "frmImageImport.EnableButtons: " + oError.Message;
				return 1;
			}
		}

		/// <summary>
		/// Selects the external camera, powers it on and sets the preview and capture formats. It
		/// marks the camera ready and clears m_bCancelled so DoAction may capture again.
		/// </summary>
		private int InitCamera()
		{
			try
			{
				m_oHardwareCamera.CurrentCamera = (short)AxDATASTRIPSTILLCAMERALib.DsHcamCmdCamera.DS_HCAM_CAMERA_EXT;
				m_oHardwareCamera.PowerOn();
				int iResult = 0;
				int i = 0;
				// Calls Initialize again while it returns 0, stopping at the first non-zero result
				// or after 50 calls.
				do 
				{
					iResult = m_oHardwareCamera.Initialize();
					i++;
				}
				while ((iResult == 0)&&(i<50));
				m_oHardwareCamera.PreviewFormat = (short)AxDATASTRIPSTILLCAMERALib.DsHcamCmdPixelsPerLine.DS_HCAM_PREVIEW_FORMAT_UNPACKED_PLANES;
				m_oHardwareCamera.PreviewSize = (short)AxDATASTRIPSTILLCAMERALib.DsHcamCmdPreviewSize.DS_HCAM_PREVIEW_SIZE_QVGA;
				// Height 320 and width 240 match the size TimerPreview_Tick uses for each preview
				// buffer.
				m_iPreviewHeight = 320; m_iPreviewWidth = 240;
				m_oHardwareCamera.CaptureFormat = (short)AxDATASTRIPSTILLCAMERALib.DsHcamCmdCaptureFormat.DS_HCAM_CAPTURE_FORMAT_BITMAP;
				m_oHardwareCamera.RotateImage = (short)AxDATASTRIPSTILLCAMERALib.DsHcamCmdRotateImage.DS_HCAM_ROTATEIMAGE_NORMAL;
				m_bCameraInited = true;
				m_bCancelled = false;
				return 0;
			}
			catch(Exception oError )
			{
				m_sLastError = "frmImageImport.InitCamera: Error while initializing the camera - please reboot if the problem persists.\n\n" + 
					" - " + oError.Message;
				return 1;
			}
		}

		/// <summary>
		/// Stops the preview, then deinitializes and powers off the camera before removing and
		/// disposing the control. If the camera was never initialized, only m_bCancelled is
		/// changed.
		/// </summary>
		private int DeInitCamera()
		{
			try
			{
				// Set on every teardown. After it, DoAction never captures, only restarts the
				// preview, until InitCamera brings the camera up again.
				m_bCancelled = true;
				if (m_bCameraInited) 
				{
					// If stopping the preview fails, teardown stops here and the camera stays
					// initialized.
					int iRetVal = StopPreview();
					if (iRetVal!=0) 
					{
						return 1;
					}
					m_oHardwareCamera.DeInitialize();
					m_oHardwareCamera.PowerOff();
					Controls.Remove(m_oHardwareCamera);
					m_oHardwareCamera.Dispose();
					m_oHardwareCamera = null;
					m_bCameraInited = false;
				}
				return 0;
			}
			catch(Exception oError )
			{
				m_sLastError = "frmImageImport.DeInitCamera: Error while deinitializing the camera - please reboot if the problem persists.\n\n" + 
					" - " + oError.Message;
				return 1;
			}
		}

		/// <summary>
		/// Starts the preview only from the initialized state; in any other state it returns 0
		/// without doing anything.
		/// </summary>
		private int StartPreview()
		{
			//Starts the live video mode
			try
			{
				if (m_oHardwareCamera.GetCamStateStatus() == (short)AxDATASTRIPSTILLCAMERALib.DsHcamCmdState.DS_HCAM_INITIALIZED) 
				{
					int iResult = 0;
					int i = 0;
					// Calls PreviewStart again while it returns 0, up to 10 calls. After that, the
					// camera's last command status decides success.
					do 
					{
						iResult = m_oHardwareCamera.PreviewStart();
						i++;
					}
					while ((iResult == 0)&&(i<10));
					//Give the camera a bit time to come up to speed
					System.Threading.Thread.Sleep(100);
					if (m_oHardwareCamera.GetCamLastCmdStatus() != 0	)
					{
						m_sLastError = "Error starting preview (" + m_oHardwareCamera.GetCamLastCmdStatus().ToString() + ").";
						return 1;
					}
					m_bPreview = true;
					// Frame polling starts only after the preview is confirmed running.
					TimerPreview.Interval = 100;
					TimerPreview.Enabled = true;
				}
				return 0;
			}
			catch(Exception oError )
			{
				m_sLastError = "frmImageImport.StartPreview: " + oError.Message;
				return 1;
			}
		}

		/// <summary>
		/// Stops frame polling first, so no tick fetches a frame while the preview is stopping. The
		/// camera is stopped only if it reports the preview state.
		/// </summary>
		private int StopPreview()
		{
			//Stops the live video mode
			try
			{
				TimerPreview.Enabled = false;
				if (m_oHardwareCamera.GetCamStateStatus() == (short)AxDATASTRIPSTILLCAMERALib.DsHcamCmdState.DS_HCAM_PREVIEW) 
				{
					int iResult = 0;
					int i = 0;
					do 
					{
						iResult = m_oHardwareCamera.PreviewStop();
						i++;
					}
					while (iResult == 0);
					m_bPreview = false;
				}
				return 0;
			}
			catch(Exception oError )
			{
				m_sLastError = "frmImageImport.StopPreview: " + oError.Message;
				return 1;
			}
		}

		/// <summary>
		/// Fetches one preview frame into camera memory, repaints the control and frees the buffer.
		/// The timer is off during the fetch so ticks cannot overlap.
		/// </summary>
		private void TimerPreview_Tick(object sender, System.EventArgs e)
		{
			//Get frame and refresh the display
			TimerPreview.Enabled = false;
			// Three bytes per pixel: 320 × 240 × 3 = 230400 bytes.
			int iSize = m_iPreviewHeight * m_iPreviewWidth * 3;
			m_oHardwareCamera.SavePreviewImageToMemory(ref iSize);
			m_oHardwareCamera.Refresh();
			m_oHardwareCamera.FreeImageMemory(iSize);
			TimerPreview.Enabled = true;
		}

		/// <summary>
		/// Toggles the camera. In preview, and not cancelled, it captures a still; otherwise it
		/// restarts the preview and disables OK until the next capture.
		/// </summary>
		private int DoAction()
		{
			//Capture still image
			try
			{
				if (m_oHardwareCamera.GetCamStateStatus() == (short)AxDATASTRIPSTILLCAMERALib.DsHcamCmdState.DS_HCAM_PREVIEW &&!m_bCancelled) 
				{
					int iRetVal = CaptureImage();
					if (iRetVal!=0) 
					{
						return 1;
					}
				}
				else 
				{
					btnAction.Text = "F1 Freeze";
					btnOK.Enabled = false;
					// If the restart fails, the caption is reset so the button still offers to go
					// live.
					int iRetVal = StartPreview();
					if (iRetVal!=0) 
					{
						btnAction.Text = "F1 Live";
						return 1;
					}
				}
				return 0;
			}
			catch(Exception oError)
			{
				m_oMUGPDADisplayStatus.HideStatus();
				m_sLastError = "frmImageImport.btnAction_Click: " + oError.Message;
				return 1;
			}
		}

		private void btnAction_Click(object sender, System.EventArgs e)
		{
			try
			{
				// This check also covers F1 forwarded from DoKeyDown while the button is disabled.
				if (!btnAction.Enabled) return;
				int iRetVal = DoAction();
				if (iRetVal!=0) 
				{
					MessageBox.Show(m_sLastError,this.Text,MessageBoxButtons.OK,MessageBoxIcon.None,MessageBoxDefaultButton.Button1);
					return;
				}
			}
			catch(Exception oError)
			{
				MessageBox.Show("frmImageImport.btnAction_Click: " + oError.Message,this.Text,MessageBoxButtons.OK,MessageBoxIcon.None,MessageBoxDefaultButton.Button1);
			}
		}

		/// <summary>
		/// Saves, tears the camera down and closes with m_bOK true. A failed save keeps the dialog
		/// open so the user can retry or cancel.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!btnOK.Enabled) return;
				int iRetVal = SaveMugshot();
				if (iRetVal!=0) 
				{
					MessageBox.Show(m_sLastError,this.Text,MessageBoxButtons.OK,MessageBoxIcon.None,MessageBoxDefaultButton.Button1);
					return;
				}
				// When the teardown inside SaveMugshot succeeded, m_bCameraInited is already false
				// and this call only sets m_bCancelled.
				iRetVal = DeInitCamera();
				if (iRetVal!=0) 
				{
					MessageBox.Show(m_sLastError,this.Text,MessageBoxButtons.OK,MessageBoxIcon.None,MessageBoxDefaultButton.Button1);
				}
				m_bOK = true;
				Close();
			}
			catch(Exception oError)
			{
				MessageBox.Show("frmImageImport.btnOK_Click: " + oError.Message,this.Text,MessageBoxButtons.OK,MessageBoxIcon.None,MessageBoxDefaultButton.Button1);
			}
		}

		/// <summary>
		/// Takes the BMP made by CaptureImage through display, camera teardown, format conversion,
		/// optional Huffman compression and reading into memory. It then returns the bytes or sends
		/// them to the database.
		/// </summary>
		private int SaveMugshot()
		{
			//Save
			MUGPDAImageConvert.clsMUGPDAImageConvert oMUGPDAImageConvert = new MUGPDAImageConvert.clsMUGPDAImageConvert();
			string sImageExtension;
			System.IO.FileStream fileStream;
			byte[] mByte;
			MUGPDACommXML.clsMUGPDACommXML oMUGPDACommXML;
			MUGPDAHuffman.clsMUGPDAHuffman oMUGPDAHuffman = new MUGPDAHuffman.clsMUGPDAHuffman();
			int iRetVal;
			double fConvertRatio = 0;
			// Records the current step so the catch message names the step that threw.
			string sCurrentAction = "begin";
			try
			{
				sImageExtension = oMUGPDAImageConvert.GetImageTypeFileExtension(m_eImageType);
				sCurrentAction = "extension check";
				// A stale output file is removed first so the later existence check proves the
				// conversion produced it. BMP output is the capture file itself, so it is kept.
				if (sImageExtension.ToUpper() != "BMP") 
				{
					if (System.IO.File.Exists(m_sFileName +"."+ sImageExtension) == true) 
					{
						System.IO.File.Delete(m_sFileName +"."+ sImageExtension);
					}
				}
				sCurrentAction = "write";
				m_oMUGPDADisplayStatus.DisplayStatus(this.Text,"Saving Image");
				iRetVal = WriteCameraImageToFile();
				if (iRetVal != 0) 
				{
					m_oMUGPDADisplayStatus.HideStatus();
					return 1;
				}

				sCurrentAction = "display saved bmp";
				// Shows the saved still on the camera control before the camera is shut down.
				m_oHardwareCamera.DisplaySavedBMPfile(m_sFileName +".bmp");
				if (m_oHardwareCamera.GetCamLastCmdStatus() != 0   	)
				{
					m_oMUGPDADisplayStatus.HideStatus();
					m_sLastError = "Error displaying BMP (" + m_oHardwareCamera.GetCamLastCmdStatus().ToString() + ").";
					return 1;
				}
				sCurrentAction = "deinit";
				// Teardown failure is only reported and the save continues, since the image is
				// already on disk.
				iRetVal = DeInitCamera();
				if (iRetVal != 0) 
				{
					MessageBox.Show(m_sLastError, this.Text, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
				}

				m_oMUGPDADisplayStatus.DisplayStatus(this.Text, "Processing Image");

				sCurrentAction = "convert";
				// Converts the base-path BMP into the target type; the zeros are passed as given
				// and the ratio output is not used afterwards.
				iRetVal = oMUGPDAImageConvert.ConvertImage(m_sFileName, MUGPDAIFImportUI.clsIFImportUI.MUGPDAImageType.mitBMP, m_eImageType, 0, 0, 0, 0, ref fConvertRatio);
				if (iRetVal != 0) 
				{
					m_oMUGPDADisplayStatus.HideStatus();
					m_sLastError = oMUGPDAImageConvert.LastError();
					return 1;
				}
				sCurrentAction = "exists";
				if (System.IO.File.Exists(m_sFileName +"."+ sImageExtension) == false) 
				{
					m_oMUGPDADisplayStatus.HideStatus();
					m_sLastError = sImageExtension + " conversion failed.  " + sImageExtension + " file does not exist.";
					return 1;
				}
				// Compression writes a separate ".cmp" file; the uncompressed file stays, and the
				// stream below picks whichever matches m_bCompress.
				if (m_bCompress) 
				{
					m_oMUGPDADisplayStatus.DisplayStatus(this.Text,"Compressing Image");
					iRetVal = oMUGPDAHuffman.EncodeFile(m_sFileName +"."+ sImageExtension, m_sFileName +"."+ sImageExtension +".cmp");
					if (iRetVal != 0) 
					{
						m_oMUGPDADisplayStatus.HideStatus();
						m_sLastError = oMUGPDAHuffman.LastError();
						return 1;
					}
					if (System.IO.File.Exists(m_sFileName +"."+ sImageExtension + ".cmp") == false) 
					{
						m_oMUGPDADisplayStatus.HideStatus();
						m_sLastError = "Image Compression failed.  Compressed file does not exist.";
						return 1;
					}

				}
				sCurrentAction = "new stream";
				if (m_bCompress) 
				{
					fileStream = new System.IO.FileStream(m_sFileName +"."+ sImageExtension + ".cmp", System.IO.FileMode.Open,System.IO.FileAccess.Read);
				}
				else 
				{
					fileStream = new System.IO.FileStream(m_sFileName +"."+ sImageExtension, System.IO.FileMode.Open,System.IO.FileAccess.Read);
				}
				sCurrentAction = "new byte";
				// The whole file is read in one call into an array sized from the stream length.
				mByte = new byte[fileStream.Length];
				sCurrentAction = "read";
				fileStream.Read(mByte,0,(int)fileStream.Length);
				sCurrentAction = "close";
				fileStream.Close();


				if (m_bReturnImageByteArrayToCaller) 
				{
					sCurrentAction = "set mByte";
					m_oImageByteArray = mByte;
				}
				else 
				{

					m_oMUGPDADisplayStatus.DisplayStatus(this.Text,"Sending Image to Database");
					sCurrentAction = "instantiate comm";
					oMUGPDACommXML = new MUGPDACommXML.clsMUGPDACommXML();
					
					oMUGPDACommXML.CommURL    = m_sCommURL;
					oMUGPDACommXML.SQLServer  = m_sSQLServer;
					oMUGPDACommXML.DSN       = m_sDSN;
					oMUGPDACommXML.DBUserName = m_sDBUserName;
					oMUGPDACommXML.DBPassword = m_sDBPassword;
				
					sCurrentAction = "save to db";
					// The extension and the compression flag travel with the bytes so the receiver
					// can tell the format.
					iRetVal = oMUGPDACommXML.SaveImage(m_sSite, m_sSI_ID, m_sUserName, m_sTop_D_ID, m_sParent_D_ID, m_sD_ID, m_sTop_R_ID, m_sParent_R_ID, m_sR_ID, m_sF_ID, m_sFI_ID, 
						sImageExtension, m_bCompress, mByte);
					if (iRetVal != 0) 
					{
						m_oMUGPDADisplayStatus.HideStatus();
						m_sLastError = oMUGPDACommXML.LastError();
						return 1;
					}
				}
				m_oMUGPDADisplayStatus.HideStatus();
				sCurrentAction = "return";
				return 0;
			}
			catch(Exception oError )
			{
				m_sLastError = "frmImageImport.SaveMugshot (" + sCurrentAction + "): " + oError.Message;
				return 1;
			}
		}

		/// <summary>
		/// Only confirms that the capture step left a BMP at the base path; it writes nothing
		/// itself.
		/// </summary>
		private int WriteCameraImageToFile()
		{
			//Check if the file exists
			try
			{
				if (System.IO.File.Exists(m_sFileName +".bmp") == false) 
				{
					m_oMUGPDADisplayStatus.HideStatus();
					m_sLastError = "Bmp writing failed.  Bmp file does not exist.";
					return 1;
				}
				return 0;
			}
			catch(Exception oError)
			{
				m_sLastError = "frmImageImport.WriteCameraImageToFile: " + oError.Message;
				return 1;
			}
		}

		/// <summary>
		/// Tears the camera down and closes with m_bOK false; a teardown error is shown but the
		/// dialog still closes.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!btnCancel.Enabled) return;
				int iRetVal = DeInitCamera();
				if (iRetVal!=0) 
				{
					MessageBox.Show(m_sLastError,this.Text,MessageBoxButtons.OK,MessageBoxIcon.None,MessageBoxDefaultButton.Button1);
				}
				m_bOK = false;
				Close();
			}
			catch(Exception oError)
			{
				MessageBox.Show("frmImageImport.btnCancel_Click: " + oError.Message,this.Text,MessageBoxButtons.OK,MessageBoxIcon.None,MessageBoxDefaultButton.Button1);
			}
		}

		/// <summary>
		/// Maps F1, F2 and F4 onto the Action, OK and Cancel handlers. Each handler checks its
		/// button's Enabled state, so disabled actions ignore their keys.
		/// </summary>
		private void DoKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e == null) return;

			if (e.KeyCode == Keys.F1)
			{
				btnAction_Click(sender, e);
				return;
			}
			else if (e.KeyCode == Keys.F2)
			{
				btnOK_Click(sender, e);
				return;
			}
			else if (e.KeyCode == Keys.F4)  
			{
				btnCancel_Click(sender, e);
				return;
			}
		}

		private void frmImageImport_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			DoKeyDown(sender, e);
		}

		private void btnAction_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			DoKeyDown(sender, e);
		}

		private void btnOK_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			DoKeyDown(sender, e);
		}

		private void btnCancel_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			DoKeyDown(sender, e);
		}

		/// <summary>
		/// Deletes any old BMP, stops the preview and saves a full-size capture to the BMP path. It
		/// then enables OK and sets the button to offer going live again.
		/// </summary>
		private int CaptureImage()
		{
			int iSize;
			string sCurrentAction = "begin";
			try
			{
				sCurrentAction = "delete check";
				// Removing the old file first ensures the existence check in
				// WriteCameraImageToFile only sees a file from this capture.
				if (System.IO.File.Exists(m_sFileName +".bmp") == true) 
				{
					sCurrentAction = "delete";
					System.IO.File.Delete(m_sFileName +".bmp");
				}
				sCurrentAction = "stop preview";
				int iRetVal = StopPreview();
				if (iRetVal != 0) 
				{
					m_oMUGPDADisplayStatus.HideStatus();
					return 1;
				}
				m_oMUGPDADisplayStatus.DisplayStatus(this.Text,"Processing");
				// For 640x480, 640 × 480 × 3 = 921600 bytes; for 1280x1024, 3932160 bytes.
				iSize = m_iCaptureHeight * m_iCaptureWidth * 3;
				sCurrentAction = "save to file";
				m_oHardwareCamera.SaveCaptureImageToFile(ref iSize, m_sFileName +".bmp");
				if (m_oHardwareCamera.GetCamLastCmdStatus() != 0	) 
				{
					m_sLastError = "Error capturing image (" + m_oHardwareCamera.GetCamLastCmdStatus().ToString() + ").";
					m_oMUGPDADisplayStatus.HideStatus();
					return 1;
				}
				m_oMUGPDADisplayStatus.HideStatus();
				Refresh();
				btnAction.Text = "F1 Live";
				btnOK.Enabled = true;
				return 0;

			}
			catch(Exception oError)
			{
				m_sLastError = "frmImageImport.CaptureImage (" + sCurrentAction + "): " + oError.Message;
				m_oMUGPDADisplayStatus.HideStatus();
				return 1;
			}
		}

		/// <summary>
		/// Radio-style handler for the flash items. It reads the choice from the item's Text,
		/// applies it with the preview stopped and restarts the preview if it was running.
		/// </summary>
		private void SetFlashChecks(object sender, System.EventArgs e)
		{	
			System.Windows.Forms.MenuItem oItem = (System.Windows.Forms.MenuItem)sender;
			int iFlashMode = 0;
			int iFlashIntensity = 0;
			// Copied before StopPreview clears m_bPreview, so the restart decision reflects the
			// state on entry.
			bool bPreview = m_bPreview;

			// Re-selecting the checked item does nothing, which also keeps DisplayInit's default
			// call from repeating.
			if (oItem.Checked) return;

			mnuSettingsFlashOff.Checked = false;
			mnuSettingsFlashAuto.Checked = false;
			mnuSettingsFlash25.Checked = false;
			mnuSettingsFlash50.Checked = false;
			mnuSettingsFlash75.Checked = false;
			mnuSettingsFlash100.Checked = false;

			oItem.Checked = true;

			// The case strings must match the Text set in InitializeComponent. Off and Auto leave
			// the intensity at 0, and the percentage items use flat mode with an intensity.
			switch (oItem.Text) 
			{
				case "Off":
					iFlashMode=(short)AxDATASTRIPSTILLCAMERALib.DsHcamCmdFlashMode.DS_HCAM_FLASH_OFF;
					break;
				case "Auto":
					iFlashMode=(short)AxDATASTRIPSTILLCAMERALib.DsHcamCmdFlashMode.DS_HCAM_FLASH_AUTO;
					break;
				case "25%":
					iFlashMode=(short)AxDATASTRIPSTILLCAMERALib.DsHcamCmdFlashMode.DS_HCAM_FLASH_FLAT;
					iFlashIntensity=(short)AxDATASTRIPSTILLCAMERALib.DsHcamCmdFlash.DS_HCAM_FLASH_I25;
					break;
				case "50%":
					iFlashMode=(short)AxDATASTRIPSTILLCAMERALib.DsHcamCmdFlashMode.DS_HCAM_FLASH_FLAT;
					iFlashIntensity=(short)AxDATASTRIPSTILLCAMERALib.DsHcamCmdFlash.DS_HCAM_FLASH_I50;
					break;
				case "75%":
					iFlashMode=(short)AxDATASTRIPSTILLCAMERALib.DsHcamCmdFlashMode.DS_HCAM_FLASH_FLAT;
					iFlashIntensity=(short)AxDATASTRIPSTILLCAMERALib.DsHcamCmdFlash.DS_HCAM_FLASH_I75;
					break;
				case "100%":
					iFlashMode=(short)AxDATASTRIPSTILLCAMERALib.DsHcamCmdFlashMode.DS_HCAM_FLASH_FLAT;
					iFlashIntensity=(short)AxDATASTRIPSTILLCAMERALib.DsHcamCmdFlash.DS_HCAM_FLASH_I100;
					break;
			}
			// When no flash is fitted, any mode but Off is replaced by Off and the check mark
			// moves to the Off item.
			if ((iFlashMode!=(short)AxDATASTRIPSTILLCAMERALib.DsHcamCmdFlashMode.DS_HCAM_FLASH_OFF)&&(m_oHardwareCamera.FlashPresent==(short)AxDATASTRIPSTILLCAMERALib.DsHcamCmdFlashPresent.DS_HCAM_FLASH_NOT_PRESENT)) 
			{
				MessageBox.Show("Flash is not present.",this.Text,MessageBoxButtons.OK,MessageBoxIcon.None,MessageBoxDefaultButton.Button1);
				iFlashMode=(short)AxDATASTRIPSTILLCAMERALib.DsHcamCmdFlashMode.DS_HCAM_FLASH_OFF;
				oItem.Checked=false;
				mnuSettingsFlashOff.Checked=true;
			}
			int iRetVal = StopPreview();
			if (iRetVal != 0) 
			{
				MessageBox.Show(m_sLastError,this.Text,MessageBoxButtons.OK,MessageBoxIcon.None,MessageBoxDefaultButton.Button1);
				return;
			}
			m_oHardwareCamera.FlashModeStill = (short)iFlashMode;
			m_oHardwareCamera.CaptureLightIntensity = (short)iFlashIntensity;
			if (bPreview) 
			{
				iRetVal = StartPreview();
				if (iRetVal != 0) 
				{
					MessageBox.Show(m_sLastError,this.Text,MessageBoxButtons.OK,MessageBoxIcon.None,MessageBoxDefaultButton.Button1);
				}
			}
		}

		/// <summary>
		/// Sets the capture resolution, then resizes the camera control to the capture's aspect
		/// ratio within the PlaceControls bounds and centres it. The preview is restarted if it was
		/// running.
		/// </summary>
		private void SetCaptureSizeChecks(object sender, System.EventArgs e)
		{
			System.Windows.Forms.MenuItem oItem = (System.Windows.Forms.MenuItem)sender;
			bool bFrameSelect;
			short iCaptureSize = 0;
			bool bPreview = m_bPreview;

			if (oItem.Checked) return;

			mnuSettingsCaptureSize640x480.Checked = false;
			mnuSettingsCaptureSize1280x1024.Checked = false;

			oItem.Checked = true;

			switch (oItem.Text) 
			{
				case "640x480":
					m_iCaptureHeight = 640;
					m_iCaptureWidth = 480;
					iCaptureSize=(short)AxDATASTRIPSTILLCAMERALib.DsHcamCmdCaptureSize.DS_HCAM_CAPTURE_SIZE_VGA;
					break;
				case "1280x1024":
					m_iCaptureHeight = 1280;
					m_iCaptureWidth = 1024;
					iCaptureSize=(short)AxDATASTRIPSTILLCAMERALib.DsHcamCmdCaptureSize.DS_HCAM_CAPTURE_SIZE_SXGA;
					break;
			}
			// Chooses height-limited fitting when width-limited scaling would be too tall. For
			// example, with bounds of 234 × 224 and 640x480: 234/480×640 = 312 > 224, so the width
			// becomes 224/640×480 = 168.
			if ((int)((double)m_iMaxCameraWidth / (double)m_iCaptureWidth * (double)m_iCaptureHeight) > m_iMaxCameraHeight) 
			{
				bFrameSelect=true;
			}
			else 
			{
				bFrameSelect=false;
			}

			if (bFrameSelect==true) 
			{
				//Resize according to available height
				m_oHardwareCamera.Width = (int)((double)m_iMaxCameraHeight / (double)m_iCaptureHeight * (double)m_iCaptureWidth);
				m_oHardwareCamera.Height = m_iMaxCameraHeight;
			}
			else 
			{
				//Resize according to available width
				m_oHardwareCamera.Height = (int)((double)m_iMaxCameraWidth / (double)m_iCaptureWidth * (double)m_iCaptureHeight);
				m_oHardwareCamera.Width = m_iMaxCameraWidth;
			}

			int iRetVal = StopPreview();
			if (iRetVal != 0) 
			{
				MessageBox.Show(m_sLastError,this.Text,MessageBoxButtons.OK,MessageBoxIcon.None,MessageBoxDefaultButton.Button1);
				return;
			}
			m_oHardwareCamera.CaptureSize = iCaptureSize;
			// Centres the control in the free space, e.g. 234 − 168 = 66, giving minimum left +
			// 33.
			m_oHardwareCamera.Left = (int)((double)m_iMinCameraLeft+((double)m_iMaxCameraWidth-(double)m_oHardwareCamera.Width)/2);
			m_oHardwareCamera.Top = (int)((double)m_iMinCameraTop+((double)m_iMaxCameraHeight-(double)m_oHardwareCamera.Height)/2);

			if (bPreview) 
			{
				iRetVal = StartPreview();
				if (iRetVal != 0) 
				{
					MessageBox.Show(m_sLastError,this.Text,MessageBoxButtons.OK,MessageBoxIcon.None,MessageBoxDefaultButton.Button1);
				}
			}
		}

		/// <summary>
		/// Radio-style zoom handler: "50%" maps to digital zoom off and "100%" to zoom on. It is
		/// applied with the preview stopped and the preview is restarted if it was running.
		/// </summary>
		private void SetZoomChecks(object sender, System.EventArgs e)
		{
			System.Windows.Forms.MenuItem oItem = (System.Windows.Forms.MenuItem)sender;
			short iDigitalZoom = 0;
			bool bPreview = m_bPreview;

			if (oItem.Checked) return;

			mnuSettingsZoom50.Checked = false;
			mnuSettingsZoom100.Checked = false;

			oItem.Checked = true;

			switch (oItem.Text) 
			{
				case "50%":
					iDigitalZoom=(short)AxDATASTRIPSTILLCAMERALib.DsHcamCmdDigitalZoom.DS_HCAM_DIGITAL_ZOOM_OFF;
					break;
				case "100%":
					iDigitalZoom=(short)AxDATASTRIPSTILLCAMERALib.DsHcamCmdDigitalZoom.DS_HCAM_DIGITAL_ZOOM_ON;
					break;
			}

			int iRetVal = StopPreview();
			if (iRetVal != 0) 
			{
				MessageBox.Show(m_sLastError,this.Text,MessageBoxButtons.OK,MessageBoxIcon.None,MessageBoxDefaultButton.Button1);
				return;
			}
			m_oHardwareCamera.DigitalZoom = iDigitalZoom;

			if (bPreview) 
			{
				iRetVal = StartPreview();
				if (iRetVal != 0) 
				{
					MessageBox.Show(m_sLastError,this.Text,MessageBoxButtons.OK,MessageBoxIcon.None,MessageBoxDefaultButton.Button1);
				}
			}
		}

		/// <summary>
		/// Restores the input panel state saved in Load, undoing the disable in DisplayInit.
		/// </summary>
		private void frmImageImport_Closing(object sender, System.EventArgs e)
		{
			inputPanel1.Enabled = m_bInputPanelEnabled;
		}
       

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed disposal releases the component container; the camera control is
			// disposed separately by DeInitCamera.
			if( disposing )
			{
				if (components != null) 
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mnuMain = new System.Windows.Forms.MainMenu();
			this.mnuSettings = new System.Windows.Forms.MenuItem();
			this.mnuSettingsCaptureSize = new System.Windows.Forms.MenuItem();
			this.mnuSettingsCaptureSize640x480 = new System.Windows.Forms.MenuItem();
			this.mnuSettingsCaptureSize1280x1024 = new System.Windows.Forms.MenuItem();
			this.mnuSettingsFlash = new System.Windows.Forms.MenuItem();
			this.mnuSettingsFlashOff = new System.Windows.Forms.MenuItem();
			this.mnuSettingsFlashAuto = new System.Windows.Forms.MenuItem();
			this.mnuSettingsFlash25 = new System.Windows.Forms.MenuItem();
			this.mnuSettingsFlash50 = new System.Windows.Forms.MenuItem();
			this.mnuSettingsFlash75 = new System.Windows.Forms.MenuItem();
			this.mnuSettingsFlash100 = new System.Windows.Forms.MenuItem();
			this.mnuSettingsZoom = new System.Windows.Forms.MenuItem();
			this.mnuSettingsZoom50 = new System.Windows.Forms.MenuItem();
			this.mnuSettingsZoom100 = new System.Windows.Forms.MenuItem();
			this.btnAction = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.Timer1 = new System.Windows.Forms.Timer();
			this.TimerPreview = new System.Windows.Forms.Timer();
			this.m_oHardwareCamera = new AxDATASTRIPSTILLCAMERALib.AxDsStillCamera();
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
			this.SuspendLayout();
			// 
			// mnuMain
			// 
			this.mnuMain.MenuItems.Add(this.mnuSettings);
			// 
			// mnuSettings
			// 
			this.mnuSettings.MenuItems.Add(this.mnuSettingsCaptureSize);
			this.mnuSettings.MenuItems.Add(this.mnuSettingsFlash);
			this.mnuSettings.MenuItems.Add(this.mnuSettingsZoom);
			this.mnuSettings.Text = "Settings";
			// 
			// mnuSettingsCaptureSize
			// 
			this.mnuSettingsCaptureSize.MenuItems.Add(this.mnuSettingsCaptureSize640x480);
			this.mnuSettingsCaptureSize.MenuItems.Add(this.mnuSettingsCaptureSize1280x1024);
			this.mnuSettingsCaptureSize.Text = "Capture Size";
			// 
			// mnuSettingsCaptureSize640x480
			// 
			this.mnuSettingsCaptureSize640x480.Text = "640x480";
			this.mnuSettingsCaptureSize640x480.Click += new System.EventHandler(this.SetCaptureSizeChecks);
			// 
			// mnuSettingsCaptureSize1280x1024
			// 
			this.mnuSettingsCaptureSize1280x1024.Text = "1280x1024";
			this.mnuSettingsCaptureSize1280x1024.Click += new System.EventHandler(this.SetCaptureSizeChecks);
			// 
			// mnuSettingsFlash
			// 
			this.mnuSettingsFlash.MenuItems.Add(this.mnuSettingsFlashOff);
			this.mnuSettingsFlash.MenuItems.Add(this.mnuSettingsFlashAuto);
			this.mnuSettingsFlash.MenuItems.Add(this.mnuSettingsFlash25);
			this.mnuSettingsFlash.MenuItems.Add(this.mnuSettingsFlash50);
			this.mnuSettingsFlash.MenuItems.Add(this.mnuSettingsFlash75);
			this.mnuSettingsFlash.MenuItems.Add(this.mnuSettingsFlash100);
			this.mnuSettingsFlash.Text = "Flash";
			// 
			// mnuSettingsFlashOff
			// 
			this.mnuSettingsFlashOff.Text = "Off";
			this.mnuSettingsFlashOff.Click += new System.EventHandler(this.SetFlashChecks);
			// 
			// mnuSettingsFlashAuto
			// 
			this.mnuSettingsFlashAuto.Text = "Auto";
			this.mnuSettingsFlashAuto.Click += new System.EventHandler(this.SetFlashChecks);
			// 
			// mnuSettingsFlash25
			// 
			this.mnuSettingsFlash25.Text = "25%";
			this.mnuSettingsFlash25.Click += new System.EventHandler(this.SetFlashChecks);
			// 
			// mnuSettingsFlash50
			// 
			this.mnuSettingsFlash50.Text = "50%";
			this.mnuSettingsFlash50.Click += new System.EventHandler(this.SetFlashChecks);
			// 
			// mnuSettingsFlash75
			// 
			this.mnuSettingsFlash75.Text = "75%";
			this.mnuSettingsFlash75.Click += new System.EventHandler(this.SetFlashChecks);
			// 
			// mnuSettingsFlash100
			// 
			this.mnuSettingsFlash100.Text = "100%";
			this.mnuSettingsFlash100.Click += new System.EventHandler(this.SetFlashChecks);
			// 
			// mnuSettingsZoom
			// 
			this.mnuSettingsZoom.MenuItems.Add(this.mnuSettingsZoom50);
			this.mnuSettingsZoom.MenuItems.Add(this.mnuSettingsZoom100);
			this.mnuSettingsZoom.Text = "Zoom";
			// 
			// mnuSettingsZoom50
			// 
			this.mnuSettingsZoom50.Text = "50%";
			this.mnuSettingsZoom50.Click += new System.EventHandler(this.SetZoomChecks);
			// 
			// mnuSettingsZoom100
			// 
			this.mnuSettingsZoom100.Text = "100%";
			this.mnuSettingsZoom100.Click += new System.EventHandler(this.SetZoomChecks);
			// 
			// btnAction
			// 
			this.btnAction.Location = new System.Drawing.Point(3, 238);
			this.btnAction.Name = "btnAction";
			this.btnAction.Size = new System.Drawing.Size(87, 24);
			this.btnAction.TabIndex = 6;
			this.btnAction.Text = "F1 Capture";
			this.btnAction.Click += new System.EventHandler(this.btnAction_Click);
			this.btnAction.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnAction_KeyDown);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(96, 238);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(54, 24);
			this.btnOK.TabIndex = 7;
			this.btnOK.Text = "F2 OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnOK.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnOK_KeyDown);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(156, 238);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(81, 24);
			this.btnCancel.TabIndex = 8;
			this.btnCancel.Text = "F4 Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.btnCancel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnCancel_KeyDown);
			// 
			// Timer1
			// 
			this.Timer1.Tick += new System.EventHandler(this.Timer1_Tick);
			// 
			// TimerPreview
			// 
			this.TimerPreview.Tick += new System.EventHandler(this.TimerPreview_Tick);
			// 
			// m_oHardwareCamera
			// 
			this.m_oHardwareCamera.BackColor = System.Drawing.SystemColors.Control;
			this.m_oHardwareCamera.Location = new System.Drawing.Point(3, 8);
			this.m_oHardwareCamera.Name = "m_oHardwareCamera";
			this.m_oHardwareCamera.Size = new System.Drawing.Size(234, 224);
			this.m_oHardwareCamera.TabIndex = 9;
			this.m_oHardwareCamera.Text = "m_oHardwareCamera";
			// 
			// frmImageImport
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.ControlBox = false;
			this.Controls.Add(this.m_oHardwareCamera);
			this.Controls.Add(this.btnAction);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Menu = this.mnuMain;
			this.Name = "frmImageImport";
			this.Text = "DSVII Image Import";
			this.Load += new System.EventHandler(this.frmImageImport_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmImageImport_Closing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmImageImport_KeyDown);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
