// Stand-in for the handheld's on-screen keyboard (the Windows CE input panel), which a desktop
// does not have: it only keeps whether the panel is enabled.
namespace Microsoft.WindowsCE.Forms
{
	public class InputPanel
	{
		public bool Enabled { get; set; }
	}
}
