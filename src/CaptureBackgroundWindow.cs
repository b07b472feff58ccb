/*
 * Covers every display with a borderless, topmost window that shows a still copy of the desktop.
 * On Load the form sizes and places itself over all screens, copies that screen area into a bitmap
 * and gives it to a picture box that fills the form, which keeps it until Dispose releases it.
 */
using System;

namespace ScreenMemo
{
	public class CaptureBackgroundWindow : System.Windows.Forms.Form
	{

		#region Windows フォーム デザイナで生成されたコード

		public CaptureBackgroundWindow()
		{

			//この呼び出しは、Windows フォーム デザイナで必要です。
			InitializeComponent();

		}

		//Form は Dispose をオーバーライドしてコンポーネント一覧を消去します。
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if ((components != null)) {
					components.Dispose();
				}
				// The PictureBox does not dispose its image; release the desktop copy here.
				if (BackgroundPictureBox.Image != null) {
					BackgroundPictureBox.Image.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		//Windows フォーム デザイナで必要です。
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox BackgroundPictureBox;
		//メモ: 以下のプロシージャは Windows フォーム デザイナで必要です。
		//Windows フォーム デザイナを使用して修正してください。
		//コード エディタは使用しないでください。
		private void InitializeComponent()
		{
			this.BackgroundPictureBox = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)this.BackgroundPictureBox).BeginInit();
			this.SuspendLayout();
			//
			//BackgroundPictureBox
			//
			this.BackgroundPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.BackgroundPictureBox.Location = new System.Drawing.Point(0, 0);
			this.BackgroundPictureBox.Name = "BackgroundPictureBox";
			this.BackgroundPictureBox.Size = new System.Drawing.Size(284, 262);
			this.BackgroundPictureBox.TabIndex = 0;
			this.BackgroundPictureBox.TabStop = false;
			//
			//CaptureBackgroundWindow
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(284, 262);
			this.Controls.Add(this.BackgroundPictureBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "CaptureBackgroundWindow";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "CaptureBackgroundWindow";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.CaptureBackgroundWindow_Load);
			((System.ComponentModel.ISupportInitialize)this.BackgroundPictureBox).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Read when the window handle is created; 0x80 is the Win32 tool-window extended style,
		/// which keeps the window off the taskbar.
		/// </summary>
		protected override System.Windows.Forms.CreateParams CreateParams {
			get {
				System.Windows.Forms.CreateParams cp = base.CreateParams;

	            //タスクバーの表示削除
	            cp.ExStyle = cp.ExStyle | 0x80;

				return cp;
			}
		}

		private void CaptureBackgroundWindow_Load(System.Object sender, System.EventArgs e)
		{

			//すべてのディスプレイを含んだ大きさに設定
			System.Windows.Forms.Screen[] Scs = System.Windows.Forms.Screen.AllScreens;
			int i;
			// Widths and heights of all screens are summed, and Left/Top start at 0 so they only
			// move negative: a 1920x1080 primary plus a 1280x1024 screen at (-1280, 0) gives size
			// 3200x2104 at (-1280, 0).
			int Width = 0;
			int Height = 0;
			int Top = 0;
			int Left = 0;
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

			//メモウィンドウを消す
			Visible = false;

			// The bitmap matches the client size and is filled from the form's own corner, so each
			// pixel lands where the picture box draws it.
			System.Drawing.Bitmap Picture = new System.Drawing.Bitmap(ClientSize.Width, ClientSize.Height);
			System.Drawing.Graphics Graph = System.Drawing.Graphics.FromImage(Picture);
				Graph.CopyFromScreen(new System.Drawing.Point(Left, Top), new System.Drawing.Point(0, 0), ClientSize);
				Graph.Dispose();
				//メモウィンドウのビットマップイメージにデスクトップのコピーを設定
				BackgroundPictureBox.Image = Picture;

	        Visible = true;

		}

	}
}
