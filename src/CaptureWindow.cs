/*
 * Shows a picture in a resizable window: the public CaptureImage box fills the form on black, and
 * the constructor flag decides whether the tool-window style keeps it off the taskbar.
 */
namespace ScreenMemo
{
	public class CaptureWindow : System.Windows.Forms.Form
	{

		#region Windows フォーム デザイナで生成されたコード

		bool Hideflg;
		public CaptureWindow(bool flg)
		{
			// Set before anything else, since CreateParams reads it whenever the window handle is
			// created.
			Hideflg = flg;
			//この呼び出しは、Windows フォーム デザイナで必要です。
			InitializeComponent();

		}
		protected override System.Windows.Forms.CreateParams CreateParams {
			get {
				System.Windows.Forms.CreateParams cp = base.CreateParams;

	            //タスクバーの表示削除
	            if (Hideflg) {
	                cp.ExStyle = cp.ExStyle | 0x80;
	            }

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

		//Windows フォーム デザイナで必要です。
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.PictureBox CaptureImage;
		//メモ: 以下のプロシージャは Windows フォーム デザイナで必要です。
		//Windows フォーム デザイナを使用して修正してください。
		//コード エディタは使用しないでください。
		private void InitializeComponent()
		{
			this.CaptureImage = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)this.CaptureImage).BeginInit();
			this.SuspendLayout();
			//
			//CaptureImage
			//
			this.CaptureImage.BackColor = System.Drawing.Color.Black;
			this.CaptureImage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CaptureImage.Location = new System.Drawing.Point(0, 0);
			this.CaptureImage.Name = "CaptureImage";
			this.CaptureImage.Size = new System.Drawing.Size(284, 262);
			this.CaptureImage.TabIndex = 0;
			this.CaptureImage.TabStop = false;
			//
			//CaptureWindow
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(284, 262);
			this.Controls.Add(this.CaptureImage);
			this.MaximizeBox = false;
			this.Name = "CaptureWindow";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "MemoWindow";
			((System.ComponentModel.ISupportInitialize)this.CaptureImage).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

	}
}
