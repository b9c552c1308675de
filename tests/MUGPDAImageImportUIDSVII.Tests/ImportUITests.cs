/*
 * Drives the import plug-in through clsIFImportUI as a host would, using xUnit. Each UI test runs
 * Display on its own STA thread and plays clicks, function keys and menu choices on the open form.
 * It then checks the return value and ImageByteArray: the TIFF marker, the size, colours at known
 * pixels, and exact bytes against reference files beside the assembly. Other tests cover a send to
 * a port with no listener, the converter on a missing file, and a send to a CommServer process
 * that stores into a temporary folder. DSCAMERA_SLOW_START and DSCAMERA_NO_FLASH change the
 * camera's behaviour and are cleared in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MUGPDAIFImportUI;
using MUGPDAImageImportUIDSVII;
using Xunit;

namespace MUGPDAImageImportUIDSVII.Tests
{
	public class ImportUITests
	{
		/// <summary>
		/// This path has no extension; the tests append ".tif" or ".tif.cmp" to it.
		/// </summary>
		static readonly string s_sImageBase = Path.Combine(Path.GetDirectoryName(typeof(frmImageImport).Assembly.Location), "MUGPDAImage");

		/// <summary>
		/// Calls Display() as the host does, on an STA thread of its own, and plays the steps on
		/// the open form from a Windows Forms timer, one a tick once the camera is up. Message
		/// boxes are closed and their texts kept in oMessages.
		/// </summary>
		static bool Display(clsIFImportUI oImportUI, List<string> oMessages, params Action<Form>[] aSteps)
		{
			// These are written on the STA thread and read here only after Join.
			bool bResult = false;
			Exception oFailure = null;
			Form oOpenForm = null;
			Thread oThread = new Thread(() =>
			{
				int iStep = 0;
				bool bBusy = false;
				// A Windows Forms timer ticks through the message loop of the thread that creates
				// it, which is the thread running Display. Its steps therefore run on the form's
				// own thread.
				System.Windows.Forms.Timer oTimer = new System.Windows.Forms.Timer { Interval = 150 };
				oTimer.Tick += (s, e) =>
				{
					// Message boxes are found by type name and read through a private field. One
					// box is closed per tick, and the tick then ends, so steps are played only
					// while no box is open.
					foreach (Form oBox in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
					{
						oMessages.Add((string)oBox.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(oBox));
						oBox.Close();
						return;
					}
					// This is kept in oOpenForm so that the timeout path can close the form.
					Form oForm = oOpenForm = Application.OpenForms.OfType<frmImageImport>().FirstOrDefault();
					// The designer's "F1 Capture" is replaced once DisplayInit has the camera up.
					if (oForm == null || oForm.Controls["btnAction"].Text == "F1 Capture" || bBusy || iStep >= aSteps.Length) return;
					// Run outside the tick: a message box that the step opens must not hold up the
					// timer that closes it.
					Action<Form> oStep = aSteps[iStep++];
					// This stops later ticks from starting another step while a posted step has
					// not yet finished.
					bBusy = true;
					oForm.BeginInvoke((Action)(() =>
					{
						// A failing step closes the form so that Display returns; the exception is
						// rethrown on the test thread below.
						try { oStep(oForm); }
						catch (Exception oError) { oFailure = oError; oForm.Close(); }
						bBusy = false;
					}));
				};
				oTimer.Start();
				bResult = oImportUI.Display();
				oTimer.Dispose();
			});
			// Windows Forms needs a single-threaded apartment.
			oThread.SetApartmentState(ApartmentState.STA);
			oThread.Start();
			// After 30 s without a return, the form is closed and the thread gets 5 s more before
			// the test fails.
			if (!oThread.Join(30000))
			{
				// Close the stuck form, so that the tests after this one get the screen.
				oOpenForm?.BeginInvoke((Action)oOpenForm.Close);
				oThread.Join(5000);
				Assert.True(false, "Display() did not return");
			}
			if (oFailure != null) throw oFailure;
			return bResult;
		}

		static Action<Form> Click(string sButton)
		{
			// Controls[sButton] looks only among the form's direct children, by Name.
			return oForm => ((Button)oForm.Controls[sButton]).PerformClick();
		}

		/// <summary>
		/// A function key pressed while sControl has the focus; null for the form itself.
		/// </summary>
		static Action<Form> Key(Keys eKey, string sControl)
		{
			// OnKeyDown is protected, so it is called through reflection. The key goes straight to
			// that control's handlers, whatever has the focus.
			return oForm => typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(sControl == null ? oForm : oForm.Controls[sControl], new object[] { new KeyEventArgs(eKey) });
		}

		static MenuItem Menu(Form oForm, string sMenu, string sItem)
		{
			// The path is the first top-level menu, then the submenu titled sMenu, then the item.
			// Single throws unless each text matches exactly once.
			MenuItem oMenu = oForm.Menu.MenuItems[0].MenuItems.Cast<MenuItem>().Single(m => m.Text == sMenu);
			return oMenu.MenuItems.Cast<MenuItem>().Single(m => m.Text == sItem);
		}

		static Action<Form> Choose(string sMenu, string sItem)
		{
			return oForm => Menu(oForm, sMenu, sItem).PerformClick();
		}

		static clsIFImportUI NewImportUI(bool bReturn, bool bCompress)
		{
			clsIFImportUI oImportUI = new clsMUGPDAImageImportUIDSVII();
			oImportUI.ReturnImageByteArrayToCaller = bReturn;
			oImportUI.Compress = bCompress;
			return oImportUI;
		}

		static Bitmap Decode(byte[] oImage)
		{
			// The stream is left open because a Bitmap made from a stream needs it for its
			// lifetime.
			return new Bitmap(new MemoryStream(oImage));
		}

		static int FreePort()
		{
			// Port 0 lets the system choose an unused port. The listener is stopped at once, so
			// the port is free, but held by nothing, when returned.
			TcpListener oListener = new TcpListener(IPAddress.Loopback, 0);
			oListener.Start();
			int iPort = ((IPEndPoint)oListener.LocalEndpoint).Port;
			oListener.Stop();
			return iPort;
		}

		static void WaitForServer(int iPort)
		{
			// Up to 101 attempts 100 ms apart, about 10 s in all; after the last one the
			// SocketException is rethrown.
			for (int i = 0; ; i++)
			{
				try
				{
					new TcpClient("127.0.0.1", iPort).Close();
					return;
				}
				catch (SocketException)
				{
					if (i == 100) throw;
					Thread.Sleep(100);
				}
			}
		}

		[Fact]
		public void FreezeAndOKReturnTheStillAsTIFF()
		{
			clsIFImportUI oImportUI = NewImportUI(true, false);
			Assert.True(Display(oImportUI, new List<string>(), Click("btnAction"), Click("btnOK")));
			byte[] oImage = oImportUI.ImageByteArray;
			// A TIFF file starts with "II" or "MM", its byte-order marker.
			Assert.True(oImage[0] == 'I' && oImage[1] == 'I' || oImage[0] == 'M' && oImage[1] == 'M');
			using (Bitmap oStill = Decode(oImage))
			{
				// The default capture size is VGA, which the camera writes in portrait as 480 by
				// 640.
				Assert.Equal(new Size(480, 640), oStill.Size);
			}
			Assert.Equal(clsIFImportUI.MUGPDAImageType.MUGPDAImageTypeTIF, oImportUI.ImageType);

			// The same object is reused with Compress on, and the returned bytes must equal the
			// reference .tif.cmp exactly.
			oImportUI.Compress = true;
			Assert.True(Display(oImportUI, new List<string>(), Click("btnAction"), Click("btnOK")));
			Assert.Equal(File.ReadAllBytes(s_sImageBase + ".tif.cmp"), oImportUI.ImageByteArray);

			// A camera whose first start-up fails is started again, and still freezes.
			Environment.SetEnvironmentVariable("DSCAMERA_SLOW_START", "1");
			try
			{
				Assert.True(Display(oImportUI, new List<string>(), Click("btnAction"), Click("btnOK"), Click("btnCancel")));
			}
			finally
			{
				Environment.SetEnvironmentVariable("DSCAMERA_SLOW_START", null);
			}
		}

		[Fact]
		public void CancelReturnsFalseAndKeepsTheEarlierImage()
		{
			clsIFImportUI oImportUI = NewImportUI(true, false);
			byte[] oEarlier = new byte[] { 1, 2, 3 };
			oImportUI.ImageByteArray = oEarlier;
			Assert.False(Display(oImportUI, new List<string>(), Click("btnAction"), Click("btnCancel")));
			// Same checks the reference: after Cancel the very array set before is still held.
			Assert.Same(oEarlier, oImportUI.ImageByteArray);
		}

		[Fact]
		public void SettingsReachTheCamera()
		{
			// Top centre of the still: wall with zoom off, hair with zoom on.
			Func<clsIFImportUI, Color> TopCentre = o => { using (Bitmap b = Decode(o.ImageByteArray)) return b.GetPixel(b.Width / 2, b.Height * 3 / 100); };
			// The wall colour is the scene's background; the hair colour is SaddleBrown.
			Color oWall = Color.FromArgb(150, 160, 175), oHair = Color.SaddleBrown;

			clsIFImportUI oImportUI = NewImportUI(true, false);
			Assert.True(Display(oImportUI, new List<string>(), Choose("Flash", "Off"), Click("btnAction"), Click("btnOK")));
			Assert.Equal(oHair.ToArgb(), TopCentre(oImportUI).ToArgb());

			Assert.True(Display(oImportUI, new List<string>(), Choose("Zoom", "50%"), Choose("Flash", "100%"), Click("btnAction"), Click("btnOK")));
			// The 100% flash overlays white at alpha 160 (100 * 160 / 100). That lifts a red of
			// 150 to about 216 and a red of 139 to about 212, so either area passes 200.
			Assert.True(TopCentre(oImportUI).R > 200);

			List<string> oMessages = new List<string>();
			bool bOffChecked = false;
			// With no flash present the camera adds no overlay, so the wall pixel must match
			// exactly even though 100% was chosen.
			Environment.SetEnvironmentVariable("DSCAMERA_NO_FLASH", "1");
			try
			{
				Assert.True(Display(oImportUI, oMessages, Choose("Capture Size", "1280x1024"), Choose("Zoom", "50%"), Choose("Flash", "100%"),
					oForm => bOffChecked = Menu(oForm, "Flash", "Off").Checked, Click("btnAction"), Click("btnOK")));
			}
			finally
			{
				Environment.SetEnvironmentVariable("DSCAMERA_NO_FLASH", null);
			}
			Assert.Contains("Flash is not present.", oMessages);
			Assert.True(bOffChecked);
			Assert.Equal(oWall.ToArgb(), TopCentre(oImportUI).ToArgb());
			using (Bitmap oStill = Decode(oImportUI.ImageByteArray))
			{
				// The 1280x1024 choice maps to SXGA, which the camera writes in portrait as 1024
				// by 1280.
				Assert.Equal(new Size(1024, 1280), oStill.Size);
			}
		}

		[Fact]
		public void FunctionKeysReachTheButtons()
		{
			clsIFImportUI oImportUI = NewImportUI(true, false);
			// F1 is sent to the button, F2 to the form.
			Assert.True(Display(oImportUI, new List<string>(), Key(Keys.F1, "btnAction"), Key(Keys.F2, null)));
			Assert.NotNull(oImportUI.ImageByteArray);
			Assert.False(Display(oImportUI, new List<string>(), Key(Keys.F1, null), Key(Keys.F4, "btnCancel")));
		}

		[Fact]
		public void OKBeforeAStillDoesNothing()
		{
			clsIFImportUI oImportUI = NewImportUI(true, false);
			bool bStillOpen = false;
			// F2 before any still must leave the form open and no image set; Cancel then closes
			// the form.
			Assert.False(Display(oImportUI, new List<string>(), Key(Keys.F2, null), oForm => bStillOpen = oForm.Visible, Click("btnCancel")));
			Assert.True(bStillOpen);
			Assert.Null(oImportUI.ImageByteArray);
		}

		[Fact]
		public void SendToAServerThatIsNotThereShowsTheError()
		{
			// Nothing listens on the chosen port, so the send fails inside
			// clsMUGPDACommXML.SaveImage and its message shows in a box.
			clsIFImportUI oImportUI = NewImportUI(false, true);
			oImportUI.CommURL = "http://127.0.0.1:" + FreePort() + "/";
			List<string> oMessages = new List<string>();
			Assert.False(Display(oImportUI, oMessages, Click("btnAction"), Click("btnOK"), Click("btnCancel")));
			Assert.Contains(oMessages, s => s.StartsWith("clsMUGPDACommXML.SaveImage:"));
		}

		[Fact]
		public void ConvertingAMissingFileFails()
		{
			MUGPDAImageConvert.clsMUGPDAImageConvert oConvert = new MUGPDAImageConvert.clsMUGPDAImageConvert();
			double fRatio = 0;
			// The Guid makes a name that no existing file has.
			string sMissing = Path.Combine(Path.GetTempPath(), "MUGPDAMissing" + Guid.NewGuid().ToString("N"));
			Assert.Equal(1, oConvert.ConvertImage(sMissing, clsIFImportUI.MUGPDAImageType.mitBMP, clsIFImportUI.MUGPDAImageType.MUGPDAImageTypeTIF, 0, 0, 0, 0, ref fRatio));
			// The error names the source path with the extension of the type being converted from.
			Assert.Contains(sMissing + ".bmp does not exist", oConvert.LastError());
		}

		[Fact]
		public void SendStoresTheImageOnTheServer()
		{
			string sFolder = Path.Combine(Path.GetTempPath(), "MUGPDAStore" + Guid.NewGuid().ToString("N"));
			int iPort = FreePort();
			string sServer = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CommServer.exe");
			// The server gets its URL prefix and its storage folder as two arguments, as its usage
			// line requires.
			ProcessStartInfo oStart = new ProcessStartInfo("mono", "\"" + sServer + "\" http://127.0.0.1:" + iPort + "/ \"" + sFolder + "\"");
			oStart.UseShellExecute = false;
			using (Process oServer = Process.Start(oStart))
			{
				try
				{
					WaitForServer(iPort);
					clsIFImportUI oImportUI = NewImportUI(false, true);
					oImportUI.CommURL = "http://127.0.0.1:" + iPort + "/";
					oImportUI.D_ID = "12";
					oImportUI.R_ID = "7";
					List<string> oMessages = new List<string>();
					Assert.True(Display(oImportUI, oMessages, Click("btnAction"), Click("btnOK")), string.Join("\n", oMessages));
					string[] aStored = Directory.GetFiles(sFolder);
					Assert.Single(aStored);
					// The server undoes the Huffman coding, so the stored file must equal the
					// uncompressed reference TIFF byte for byte.
					Assert.Equal(File.ReadAllBytes(s_sImageBase + ".tif"), File.ReadAllBytes(aStored[0]));
				}
				finally
				{
					// The server is killed in finally so that it never outlives the test.
					oServer.Kill();
				}
			}
		}
	}
}
