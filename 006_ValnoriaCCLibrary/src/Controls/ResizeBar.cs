#if _WIN32_WCE
#else
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.ComponentModel;

namespace Valnoria.CCLibrary.Controls
{
	/// <summary>
	/// Control-Komponente um die Button-Redner
	/// </summary>
	[ToolboxBitmap(typeof(System.Drawing.Bitmap), "Valnoria.CCLibrary.Controls.ResizeBar.bmp"), ]
	public class ResizeBar : System.Windows.Forms.Control, System.Windows.Forms.IButtonControl
	{
		#region Private Variablen
		private bool isSelected;
		private DialogResult dialogResult;
		protected bool isDefault = false;
		#endregion

		/// <summary>
		/// Initialisiert eine neue Instanz der ResizeBar Klasse.
		/// </summary>
		public ResizeBar(System.ComponentModel.IContainer container)
		{
			/// <summary>
			/// Erforderlich für die Windows.Forms-Klassenkompositions-Unterstützung
			/// </summary>
			container.Add(this);
			InitializeComponent();
		}

		/// <summary>
		/// Initialisiert eine neue Instanz der ResizeBar Klasse.
		/// </summary>
		public ResizeBar()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();

			this.isSelected = false;

			this.SetStyle
				(
				ControlStyles.UserPaint |
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.DoubleBuffer,
				true
				);

			this.ResumeLayout();
			Invalidate();

		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle rect = this.ClientRectangle;

		    e.Graphics.TextRenderingHint=TextRenderingHint.AntiAlias;
            
			if (this.Enabled)
			{
				if (this.isSelected)
				{
					e.Graphics.FillRectangle(new SolidBrush(Color.Blue), rect.X + 2, rect.Y + 2, rect.Width - 3, rect.Height - 2);
					e.Graphics.DrawString(this.Text, this.Font, new SolidBrush(Color.White), rect.X + 4, rect.Y + 4);
				}
				else
				{
					e.Graphics.FillRectangle(new SolidBrush(this.Parent.BackColor), rect);
					e.Graphics.DrawRectangle(new Pen(Color.DarkKhaki), rect.X + 3, rect.Y + 3, rect.Width - 8, rect.Height - 4);
					e.Graphics.DrawString(this.Text, this.Font, new SolidBrush(Color.Black), rect.X + 4, rect.Y + 4);
				}
			}
			else
			{
				e.Graphics.FillRectangle(new SolidBrush(Color.FromKnownColor(KnownColor.ControlDark)), rect.X + 2, rect.Y + 2, rect.Width - 3, rect.Height - 2);
				e.Graphics.DrawString(this.Text, this.Font, new SolidBrush(Color.White), rect.X + 4, rect.Y + 4);
			}
		}

		#region Events
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			this.isSelected = true;
			this.Select();
			Invalidate();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			this.isSelected = false;
			Invalidate();
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			this.isSelected = true;
			Invalidate();
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			this.isSelected = true;
			this.Select();
			Invalidate();
		}
		#endregion

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			Invalidate();
		}

		public void PerformClick()
		{
			if (this.CanSelect)
				OnClick(EventArgs.Empty);
		}

		public void NotifyDefault(bool value)
		{
			isDefault = value;
			Invalidate();
		}

		public DialogResult DialogResult
		{
			get
			{
				return dialogResult;
			}
			set
			{
				dialogResult = value;
			}
		}

	}
}
#endif
