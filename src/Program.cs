/*
 * Runs the capture flow in a fixed order: a background window is shown, then a modal selection
 * overlay configured from app settings runs on top of it. After the overlay closes, the background
 * is closed, and a bitmap, if one was produced, becomes the image of a memo window that runs the
 * message loop.
 */
namespace ScreenMemo
{
	/// <summary>
	/// Start: freezes the desktop, lets the user select a region and shows it as a memo window.
	/// </summary>
	static class Program
	{

		[System.STAThread]
		static void Main()
		{
			System.Collections.Specialized.NameValueCollection Settings = System.Configuration.ConfigurationManager.AppSettings;

			CaptureBackgroundWindow Background = new CaptureBackgroundWindow();
			Background.Show();

			CaptureDoWindow DoWindow = new CaptureDoWindow();
			DoWindow.BackgroundColor = System.Drawing.Color.FromName(Settings["BackgroundColor"]);
			DoWindow.BorderColor = System.Drawing.Color.FromName(Settings["BorderColor"]);
			DoWindow.TransparencyColor = System.Drawing.Color.FromName(Settings["TransparencyColor"]);
			// bool.Parse throws if a key is missing or not true/false, so every one of these
			// settings must be present.
			DoWindow.ShowWidth = bool.Parse(Settings["ShowWidth"]);
			DoWindow.ShowHeight = bool.Parse(Settings["ShowHeight"]);
			DoWindow.CaptureCursor = System.Windows.Forms.Cursors.Cross;
			// ShowDialog blocks until the overlay closes, and the background stays shown beneath
			// it until then.
			DoWindow.ShowDialog();

			Background.Close();

			// Cancelled: nothing was selected.
			if (DoWindow.bmp == null) {
				return;
			}

			CaptureWindow Memo = new CaptureWindow(bool.Parse(Settings["HideFromTaskbar"]));
			Memo.CaptureImage.Image = DoWindow.bmp;
			Memo.ClientSize = DoWindow.bmp.Size;
			// UpPoint is the selection's top-left corner whichever way the drag went, so the memo
			// covers the captured region.
			Memo.Location = DoWindow.UpPoint;
			System.Windows.Forms.Application.Run(Memo);
		}

	}
}
