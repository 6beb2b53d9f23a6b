/*
 * Shows one chart picture taken from an Excel workbook, chosen by a chart ID looked up in the
 * database. The constructor loads the chart record, opens its workbook, fetches the picture and
 * fits it to the control. It then subscribes to run-cycle completion and to resize. Each completed
 * run cycle refetches the picture on the main frame's thread. Each resize rescales and centres the
 * picture box, keeping the picture's aspect ratio.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.ExcelWrapper;
namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	public class UserControlChart : System.Windows.Forms.UserControl
	{
		private PictureBox pictureBoxChart;
		private BELLATORChart _chart=new BELLATORChart();
		private BELLATORApp _bellatorApp;
		private string _chartID;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		/// 
		Image _img;
		private System.ComponentModel.Container components = null;

		public UserControlChart(string chartID)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			_bellatorApp = System.AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			_chartID = chartID;
			// Single quotes in the ID are doubled so the ID stays one SQL literal; a null ID
			// becomes an empty literal.
			_bellatorApp.DBManagerObj.PopulateObject(_chart,typeof(BELLATORChart), " where ID='"+ (_chartID ?? "").Replace("'", "''") + "'");
			_bellatorApp.SymExcelWrapperObj.OpenWorkBook(_chart.WorkBookName);
			_img=_bellatorApp.SymExcelWrapperObj.GetChart(_chart.WorkBookName,_chart.SheetName,_chart.ChartName);
			this.BackColor=System.Drawing.Color.White;
			// A missing picture fails construction here; a later refresh may still leave no
			// picture, which LoadChart skips.
			if(_img==null)
				throw new Exception();
			pictureBoxChart.SizeMode=PictureBoxSizeMode.StretchImage;
			pictureBoxChart.Image=_img;

			
			LoadChart();
			// Dispose removes this handler; without that, the run controller keeps this control
			// alive and keeps calling into it.
			_bellatorApp.RunControllerObj.RunCycleCompleted +=new EventHandler(RunControllerObj_RunCycleCompleted);
			this.Resize +=new EventHandler(Chart_Resize);
			this.Text=_chart.DisplayName;

		}



		
		
		#region Method

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
			this.pictureBoxChart = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// pictureBoxChart
			// 
			this.pictureBoxChart.Location = new System.Drawing.Point(-320, -76);
			this.pictureBoxChart.Name = "pictureBoxChart";
			this.pictureBoxChart.Size = new System.Drawing.Size(1104, 512);
			this.pictureBoxChart.TabIndex = 1;
			this.pictureBoxChart.TabStop = false;
			this.Controls.Add(this.pictureBoxChart);
			// 
			// UserControlChart
			// 
			this.Name = "UserControlChart";
			this.Size = new System.Drawing.Size(464, 360);
			this.Tag = "SID_CHART";
			this.ResumeLayout(false);

		}
		#endregion
		public string GetDisplayName()
		{
			
			return _chart.DisplayName;
		}
		private void RefreshImage()
		{
			
			// The box keeps its current size, and StretchImage squeezes the new picture into it;
			// sizing is only redone on the next resize.
			_img=_bellatorApp.SymExcelWrapperObj.GetChart(_chart.WorkBookName,_chart.SheetName,_chart.ChartName);
			pictureBoxChart.Image=_img;
		}
		private void LoadChart()
		{
			
			int w,h;
			if(_img==null)
				return;
			
			// Example: a 464x360 control and a 1104x512 picture give scaleX about 0.42 and scaleY
			// about 0.70.
			float scaleX = (float) this.Width/ (float) _img.Width;
			float scaleY = (float) this.Height / (float) _img.Height;
			
			// The smaller factor keeps the whole picture visible: 0.42 gives a 464x215 box.
			float scale = Math.Min(scaleX, scaleY);
			
			w=(int) ((float) _img.Width * scale);
			h=(int) ((float) _img.Height * scale);

			pictureBoxChart.Width=w;
			pictureBoxChart.Height=h;

			
			
			// Centres the box on the axis with space left, e.g. (0, (360-215)/2 = 72).
			pictureBoxChart.Location= new Point(
				Math.Max((this.Width- w) / 2 ,0),
				Math.Max((this.Height-h) / 2,0)
				);
			
			
			
		}
		#endregion

		#region Event Handlers


		private void RunControllerObj_RunCycleCompleted(object sender, EventArgs e)
		{
			
			RefreshViewDel refreshViewDel = new RefreshViewDel(RefreshView);
			// BeginInvoke queues the refresh on the main frame's UI thread and returns without
			// waiting.
			_bellatorApp.MainFrame.BeginInvoke(refreshViewDel);
		}

		
		private delegate void RefreshViewDel();


		private void RefreshView()
		{
			RefreshImage();
		}
		private void Chart_Resize(object sender, EventArgs e)
		{
			LoadChart();
		}
		#endregion
	}
}
