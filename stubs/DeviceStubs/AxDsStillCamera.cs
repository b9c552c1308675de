// Stand-in for the handheld's still-camera control (a device that can't be had here). It keeps the
// members the image-import form calls and the enums it names, with values of its own, and renders
// a drawn scene in place of the sensor's picture.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace AxDATASTRIPSTILLCAMERALib
{
	public enum DsHcamCmdCamera { DS_HCAM_CAMERA_EXT = 1 }
	public enum DsHcamCmdPixelsPerLine { DS_HCAM_PREVIEW_FORMAT_UNPACKED_PLANES = 1 }
	public enum DsHcamCmdPreviewSize { DS_HCAM_PREVIEW_SIZE_QVGA = 1 }
	public enum DsHcamCmdCaptureFormat { DS_HCAM_CAPTURE_FORMAT_BITMAP = 1 }
	public enum DsHcamCmdRotateImage { DS_HCAM_ROTATEIMAGE_NORMAL = 0 }
	public enum DsHcamCmdState { DS_HCAM_POWERED_OFF = 0, DS_HCAM_POWERED_ON = 1, DS_HCAM_INITIALIZED = 2, DS_HCAM_PREVIEW = 3 }
	public enum DsHcamCmdFlashMode { DS_HCAM_FLASH_OFF = 0, DS_HCAM_FLASH_AUTO = 1, DS_HCAM_FLASH_FLAT = 2 }
	public enum DsHcamCmdFlash { DS_HCAM_FLASH_I25 = 25, DS_HCAM_FLASH_I50 = 50, DS_HCAM_FLASH_I75 = 75, DS_HCAM_FLASH_I100 = 100 }
	public enum DsHcamCmdFlashPresent { DS_HCAM_FLASH_NOT_PRESENT = 0, DS_HCAM_FLASH_PRESENT = 1 }
	public enum DsHcamCmdCaptureSize { DS_HCAM_CAPTURE_SIZE_VGA = 1, DS_HCAM_CAPTURE_SIZE_SXGA = 2 }
	public enum DsHcamCmdDigitalZoom { DS_HCAM_DIGITAL_ZOOM_OFF = 0, DS_HCAM_DIGITAL_ZOOM_ON = 1 }

	public class AxDsStillCamera : Control
	{
		private DsHcamCmdState m_eState = DsHcamCmdState.DS_HCAM_POWERED_OFF;
		private int m_iLastCmdStatus = 0;
		private int m_iFrame = 0;
		private Bitmap m_oFrame;
		private Bitmap m_oScreen;
		private bool m_bInitializeCalled = false;

		public short CurrentCamera { get; set; }
		public short PreviewFormat { get; set; }
		public short PreviewSize { get; set; }
		public short CaptureFormat { get; set; }
		public short RotateImage { get; set; }
		public short CaptureSize { get; set; } = (short)DsHcamCmdCaptureSize.DS_HCAM_CAPTURE_SIZE_VGA;
		public short FlashModeStill { get; set; }
		public short CaptureLightIntensity { get; set; }
		public short DigitalZoom { get; set; }

		/// <summary>
		/// A flash is present unless the environment variable DSCAMERA_NO_FLASH is set.
		/// </summary>
		public short FlashPresent
		{
			get
			{
				return (short)(Environment.GetEnvironmentVariable("DSCAMERA_NO_FLASH") == null ? DsHcamCmdFlashPresent.DS_HCAM_FLASH_PRESENT : DsHcamCmdFlashPresent.DS_HCAM_FLASH_NOT_PRESENT);
			}
		}

		public void PowerOn()
		{
			if (m_eState == DsHcamCmdState.DS_HCAM_POWERED_OFF) m_eState = DsHcamCmdState.DS_HCAM_POWERED_ON;
			m_iLastCmdStatus = 0;
		}

		/// <summary>
		/// With the environment variable DSCAMERA_SLOW_START set, the first call throws, as a
		/// camera that is not yet ready does.
		/// </summary>
		public int Initialize()
		{
			bool bFirst = !m_bInitializeCalled;
			m_bInitializeCalled = true;
			if (bFirst && Environment.GetEnvironmentVariable("DSCAMERA_SLOW_START") != null) throw new InvalidOperationException("The camera is not ready.");
			if (m_eState == DsHcamCmdState.DS_HCAM_POWERED_OFF) return Command(false);
			if (m_eState == DsHcamCmdState.DS_HCAM_POWERED_ON) m_eState = DsHcamCmdState.DS_HCAM_INITIALIZED;
			return Command(true);
		}

		public void DeInitialize()
		{
			if (m_eState != DsHcamCmdState.DS_HCAM_POWERED_OFF) m_eState = DsHcamCmdState.DS_HCAM_POWERED_ON;
			m_iLastCmdStatus = 0;
		}

		public void PowerOff()
		{
			m_eState = DsHcamCmdState.DS_HCAM_POWERED_OFF;
			m_iLastCmdStatus = 0;
		}

		public short GetCamStateStatus()
		{
			return (short)m_eState;
		}

		/// <summary>
		/// 0 after a command that worked, non-zero after one that did not.
		/// </summary>
		public int GetCamLastCmdStatus()
		{
			return m_iLastCmdStatus;
		}

		public int PreviewStart()
		{
			if (m_eState != DsHcamCmdState.DS_HCAM_INITIALIZED) return Command(false);
			m_eState = DsHcamCmdState.DS_HCAM_PREVIEW;
			return Command(true);
		}

		/// <summary>
		/// Outside preview there is nothing to stop, so it reports done as well.
		/// </summary>
		public int PreviewStop()
		{
			if (m_eState == DsHcamCmdState.DS_HCAM_PREVIEW) m_eState = DsHcamCmdState.DS_HCAM_INITIALIZED;
			return Command(true);
		}

		/// <summary>
		/// Renders the next live frame, 240 wide by 320 high, into memory; iSize is set to its
		/// size in bytes.
		/// </summary>
		public void SavePreviewImageToMemory(ref int iSize)
		{
			if (m_eState != DsHcamCmdState.DS_HCAM_PREVIEW)
			{
				Command(false);
				return;
			}
			FreeImageMemory(iSize);
			m_oFrame = RenderScene(240, 320, false);
			iSize = 240 * 320 * 3;
			Command(true);
		}

		public void FreeImageMemory(int iSize)
		{
			if (m_oFrame != null) m_oFrame.Dispose();
			m_oFrame = null;
		}

		/// <summary>
		/// Paints the frame in memory, if any, into the control.
		/// </summary>
		public override void Refresh()
		{
			if (m_oFrame != null) ShowImage(new Bitmap(m_oFrame));
			base.Refresh();
		}

		/// <summary>
		/// Writes a still of CaptureSize as a 24-bit BMP, portrait; iSize is set to its pixel
		/// bytes. The camera must be initialized and out of preview.
		/// </summary>
		public void SaveCaptureImageToFile(ref int iSize, string sFileName)
		{
			if (m_eState != DsHcamCmdState.DS_HCAM_INITIALIZED)
			{
				Command(false);
				return;
			}
			bool bSXGA = CaptureSize == (short)DsHcamCmdCaptureSize.DS_HCAM_CAPTURE_SIZE_SXGA;
			int iWidth = bSXGA ? 1024 : 480, iHeight = bSXGA ? 1280 : 640;
			try
			{
				using (Bitmap oStill = RenderScene(iWidth, iHeight, true))
				{
					oStill.Save(sFileName, ImageFormat.Bmp);
				}
				iSize = iWidth * iHeight * 3;
				Command(true);
			}
			catch (Exception)
			{
				Command(false);
			}
		}

		public void DisplaySavedBMPfile(string sFileName)
		{
			try
			{
				using (MemoryStream oStream = new MemoryStream(File.ReadAllBytes(sFileName)))
				{
					ShowImage(new Bitmap(oStream));
				}
				base.Refresh();
				Command(true);
			}
			catch (Exception)
			{
				Command(false);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (m_oScreen != null) e.Graphics.DrawImage(m_oScreen, ClientRectangle);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				FreeImageMemory(0);
				ShowImage(null);
			}
			base.Dispose(disposing);
		}

		private int Command(bool bDone)
		{
			m_iLastCmdStatus = bDone ? 0 : 1;
			return bDone ? 1 : 0;
		}

		private void ShowImage(Bitmap oImage)
		{
			if (m_oScreen != null) m_oScreen.Dispose();
			m_oScreen = oImage;
		}

		/// <summary>
		/// The scene in front of the lens: a sitter before a height chart, swaying a little from
		/// frame to frame. Digital zoom enlarges it twofold about its centre; on a still the flash
		/// lightens it by its intensity (Auto as 50%).
		/// </summary>
		private Bitmap RenderScene(int iWidth, int iHeight, bool bStill)
		{
			Bitmap oImage = new Bitmap(iWidth, iHeight, PixelFormat.Format24bppRgb);
			using (Graphics g = Graphics.FromImage(oImage))
			{
				g.Clear(Color.FromArgb(150, 160, 175));
				float fScale = iWidth / 240f;
				if (DigitalZoom == (short)DsHcamCmdDigitalZoom.DS_HCAM_DIGITAL_ZOOM_ON)
				{
					g.TranslateTransform(iWidth / 2f, iHeight / 2f);
					g.ScaleTransform(2, 2);
					g.TranslateTransform(-iWidth / 2f, -iHeight / 2f);
				}
				g.ScaleTransform(fScale, fScale);
				using (Pen oPen = new Pen(Color.FromArgb(90, 95, 110), 1))
				{
					for (int y = 20; y < 320; y += 20) g.DrawLine(oPen, 0, y, 240, y);
				}
				float fSway = (float)Math.Sin(m_iFrame++ / 4.0) * 6;
				g.FillEllipse(Brushes.DarkSlateGray, 30 + fSway, 230, 180, 140);
				g.FillRectangle(Brushes.Tan, 105 + fSway, 190, 30, 50);
				g.FillEllipse(Brushes.Tan, 75 + fSway, 90, 90, 120);
				g.FillEllipse(Brushes.SaddleBrown, 75 + fSway, 80, 90, 40);
				g.FillEllipse(Brushes.Black, 98 + fSway, 135, 10, 7);
				g.FillEllipse(Brushes.Black, 132 + fSway, 135, 10, 7);
				g.DrawArc(Pens.Maroon, 105 + fSway, 165, 30, 15, 20, 140);
				g.ResetTransform();
				int iFlash = 0;
				if (bStill && FlashPresent == (short)DsHcamCmdFlashPresent.DS_HCAM_FLASH_PRESENT)
				{
					if (FlashModeStill == (short)DsHcamCmdFlashMode.DS_HCAM_FLASH_AUTO) iFlash = 50;
					if (FlashModeStill == (short)DsHcamCmdFlashMode.DS_HCAM_FLASH_FLAT) iFlash = CaptureLightIntensity;
				}
				using (SolidBrush oLight = new SolidBrush(Color.FromArgb(iFlash * 160 / 100, Color.White)))
				{
					g.FillRectangle(oLight, 0, 0, iWidth, iHeight);
				}
			}
			return oImage;
		}
	}
}
