/*
 * Exercises the three forms directly. A subclass of the selection overlay replays mouse input
 * through its protected handlers, and the tests then read the overlay's size labels, bmp, UpPoint,
 * visibility and colours. Other tests check that the background window matches the summed screen
 * sizes, and that the memo's constructor flag sets an extended-style bit.
 */
using Xunit;

// The forms share one X display; run their tests one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ScreenMemo.Tests
{
	/// <summary>
	/// Overlay whose mouse events the tests raise as Windows Forms does.
	/// </summary>
	class TestOverlay : CaptureDoWindow
	{
		public void MouseDownAt(System.Windows.Forms.MouseButtons Button, int X, int Y)
		{
			OnMouseDown(new System.Windows.Forms.MouseEventArgs(Button, 1, X, Y, 0));
		}
		public void MouseMoveTo(int X, int Y)
		{
			// Left is passed as the held button with zero clicks, as Windows Forms reports a move
			// during a drag.
			OnMouseMove(new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 0, X, Y, 0));
		}
		public void MouseUpAt(int X, int Y)
		{
			OnMouseUp(new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, X, Y, 0));
		}
	}

	public class CaptureDoWindowTests
	{
		[Theory]
		[InlineData(100, 100, 300, 250)]
		[InlineData(300, 250, 100, 100)]
		public void DragSelectsRegion(int FromX, int FromY, int ToX, int ToY)
		{
			TestOverlay Overlay = new TestOverlay();
			Overlay.ShowWidth = true;
			Overlay.ShowHeight = true;
			Overlay.Show();
			Overlay.MouseDownAt(System.Windows.Forms.MouseButtons.Left, FromX, FromY);
			// Intermediate move to the midpoint, (200,175) in both cases, so the selection is
			// updated more than once before the end point.
			Overlay.MouseMoveTo((FromX + ToX) / 2, (FromY + ToY) / 2);
			Overlay.MouseMoveTo(ToX, ToY);
			// Labels are read before the release, while the overlay still shows the live width and
			// height.
			string[] Labels = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(System.Linq.Enumerable.OfType<System.Windows.Forms.Label>(Overlay.Controls), L => L.Text));
			Overlay.MouseUpAt(ToX, ToY);

			// Both drag directions give 200 by 150, because the sizes are absolute differences:
			// 300-100 and 250-100, or 100-300 and 100-250.
			Assert.Equal(new[] { "200", "150" }, Labels);
			Assert.Equal(new System.Drawing.Size(200, 150), Overlay.bmp.Size);
			Assert.Equal(new System.Drawing.Point(100, 100), Overlay.UpPoint);
			Assert.False(Overlay.Visible);
		}

		[Fact]
		public void ClickWithoutMovingCancels()
		{
			TestOverlay Overlay = new TestOverlay();
			Overlay.Show();
			Overlay.MouseDownAt(System.Windows.Forms.MouseButtons.Left, 120, 80);
			// A release at the press point makes a zero-size selection, which leaves bmp null and
			// hides the overlay.
			Overlay.MouseUpAt(120, 80);

			Assert.Null(Overlay.bmp);
			Assert.False(Overlay.Visible);
		}

		[Fact]
		public void RightClickClosesWithoutImage()
		{
			TestOverlay Overlay = new TestOverlay();
			Overlay.Show();
			Overlay.MouseDownAt(System.Windows.Forms.MouseButtons.Right, 120, 80);

			Assert.Null(Overlay.bmp);
			// A right press alone is enough to close and dispose the overlay.
			Assert.True(Overlay.IsDisposed);
		}

		[Theory]
		[InlineData(System.Drawing.KnownColor.Yellow, System.Drawing.KnownColor.Green, System.Drawing.KnownColor.Yellow, System.Drawing.KnownColor.Green)]
		[InlineData(System.Drawing.KnownColor.Red, System.Drawing.KnownColor.Red, System.Drawing.KnownColor.White, System.Drawing.KnownColor.Blue)]
		public void LoadAppliesColours(System.Drawing.KnownColor Background, System.Drawing.KnownColor Transparency, System.Drawing.KnownColor BackColor, System.Drawing.KnownColor Key)
		{
			TestOverlay Overlay = new TestOverlay();
			Overlay.BackgroundColor = System.Drawing.Color.FromKnownColor(Background);
			Overlay.TransparencyColor = System.Drawing.Color.FromKnownColor(Transparency);
			Overlay.Show();
			Overlay.Close();

			Assert.Equal(System.Drawing.Color.FromKnownColor(BackColor), Overlay.BackColor);
			Assert.Equal(System.Drawing.Color.FromKnownColor(Key), Overlay.TransparencyKey);
		}
	}

	public class CaptureBackgroundWindowTests
	{
		[Fact]
		public void ShowFreezesAllScreens()
		{
			System.Drawing.Size Expected = new System.Drawing.Size();
			foreach (System.Windows.Forms.Screen Sc in System.Windows.Forms.Screen.AllScreens) {
				// Widths and heights of all screens are added, so two 1920x1080 screens give
				// 3840x2160 whatever their layout.
				Expected += Sc.Bounds.Size;
			}
			CaptureBackgroundWindow Background = new CaptureBackgroundWindow();
			Background.Show();
			System.Drawing.Size Client = Background.ClientSize;
			System.Drawing.Size Picture = ((System.Windows.Forms.PictureBox)Background.Controls[0]).Image.Size;
			Background.Close();

			Assert.Equal(Expected, Client);
			Assert.Equal(Expected, Picture);
		}
	}

	public class CaptureWindowTests
	{
		class TestMemo : CaptureWindow
		{
			public TestMemo(bool flg) : base(flg)
			{
			}
			public int ExStyle {
				// CreateParams is protected, so the subclass exposes its extended style for the
				// assertion.
				get { return CreateParams.ExStyle; }
			}
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void FlagHidesFromTaskbar(bool Hide)
		{
			// Bit 0x80 of the extended style must be set exactly when the constructor flag is
			// true.
			Assert.Equal(Hide, (new TestMemo(Hide).ExStyle & 0x80) != 0);
		}
	}
}
