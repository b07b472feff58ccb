/*
 * Lets the user drag out a rectangle over all displays and captures the screen inside it. The
 * semi-opaque form spans every screen; MouseDown records the start point and creates optional size
 * labels, MouseMove repaints the selection, and MouseUp copies that screen area into bmp, stores
 * its screen position in UpPoint and closes the form. The selection is painted with
 * TransparencyColor, which Load makes the TransparencyKey, so it is fully see-through. DX, DY,
 * OldRect, IsRight and IsLower carry drag state between mouse events.
 */
using System;

namespace ScreenMemo
{
	public class CaptureDoWindow : System.Windows.Forms.Form
	{

		bool IsDown;
		int DX;
		int DY;
		/// <summary>
		/// The area painted on the previous MouseMove; ReDrawRect erases what the new area no
		/// longer covers.
		/// </summary>
		System.Drawing.Rectangle OldRect = new System.Drawing.Rectangle(0, 0, 0, 0);

		public System.Drawing.Point UpPoint = new System.Drawing.Point();
		public System.Drawing.Bitmap bmp;
		System.Windows.Forms.Label WidthLabel;
		System.Windows.Forms.Label HeightLabel;
		/// <summary>
		/// Drag direction from the last ReDrawRect call; a change means the selection flipped
		/// across the start point.
		/// </summary>
		bool IsRight;
		bool IsLower;

		/// <summary>
		/// Read in Load and the mouse handlers, so these must be set before the form is shown.
		/// </summary>
		public System.Drawing.Color BackgroundColor;
		public System.Drawing.Color BorderColor;
		public System.Drawing.Color TransparencyColor;
		public bool ShowWidth;
		public bool ShowHeight;
		public System.Windows.Forms.Cursor CaptureCursor;

		#region Windows フォーム デザイナで生成されたコード

		public CaptureDoWindow()
		{

			//この呼び出しは、Windows フォーム デザイナで必要です。
			InitializeComponent();

		}
		protected override System.Windows.Forms.CreateParams CreateParams {
			get {
				System.Windows.Forms.CreateParams cp = base.CreateParams;

	            //タスクバーの表示削除
	            cp.ExStyle = cp.ExStyle | 0x80;

				return cp;
			}
		}

