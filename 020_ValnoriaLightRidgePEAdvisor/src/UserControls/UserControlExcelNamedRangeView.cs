/*
 * Shows a workbook named range as a picture inside a user control. The constructor reads a chart
 * record by screen id, opens its workbook, sets the title and back colour, and fetches the first
 * image. Load then fits the image to the control and subscribes to run-cycle completion and to
 * Resize. After that, each completed run cycle re-fetches the image on the main frame's thread,
 * Resize refits it, and Zoom sizes it by percentage. _img is shared by all of these and stays null
 * until a fetch succeeds, and while it is null ShowImage and Zoom do nothing.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.BusinessObjects;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.Utils.MessageLogger;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	/// <summary>
	/// Summary description for UserControlExcelNamedRangeView.
	/// </summary>
	public class UserControlExcelNamedRangeView : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Panel panelImage;
		private System.Windows.Forms.PictureBox pictureBox1;
		private BELLATORApp _bellatorApp = null;
		private delegate void RefreshViewDel();
		/// <summary>
		/// Last image fetched; a later failed fetch leaves it, and the picture on screen,
		/// unchanged.
		/// </summary>
		private System.Drawing.Image _img;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private string _workbook = null;
		private string _nameRange = null;

		/// <summary>
		/// Cleared by Zoom while it sets sizes, so the Resize events those sizes raise do not refit
		/// the image and undo the zoom.
		/// </summary>
		private bool _shouldResize = true;

		public UserControlExcelNamedRangeView(string miscScreenId)
		{
			InitializeComponent();
			this._bellatorApp = System.AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

			BELLATORChart chartObject = new BELLATORChart();
			// Single quotes are doubled because the id goes inside a quoted literal in the where
			// clause; a null id stays null and concatenates as an empty string.
			string safeScreenId = (miscScreenId == null) ? null : miscScreenId.Replace("'", "''");
			this._bellatorApp.DBManagerObj.PopulateObject(chartObject,typeof(BELLATORChart), " where ID='" + safeScreenId + "' and DataType='TabularData'");
			if(chartObject.WorkBookName!=null)
			{
				this._workbook = chartObject.WorkBookName;
				this._bellatorApp.SymExcelWrapperObj.OpenWorkBook(this._workbook);
				this._nameRange = chartObject.ChartName;
				this.Text= chartObject.DisplayName;
				
				try
				{
					// SheetName holds the back colour as "r,g,b", so "255, 0, 0" gives opaque red;
					// a wrong token count or a bad number is logged and the designer's white is
					// kept.
					string colorStr = chartObject.SheetName;
					string[] tokens = colorStr.Split(',');
					if(tokens.Length==3)
						this.BackColor = Color.FromArgb(255,int.Parse(tokens[0].ToString(SymConverter.Culture).Trim(),SymConverter.Culture),int.Parse(tokens[1].ToString(SymConverter.Culture).Trim(),SymConverter.Culture),int.Parse(tokens[2].ToString(SymConverter.Culture).Trim(),SymConverter.Culture));
					else
						throw new Exception("Invalid number of colors in rgb string, should be 3.");
				}
				catch(Exception ex)
				{
					Logger.LogMessage(typeof(UserControlExcelNamedRangeView),"Invalid color string in db(table: Charts, field:SheetName, ID:"+chartObject.ID+"):"+ex.Message,Logger.Level.MINOR);
				}
				this.RefreshImage();
			}
			else
			{
				throw new Exception("Cannot populate chart object");
			}

			this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
			this.pictureBox1.Dock = DockStyle.None;

			this.Load +=new EventHandler(UserControlExcelNamedRangeView_Load);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Removing a handler that Load never added has no effect, so a control disposed before
			// loading still disposes normally.
			_bellatorApp.RunControllerObj.RunCycleCompleted -=new EventHandler(RunControllerObj_RunCycleCompleted);
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelImage = new System.Windows.Forms.Panel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.panelImage.SuspendLayout();
			this.SuspendLayout();

			// 
			// panelImage
			// 
			this.panelImage.AutoScroll = true;
			this.panelImage.BackColor = System.Drawing.Color.Transparent;
			this.panelImage.Controls.Add(this.pictureBox1);
			this.panelImage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelImage.Location = new System.Drawing.Point(0, 0);
			this.panelImage.Name = "panelImage";
			this.panelImage.Size = new System.Drawing.Size(800, 384);
			this.panelImage.TabIndex = 7;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(104, 40);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(432, 216);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// UserControlExcelNamedRangeView
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.panelImage);
			this.Name = "UserControlExcelNamedRangeView";
			this.Size = new System.Drawing.Size(800, 384);
			this.panelImage.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	
		#endregion

		private void UserControlExcelNamedRangeView_Load(object sender, System.EventArgs e)
		{
			this.ShowImage();
			// Subscribed here rather than in the constructor, so refreshing and refitting start
			// only once the control is loaded.
			_bellatorApp.RunControllerObj.RunCycleCompleted +=new EventHandler(RunControllerObj_RunCycleCompleted);
			this.Resize +=new EventHandler(UserControlExcelNamedRangeView_Resize);
		}


		private void RunControllerObj_RunCycleCompleted(object sender, EventArgs e)
		{
			RefreshViewDel refreshImageDel = new RefreshViewDel(RefreshView);
			// BeginInvoke queues RefreshView on the main frame's thread and returns at once,
			// because the picture box must be updated from the UI thread.
			_bellatorApp.MainFrame.BeginInvoke(refreshImageDel);
		}
		
		private void RefreshView()
		{
			RefreshImage();
		}

		private void UserControlExcelNamedRangeView_Resize(object sender, EventArgs e)
		{
			if (_shouldResize)
				ShowImage();
		}
		
		public void Zoom(int nZoom)
		{
			if (_img == null)
				return;
			_shouldResize = false;
			int value = 0;
			// Integer percentage scaling: a 432-pixel-wide image at nZoom 150 gives 432*150/100 =
			// 648, and the control takes the same size as the picture box.
			this.pictureBox1.Width=value = _img.Width*nZoom/100;
			this.Width = value;
			this.pictureBox1.Height=value = _img.Height*nZoom/100;
			this.Height = value;
			if (nZoom==100)
				this.pictureBox1.SizeMode=PictureBoxSizeMode.CenterImage;
			else
				this.pictureBox1.SizeMode=PictureBoxSizeMode.StretchImage;
			_shouldResize = true;
		}

		public void RefreshImage()
		{
			try
			{
				this._img =this._bellatorApp.SymExcelWrapperObj.GetDataFromNamedRangeAsImage(this._workbook,this._nameRange);
				this.pictureBox1.Image = this._img;
			}
			catch(Exception e)
			{
				Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(UserControlExcelNamedRangeView),"Could not load image:"+e.Message,Logger.Level.MINOR);
			}
		}

		public void ShowImage()
		{
			if (_img == null)
				return;
			int w = 0;
			int h = 0;
			// Fits the image inside the control while keeping its aspect ratio: for an 800x384
			// control and a 400x400 image the ratios are 2 and 0.96, the smaller one wins, and the
			// result is 384x384 at the top-left.
			float ratioX = (float)this.Width/(float)_img.Width;
			float ratioY = (float)this.Height/(float)_img.Height;
			float ratio = Math.Min(ratioX, ratioY);
			w = (int)(_img.Width*ratio);
			h = (int)(_img.Height*ratio);
			this.pictureBox1.Size = new Size(w,h);
			this.pictureBox1.Location = new Point(0,0);
			this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
			
		}
	}
}