		//Form は Dispose をオーバーライドしてコンポーネント一覧を消去します。
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if ((components != null)) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void CaptureDoWindow_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == System.Windows.Forms.MouseButtons.Right) {
	                //終了
	                Close();
			}
			// Further presses while a drag is active are ignored, so the labels are created once
			// per drag.
			if (!IsDown) {
				IsDown = true;
				//ドラッグ開始地点のXY座標を代入
				DX = e.X;
				DY = e.Y;
				//サイズ表示ラベルを生成
				if (ShowWidth) {
					WidthLabel = new System.Windows.Forms.Label();
					WidthLabel.AutoSize = true;
					WidthLabel.BackColor = BackgroundColor;

					this.Controls.Add(WidthLabel);
				}
				if (ShowHeight) {
					HeightLabel = new System.Windows.Forms.Label();
					HeightLabel.AutoSize = true;
					HeightLabel.BackColor = BackgroundColor;

					this.Controls.Add(HeightLabel);
				}
			}
		}

		private void CaptureDoWindow_MouseMove(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (IsDown) {
				System.Drawing.Graphics Graph = this.CreateGraphics();

				//現在の選択エリア(Rectangle)を取得
				System.Drawing.Rectangle NewRect = GetSelectedArea(e.X, e.Y);

				//再描画
				ReDrawRect(OldRect, NewRect, e.X, e.Y);

				//選択した色の四角を書く
				System.Drawing.SolidBrush FillBrush = new System.Drawing.SolidBrush(TransparencyColor);
				Graph.FillRectangle(FillBrush, NewRect);
				FillBrush.Dispose();

				//枠線を書く
				System.Drawing.Pen BorderPen = new System.Drawing.Pen(BorderColor);
				// DrawRectangle covers Width+1 by Height+1 pixels, so this border runs just
				// outside the filled area and stays out of the area captured on MouseUp.
				Graph.DrawRectangle(BorderPen, NewRect.X - 1, NewRect.Y - 1, NewRect.Width + 1, NewRect.Height + 1);
				BorderPen.Dispose();

				//今のRectを記憶
				OldRect = NewRect;

				Graph.Dispose();

				//ラベルの位置を移動
				if (ShowWidth) {
					// The width label is centered 15 pixels above the top edge; the height label
					// sits 25 pixels left of the area, centered on its height.
					WidthLabel.Location = new System.Drawing.Point(((NewRect.X + (NewRect.Width / 2)) - (WidthLabel.Width / 2)), NewRect.Y - 15);
					WidthLabel.Text = NewRect.Width.ToString();
				}
				if (ShowHeight) {
					HeightLabel.Location = new System.Drawing.Point(NewRect.X - 25, ((NewRect.Y + (NewRect.Height / 2)) - (HeightLabel.Height / 2)));
					HeightLabel.Text = NewRect.Height.ToString();
				}
			}
		}

		private void CaptureDoWindow_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			IsDown = false;
			// A click without a drag gives zero width or height, for which the Bitmap constructor
			// throws; bmp is then left null, and the form closes on every path.
			try {
				//範囲取得
				System.Drawing.Rectangle Rect = GetSelectedArea(e.X, e.Y);
				//ビットマップ領域
				bmp = new System.Drawing.Bitmap(Rect.Width, Rect.Height);
				//ビットマップから領域作成
				System.Drawing.Graphics bG = System.Drawing.Graphics.FromImage(bmp);
				//DoWindow上の絶対座標に沿ってCopyFromScreenする（絶対座標も考慮してる）
				bG.CopyFromScreen(this.PointToScreen(Rect.Location), new System.Drawing.Point(0, 0), Rect.Size);
				//領域解放
				bG.Dispose();
				//最終的に切り抜いた範囲が保存される
				//切り抜いた範囲の位置
				UpPoint = this.PointToScreen(Rect.Location);
			} catch (System.Exception) {
				//取得できなかった時は未作成の状態にする
				bmp = null;
			} finally {
				this.Close();
			}
		}

		private void CaptureDoWindow_Load(System.Object sender, System.EventArgs e)
		{
			int i;

			//このフォームをすべてのディスプレイを含んだ大きさに設定
			System.Windows.Forms.Screen[] Scs = System.Windows.Forms.Screen.AllScreens;
			int Width = 0;
			int Height = 0;
			int Left = 0;
			int Top = 0;
			for (i = 0; i < Scs.Length; i++) {
				Width = Width + Scs[i].Bounds.Size.Width;
				Height = Height + Scs[i].Bounds.Size.Height;
				if (Left > Scs[i].Bounds.Left) {
					Left = Scs[i].Bounds.Left;
				}
				if (Top > Scs[i].Bounds.Top) {
					Top = Scs[i].Bounds.Top;
				}
			}
			ClientSize = new System.Drawing.Size(Width, Height);
			Location = new System.Drawing.Point(Left, Top);

			// If both colors match, the background would be invisible too, so both fall back to the
			// designer's White background and Blue key.
			if (this.BackgroundColor == this.TransparencyColor) {
				this.BackColor = this.BackgroundColor = System.Drawing.Color.White;
				this.TransparencyKey = this.TransparencyColor = System.Drawing.Color.Blue;
			} else {
				this.BackColor = BackgroundColor;
				this.TransparencyKey = TransparencyColor;
			}

			this.Cursor = CaptureCursor;
		}

		#endregion

		/// <summary>
		/// ドラッグ開始・終了座標から
		/// </summary>
		System.Drawing.Rectangle GetSelectedArea(int UX, int UY)
		{
			//四角の横幅と高さ・X座標・Y座標
			int Width;
			int Height;
			// Example: a drag from (100, 50) to (40, 80) gives width 60 and height 30; since DX >
			// UX, X moves to 40, giving Rectangle(40, 50, 60, 30).
			int X = DX;
			int Y = DY;
			//四角の横幅と高さを取得
			Width = System.Math.Abs(DX - UX);
			Height = System.Math.Abs(DY - UY);
			//左上に向かってドラッグした場合でもドラッグ開始地点からの四角を描く
			if (DX > UX) {
				X = X - Width;
			}
			if (DY > UY) {
				Y = Y - Height;
			}
			return new System.Drawing.Rectangle(X, Y, Width, Height);
		}

		/// <summary>
		/// 再描画
		/// </summary>
		void ReDrawRect(System.Drawing.Rectangle OldRect, System.Drawing.Rectangle NewRect, int UX, int UY)
		{
			int Difference;

			bool right = false;
			bool lower = false;

			//前の四角と新しい四角が重なっていない部分を描く
			System.Drawing.Graphics Graph = this.CreateGraphics();
			System.Drawing.SolidBrush EraseBrush = new System.Drawing.SolidBrush(BackgroundColor);

			if (DX < UX) {
				right = true;
			}
			if (DY < UY) {
				lower = true;
			}

			// After a flip the old and new areas share no edge, so the whole old area with its
			// border is erased and the call returns; OldRect is a struct copy, so the field is
			// untouched.
			if (IsLower != lower || IsRight != right) {
				OldRect = IncludeBorder(OldRect);
				Graph.FillRectangle(EraseBrush, OldRect);
				EraseBrush.Dispose();
				Graph.Dispose();
				IsLower = lower;
				IsRight = right;
				return;
			}

			// Otherwise only shrinkage is erased: dragging right clears the strip past the new
			// right edge, else the strip at the old left edge. Old width 120, new 100 clears a
			// 20-wide strip at NewRect.X + 100.
			if (OldRect.Width > NewRect.Width) {
				//横幅の差を取得
				Difference = OldRect.Width - NewRect.Width;
				//四角外辺部から外側に、
				System.Drawing.Rectangle Rec;
				if (DX < UX) {
					Rec = new System.Drawing.Rectangle(NewRect.X + NewRect.Width, OldRect.Y, Difference, OldRect.Height);
				} else {
					Rec = new System.Drawing.Rectangle(OldRect.X, OldRect.Y, Difference, OldRect.Height);
				}
				Rec = IncludeBorder(Rec);
					Graph.FillRectangle(EraseBrush, Rec);
			}

			//同様に高さも処理
			if (OldRect.Height > NewRect.Height) {
				//高さの差を取得
				Difference = OldRect.Height - NewRect.Height;
				//四角外辺部から外側に、
				System.Drawing.Rectangle Rec;
				if (DY < UY) {
					Rec = new System.Drawing.Rectangle(OldRect.X, NewRect.Y + NewRect.Height, OldRect.Width, Difference);
				} else {
					Rec = new System.Drawing.Rectangle(OldRect.X, OldRect.Y, OldRect.Width, Difference);
				}
				Rec = IncludeBorder(Rec);
					Graph.FillRectangle(EraseBrush, Rec);
			}

			EraseBrush.Dispose();
			Graph.Dispose();
		}
		/// <summary>
		/// Grows a rectangle by one pixel per side so erasing also removes the border drawn just
		/// outside the area.
		/// </summary>
		private System.Drawing.Rectangle IncludeBorder(System.Drawing.Rectangle rect)
		{
			//枠線が無いと四角が消えない
			return new System.Drawing.Rectangle(rect.X - 1, rect.Y - 1, rect.Width + 2, rect.Height + 2);
		}

		//Windows フォーム デザイナで必要です。
		private System.ComponentModel.IContainer components;

		//メモ: 以下のプロシージャは Windows フォーム デザイナで必要です。
		//Windows フォーム デザイナを使用して修正してください。
		//コード エディタは使用しないでください。
		private void InitializeComponent()
		{
			this.SuspendLayout();
			//
			//CaptureDoWindow
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(284, 262);
			this.Cursor = System.Windows.Forms.Cursors.Cross;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "CaptureDoWindow";
			this.Opacity = 0.7;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "CaptureDoWindow";
			this.TopMost = true;
			this.TransparencyKey = System.Drawing.Color.Blue;
			this.Load += new System.EventHandler(this.CaptureDoWindow_Load);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CaptureDoWindow_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CaptureDoWindow_MouseMove);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CaptureDoWindow_MouseUp);
			this.ResumeLayout(false);

		}

	}
}
