/*
 * Loads a chart item and its chart definitions from the database, fetches every chart's image
 * through the Excel wrapper, and lays the images out as nested panels with splitters. The
 * constructor does all the work in order: it sorts the definitions by start row and column, builds
 * one ChartImage per definition, and sizes and fills a [column][row] grid. It then fills the
 * grid's gaps with dummy entries, flattens it into _imgs in column-then-row order, and has
 * LoadCharts build the panels. Throughout, rowSpan counts grid columns and colSpan counts grid
 * rows. After Load, each RunCycleCompleted event marshals a re-fetch of the images onto the
 * MainFrame thread.
 */
using System;
using System.Drawing;
using System.Collections;

using System.ComponentModel;
using System.Windows.Forms;

using Valnoria.BusinessObjects;
using Valnoria.Utils;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	/// <summary>
	/// Holds a chart's image, its source workbook, sheet and chart name, its grid position and
	/// spans, and the PictureBox that shows it.
	/// </summary>
	internal class ChartImage
	{
		public Image img;
		public string name;
		
		public string workBookName;
		public string sheetName;
		public string chartName;
		public PictureBox pbImageContainer;
		public int startRow;
		public int startCol;
		public int rowSpan;
		public int colSpan;
		/// <summary>
		/// Dummy entries fill empty grid space: they carry no workbook or image, so RefreshImages
		/// skips them and no PictureBox is made for them.
		/// </summary>
		public bool isDummy = false;
	}

	/// <summary>
	/// Summary description for UserControlCharts.
	/// </summary>
	public class UserControlCharts : System.Windows.Forms.UserControl
	{
		#region Variables
		private System.ComponentModel.Container components = null;
		private Valnoria.LightRidge.BusinessObjects.BELLATORChartItem _chart = new Valnoria.LightRidge.BusinessObjects.BELLATORChartItem();
		private Valnoria.LightRidge.BusinessObjects.BELLATORChartDefinitions _chartDefinitions = new Valnoria.LightRidge.BusinessObjects.BELLATORChartDefinitions();
		private ArrayList _arrSplittersBound = new ArrayList();
		private System.Windows.Forms.Panel pnlMainChartItems;
		private System.Windows.Forms.Panel pnlForCharts;
		private System.Windows.Forms.Label lblDesc;
		private System.Windows.Forms.Label lblDisplayName;

		private Valnoria.LightRidge.BusinessObjects.BELLATORChartItem _chartItem = new Valnoria.LightRidge.BusinessObjects.BELLATORChartItem();
		private BELLATORApp _bellatorApp;
		private string _chartItemID;
		/// <summary>
		/// Filled first in sorted definition order, then replaced by the flattened grid including
		/// dummies.
		/// </summary>
		private ChartImage[] _imgs;
		/// <summary>
		/// Extents of the grid: the row with the largest start row plus colSpan, and the column
		/// with the largest start column plus rowSpan.
		/// </summary>
		private int _maxStartRow = 0;
		private int _maxStartCol = 0;
		private int _maxStartRowSpan = 0;
		private int _maxStartColSpan = 0;
		#endregion

		public UserControlCharts(string chartItemID)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The AppDomain must hold an BELLATORApp under "AppObject". Otherwise _bellatorApp is null and
			// the next database call throws.
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

			// Replace removes every occurrence, so "ChartItem12" becomes "12".
			if(chartItemID.IndexOf("ChartItem") != -1)
				chartItemID = chartItemID.Replace("ChartItem","");
			_chartItemID = chartItemID;
			// The id goes into the where clause with each single quote doubled by
			// EscapeSqlLiteral.
			_bellatorApp.DBManagerObj.PopulateObject(_chartItem,typeof(Valnoria.LightRidge.BusinessObjects.BELLATORChartItem)," where ID='"+EscapeSqlLiteral(_chartItemID)+"'"); 

			
			///Check MaxStartRow from Max(StartRow )  where ChartItemID = @ID
		
			int maxStartRow  = 0;
			int maxStartCol  = 0;
			Valnoria.LightRidge.BusinessObjects.BELLATORChartDefinitions objBELLATORChartDefs = new Valnoria.LightRidge.BusinessObjects.BELLATORChartDefinitions();
			_bellatorApp.DBManagerObj.PopulateCollection(objBELLATORChartDefs," where ChartItemID='"+EscapeSqlLiteral(_chartItemID)+"'",false);
		
			foreach(Valnoria.LightRidge.BusinessObjects.BELLATORChartDefinition chartDef in objBELLATORChartDefs)
			{
				if(chartDef.StartRow >maxStartRow)
					maxStartRow = chartDef.StartRow;
				if(chartDef.StartCol >maxStartCol)
					maxStartCol = chartDef.StartCol;
			}
		
			// Orders definitions by start row, then start column; definitions sharing a position
			// keep their collection order, and any with a negative StartRow or StartCol matches no
			// pair and is left out.
			for(int i  =0; i <= maxStartRow; i++)
			{

				for(int j  =0; j <= maxStartCol; j++)
				{
					foreach(Valnoria.LightRidge.BusinessObjects.BELLATORChartDefinition chartDef in objBELLATORChartDefs)
					{
						if(chartDef.StartRow  == i && chartDef.StartCol == j)
						{
							_chartDefinitions.Add(chartDef);
						}
					}
				}
			}

			// One slot per definition; a missing image throws and aborts construction of the
			// control.
			_imgs =  new ChartImage[_chartDefinitions.Count];
			int tempCtr  = 0;
            foreach (Valnoria.LightRidge.BusinessObjects.BELLATORChartDefinition chartDef in _chartDefinitions)
            {
                _imgs[tempCtr] = new ChartImage();
                Valnoria.LightRidge.BusinessObjects.BELLATORChart chart = new Valnoria.LightRidge.BusinessObjects.BELLATORChart();
                _bellatorApp.DBManagerObj.PopulateObject(chart, typeof(Valnoria.LightRidge.BusinessObjects.BELLATORChart), " where ID='" + EscapeSqlLiteral(Convert.ToString(chartDef.ChartID)) + "' and DataType='ChartData'");
                _bellatorApp.SymExcelWrapperObj.OpenWorkBook(chart.WorkBookName);
                _imgs[tempCtr].img = _bellatorApp.SymExcelWrapperObj.GetChart(chart.WorkBookName, chart.SheetName, chart.ChartName);
                if (_imgs[tempCtr].img == null)
                    throw new Exception("Could not get chart image.");

                // For example "Sales:2,1" for chart Sales at row 2, column 1.
                _imgs[tempCtr].name = chart.ChartName + ":" + chartDef.StartRow + "," + chartDef.StartCol;
                _imgs[tempCtr].startRow = chartDef.StartRow;
                _imgs[tempCtr].startCol = chartDef.StartCol;
                _imgs[tempCtr].rowSpan = chartDef.RowSpan;
                _imgs[tempCtr].colSpan = chartDef.ColSpan;
                _imgs[tempCtr].workBookName = chart.WorkBookName;
                _imgs[tempCtr].sheetName = chart.SheetName;
                _imgs[tempCtr].chartName = chart.ChartName;
                tempCtr++;
            }




			// Keeps the definition with the largest StartRow + ColSpan, and on a tie the smaller
			// StartRow. With A at row 0, ColSpan 3 and B at row 2, ColSpan 1, B is taken first
			// (sum 3), then A ties at 3 with a smaller row, leaving _maxStartRow 0 and
			// _maxStartColSpan 3. Columns use StartCol + RowSpan the same way.
			for(int i  = _chartDefinitions.Count - 1; i >= 0; i--)
			{
				Valnoria.LightRidge.BusinessObjects.BELLATORChartDefinition chartDef =_chartDefinitions[i];

				if((_maxStartRow +_maxStartColSpan) < chartDef.StartRow + chartDef.ColSpan)
				{	
					_maxStartRow  = chartDef.StartRow;
					_maxStartColSpan = chartDef.ColSpan;

				}

				if((_maxStartRow +_maxStartColSpan) == chartDef.StartRow + chartDef.ColSpan)
				{
					if(chartDef.StartRow < _maxStartRow)
					{	
						_maxStartRow  = chartDef.StartRow;
						_maxStartColSpan = chartDef.ColSpan;
					}
				}

				if((_maxStartCol +_maxStartRowSpan) < chartDef.StartCol + chartDef.RowSpan)
				{
					_maxStartCol  = chartDef.StartCol;
					_maxStartRowSpan = chartDef.RowSpan;
				}
			
				if((_maxStartCol +_maxStartRowSpan) == chartDef.StartCol + chartDef.RowSpan)
				{
					if(chartDef.StartCol < _maxStartCol)
					{	
						_maxStartCol  = chartDef.StartCol;
						_maxStartRowSpan = chartDef.RowSpan;
					}
				}
			}

			// The grid is indexed [column][row]. With no definitions both extents are 0, the grid
			// is empty, and the loops over imgTemp[0] below are skipped.
			ChartImage[][] imgTemp = new ChartImage[_maxStartCol +_maxStartRowSpan][];
			for(int j = 0; j < imgTemp.Length; j++)
			{
				imgTemp[j]  = new ChartImage[_maxStartRow + _maxStartColSpan];
			}

			// Writes each image into every cell it covers, rows startRow to startRow + colSpan - 1
			// and columns startCol to startCol + rowSpan - 1; where images overlap, the later one
			// in _imgs wins.
			for(int i = 0; i < _imgs.Length; i++)
			{
				ChartImage cimg = _imgs[i];
				for(int j = cimg.startRow; j < cimg.startRow + cimg.colSpan; j++)
				{
					for(int k  = cimg.startCol; k < cimg.startCol + cimg.rowSpan; k++)
					{
						imgTemp[k][j] = cimg;
					}
				}
			}

			// A row whose cells are all empty gets one unnamed dummy spanning every column, so it
			// becomes a single entry after flattening.
			for(int k  = 0; imgTemp.Length > 0 && k < imgTemp[0].Length; k++)
			{
				if(imgTemp[0][k] == null)
				{
					bool blankRow  = true;
					for(int j = 0; j < imgTemp.Length; j++)
					{
						if(imgTemp[j][k] != null)
							blankRow=false;
					}
					if(blankRow)
					{
						//create dummayImg by using k as starting point
						ChartImage chtImg = new ChartImage();
						chtImg.isDummy = true;
						chtImg.startRow = k;
						chtImg.startCol  =0;
						chtImg.rowSpan = imgTemp.Length;
						chtImg.colSpan = 1;
						for(int j = 0; j < imgTemp.Length; j++)
						{
							imgTemp[j][k] =  chtImg;
						}
					}
				}
			}
			

			// Every cell still empty gets its own 1 by 1 dummy named "Dummy:row,col".
			for(int k  = 0; imgTemp.Length > 0 && k < imgTemp[0].Length; k++)
			{
				for(int j = 0; j < imgTemp.Length; j++)
				{
					if(imgTemp[j][k] == null)
					{
						ChartImage chtImg = new ChartImage();
						chtImg.isDummy = true;
						chtImg.startRow = k;
						chtImg.startCol  =j;
						chtImg.name = "Dummy:"+k.ToString(SymConverter.Culture)+","+j.ToString(SymConverter.Culture);
						chtImg.rowSpan = 1;
						chtImg.colSpan = 1;
						imgTemp[j][k] = chtImg;
					}
				}
			}

			
			// Walks column by column, then row by row, adding each entry at its first cell;
			// Contains compares references, so a spanning image appears once.
			ArrayList tempArrImg  = new ArrayList();
			for(int k  = 0; k < imgTemp.Length; k++)
			{
				for(int j = 0; j < imgTemp[0].Length; j++)
				{
					if(imgTemp[k][j] != null)
					{
						if(!tempArrImg.Contains(imgTemp[k][j]))
						{
							tempArrImg.Add(imgTemp[k][j]);
						}
					}
				}
			}
			_imgs = new ChartImage[tempArrImg.Count];
			for(int i = 0; i < tempArrImg.Count; i++)
			{
				_imgs[i] = tempArrImg[i] as ChartImage;
			}


			BackColor = Color.White;
			this.Text = _chartItem.Name ;
			// _size supplies the cell width and height used by every layout step, so it is loaded
			// before LoadCharts runs.
			_bellatorApp.DBManagerObj.PopulateObject(_size,typeof(Valnoria.LightRidge.BusinessObjects.BELLATORChartItemsCellSize)," where ID='1'"); 
		
			
			// The width passed in is the designer width of pnlMainChartItems (952) and is used to
			// pad each row panel on the right.
			LoadCharts(this.pnlMainChartItems.Width);

			pnlForCharts.Controls.Add(_mainPanel);
			_mainPanel.AutoScroll = true;
			_mainPanel.Dock=DockStyle.Fill;

			lblDisplayName.Text = "Name: "+_chartItem.Name;
			lblDesc.Text = "Description: "+_chartItem.Description;
			lblDisplayName.Dock  = DockStyle.Top;
			lblDesc.Dock  = DockStyle.Top;
			pnlMainChartItems.Controls.Add(lblDesc);
			pnlMainChartItems.Controls.Add(lblDisplayName);
			AutoScroll = true;

			// Refresh events are subscribed only once the control loads; Dispose removes the
			// handler.
			this.Load +=new EventHandler(UserControlCharts_Load);
			
			
		}

		/// <summary>
		/// Doubles single quotes so the value stays inside its quoted literal, for example O'Neil
		/// becomes O''Neil; null passes through unchanged.
		/// </summary>
		private static string EscapeSqlLiteral(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}


        protected override void Dispose(bool disposing)
        {
            // A newly built delegate for the same target and method compares equal, so this
            // removes the handler added in UserControlCharts_Load.
            _bellatorApp.RunControllerObj.RunCycleCompleted -= new EventHandler(RunControllerObj_RunCycleCompleted);
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

		#region Windows Forms Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlMainChartItems = new System.Windows.Forms.Panel();
			this.pnlForCharts = new System.Windows.Forms.Panel();
			this.lblDesc = new System.Windows.Forms.Label();
			this.lblDisplayName = new System.Windows.Forms.Label();
			this.pnlMainChartItems.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlMainChartItems
			// 
			this.pnlMainChartItems.AutoScroll = true;
			this.pnlMainChartItems.Controls.Add(this.pnlForCharts);
			this.pnlMainChartItems.Controls.Add(this.lblDesc);
			this.pnlMainChartItems.Controls.Add(this.lblDisplayName);
			this.pnlMainChartItems.Location = new System.Drawing.Point(0, 0);
			this.pnlMainChartItems.Name = "pnlMainChartItems";
			this.pnlMainChartItems.Size = new System.Drawing.Size(952, 504);
			this.pnlMainChartItems.TabIndex = 0;
			// 
			// pnlForCharts
			// 
			this.pnlForCharts.AutoScroll = true;
			this.pnlForCharts.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlForCharts.Location = new System.Drawing.Point(0, 80);
			this.pnlForCharts.Name = "pnlForCharts";
			this.pnlForCharts.Size = new System.Drawing.Size(952, 424);
			this.pnlForCharts.TabIndex = 11;
			// 
			// lblDesc
			// 
			this.lblDesc.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblDesc.Location = new System.Drawing.Point(0, 40);
			this.lblDesc.Name = "lblDesc";
			this.lblDesc.Size = new System.Drawing.Size(952, 40);
			this.lblDesc.TabIndex = 10;
			// 
			// lblDisplayName
			// 
			this.lblDisplayName.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblDisplayName.Location = new System.Drawing.Point(0, 0);
			this.lblDisplayName.Name = "lblDisplayName";
			this.lblDisplayName.Size = new System.Drawing.Size(952, 40);
			this.lblDisplayName.TabIndex = 9;
			// 
			// UserControlCharts
			// 
			this.Controls.Add(this.pnlMainChartItems);
			this.Name = "UserControlCharts";
			this.Size = new System.Drawing.Size(952, 504);
			this.pnlMainChartItems.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


        private delegate void RefreshViewDel();


        /// <summary>
        /// Method to be called when the refreshing of data is done
        /// </summary>
        private void RefreshImages()
        {
            // Re-fetches each real chart's image and puts it in its PictureBox; failures are
            // logged per image and the loop continues, including for a chart whose PictureBox was
            // never created.
            foreach (ChartImage chtImg in _imgs)
            {
                try
                {
                    if (chtImg.workBookName != null)
                    {
                        chtImg.img = _bellatorApp.SymExcelWrapperObj.GetChart(chtImg.workBookName, chtImg.sheetName, chtImg.chartName);
						chtImg.pbImageContainer.Image = chtImg.img;
                    }
                }
                catch (Exception e)
                {
                    Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(UserControlCharts), e.Message, Valnoria.Utils.MessageLogger.Logger.Level.ERROR);
                }
            }
        }
        
        private Panel _mainPanel = new Panel();
        private Valnoria.LightRidge.BusinessObjects.BELLATORChartItemsCellSize _size = new Valnoria.LightRidge.BusinessObjects.BELLATORChartItemsCellSize();

		/// <summary>
		/// Builds a left-docked column panel holding every image in cimg's column whose start row
		/// lies in [cimg.startRow, cimg.startRow + currentRowColSpan), and sizes both panels to the
		/// widest of them.
		/// </summary>
		private int AddAllChartsInCurrentCol(Panel panel,int currentRowColSpan, ChartImage cimg)
		{
	
			ChartImage dummyImg = null;
			Splitter sp = new Splitter();


			Panel pnlForColumn = new Panel();
			
			int maxWidthInCurCol = 0;
			int iCurHeight = 0;
			for (int i = _imgs.Length - 1; i >= 0; i--)
			{
				ChartImage img = _imgs[i];
				if(img.startCol == cimg.startCol && img.startRow >= cimg.startRow &&(img.startRow < cimg.startRow + currentRowColSpan))
				{
					if(img.rowSpan > maxWidthInCurCol)
						maxWidthInCurCol = img.rowSpan;
				}
			}

			// Width is the largest rowSpan among those images times the cell width, for example 2
			// * 200 = 400.
			pnlForColumn.Width = maxWidthInCurCol * _size.Width;
			pnlForColumn.Name =  "PanelRowsCurrentColContainer:"+cimg.startRow+","+cimg.startCol;

			panel.Width = pnlForColumn.Width ;
			pnlForColumn.Dock = DockStyle.Left;
			sp.Dock = DockStyle.Left;

			for (int i = _imgs.Length - 1; i >= 0; i--)
			{
				ChartImage img = _imgs[i];
				if(img.startCol == cimg.startCol && img.startRow >= cimg.startRow &&(img.startRow < cimg.startRow + currentRowColSpan))
				{
					Splitter tempSplitter = new Splitter();
					tempSplitter.Dock = DockStyle.Top;
					pnlForColumn.Controls.Add(tempSplitter);
					Panel tempPanel = new Panel();
					tempPanel.Dock = DockStyle.Top;
					// A colSpan of 2 with a cell height of 150 gives 297, leaving 3 pixels for the
					// splitter.
					tempPanel.Height = img.colSpan * _size.Height - 3;//(3-splitterheight)
					iCurHeight += img.colSpan * _size.Height;

					if(!img.isDummy)
					{
						PictureBox imgContainer = new PictureBox();

						imgContainer.Image = img.img;
						img.pbImageContainer = imgContainer;
						
						imgContainer.SizeMode = PictureBoxSizeMode.StretchImage;
						tempPanel.Controls.Add(imgContainer);
						imgContainer.Dock = DockStyle.Fill;
						imgContainer.Show();
					}

			
					// Because the loop runs backwards, this ends as the matching image earliest in
					// _imgs.
					dummyImg = img;
					tempPanel.Name = "Panel:"+img.name ;
					pnlForColumn.Controls.Add(tempPanel);
				}
				panel.Controls.Add(sp);
				panel.Controls.Add(pnlForColumn);
			}
			if(dummyImg != null)
			{
				// If that image starts below cimg's row, a filler panel covers the gap, for
				// example rows 0 to 2 at height 100 give 197.
				if(dummyImg.startRow  > cimg.startRow)
				{
					Splitter tempSplitter = new Splitter();
					tempSplitter.Dock = DockStyle.Top;
					pnlForColumn.Controls.Add(tempSplitter);
					Panel tempPanel = new Panel();

					tempPanel.Name = "PanelDummyAddedAtTheTop:" + cimg.startRow.ToString(SymConverter.Culture) +","+dummyImg.startRow.ToString(SymConverter.Culture);
				
				///This is a dummy panel used when the starting row is more than 0
					tempPanel.Dock = DockStyle.Top;
					tempPanel.Height = (dummyImg.startRow - cimg.startRow) * _size.Height - 3;//(3-splitterheight);
					iCurHeight += (dummyImg.startRow - cimg.startRow) * _size.Height;
				
				
					pnlForColumn.Controls.Add(tempPanel);
				}
			}




			// Adds 3 for the splitter so callers can total row widths.
			return (maxWidthInCurCol * _size.Width)+3;
		}


		/// <summary>
		/// Builds one top-docked row panel per visited start row, going from _maxStartRow upward by
		/// the step in ctr, with one column panel per distinct column group in that row.
		/// </summary>
		private void LoadCharts(int windowWidth)
		{
			int maxColsTillNow=0;
			for(int ctr = 0, curColSpan  = 0, j = _maxStartRow;j >= 0 ;j -= ctr)
			{
				Panel panel  = null;
				bool first = true;
				int currentWidth = 0;
				///Get max height in the current row
				int currentMaxHeightInRow = 0;
				ChartImage chtImgPrevRow = null;


				for (int k = _imgs.Length - 1; k >= 0; k--)
				{
					ChartImage img  = _imgs[k];
					if(img.startRow == j)
					{
						// maxColsTillNow is not reset between rows, so a row with a taller earlier
						// row behind it can still raise the height.
						if((img.colSpan * _size.Height -3 > currentMaxHeightInRow || img.colSpan > maxColsTillNow) )
						{
							currentMaxHeightInRow = img.colSpan * _size.Height - 3;
							maxColsTillNow = img.colSpan;
						}
					}
				}


				for (int k = _imgs.Length - 1; k >= 0; k--)
				{
					ChartImage cimg = _imgs[k];

					if(cimg.startRow == j  )
					{
						// Skips an image when the entry before it in _imgs is in the same column
						// and still covers this row, so each column group is built once.
						if(k > 0 && ( cimg.startCol ==  _imgs[k - 1].startCol && cimg.startRow < _imgs[k - 1].startRow + _imgs[k - 1].colSpan))
						{
							///This ensures that one chart for each start row and start col coordinate is done
						}
						else
						{

							if(panel == null)
							{
								Splitter tempSplitter = new Splitter();
								tempSplitter.Dock = DockStyle.Top;
								_mainPanel.Controls.Add(tempSplitter);
								panel = new Panel();
								panel.Name = "PanelRow:"+j.ToString(SymConverter.Culture);
								panel.Dock = DockStyle.Top;
								panel.Height = currentMaxHeightInRow;
								_mainPanel.Controls.Add(panel);
							}

							Splitter splitter = new Splitter();
							// The first column panel fills the row and gets a right-docked
							// splitter; the rest dock left.
							if(first)
								splitter.Dock = DockStyle.Right;
							else
								splitter.Dock = DockStyle.Left;

							panel.Controls.Add(splitter);
			
							Panel tempPanel = new Panel();
							tempPanel.Width = cimg.rowSpan * _size.Width - 3;//(3- splitterwidth)
							tempPanel.Name = "PanelCol:"+cimg.name; 

							currentWidth += AddAllChartsInCurrentCol(tempPanel,maxColsTillNow,cimg);

							if(first)
							{
								tempPanel.Dock = DockStyle.Fill;
								first=false;
							}
							else
								tempPanel.Dock = DockStyle.Left;

						
							panel.Controls.Add(tempPanel);

							chtImgPrevRow = cimg;
						}
					}

						
				}

				// ctr becomes the largest colSpan among images that end exactly where the last
				// placed column starts; with no column placed, images ending at _maxStartRow are
				// used. For example, an image at row 2 with colSpan 2 ending at row 4 gives ctr 2,
				// so the next pass visits row 2.
				ctr = 0;
				for(int k = 0 ;k < j; k+=curColSpan)
				{
	
					for (int m = _imgs.Length - 1; m >= 0; m--)
					{
						ChartImage img  = _imgs[m];
						if(img.startRow == k)
						{
							if(img.colSpan > curColSpan)
							{
								curColSpan = img.colSpan;
							}
						}
					}

					for (int m = _imgs.Length - 1; m >= 0; m--)
					{
						ChartImage img  = _imgs[m];
						if(img.startRow == k && chtImgPrevRow != null)
						{
						
							if(img.startRow + img.colSpan == chtImgPrevRow.startRow)
							{
								if(img.colSpan > ctr)
								{
									ctr = img.colSpan;
								}
							}
						}
						else
						{
							if(chtImgPrevRow == null)
							{
								
								if(img.startRow == k)
								{
									if(img.startRow + img.colSpan == _maxStartRow ) 
									{
										if(img.colSpan > ctr)
										{
												ctr = img.colSpan;
										}
									}
								}
							}
						}
					}
				}


				// A step of 1 is forced at row 0 or when nothing matched, so j still falls below 0
				// and the loop ends.
				if(j==0 || ctr == 0)
					ctr = 1;


				if(chtImgPrevRow != null)
				{
					// chtImgPrevRow is set only after panel exists; when that column starts after
					// column 0, a left filler of startCol cells is added, for example 2 * 200 - 3
					// = 397.
					if(chtImgPrevRow.startCol > 0)
					{
						Splitter tempSplitter = new Splitter();
						tempSplitter.Dock = DockStyle.Left;
						panel.Controls.Add(tempSplitter);
						Panel tempPanel = new Panel();
						tempPanel.Dock = DockStyle.Left;
						tempPanel.Width = chtImgPrevRow.startCol*_size.Width-3; 

						tempPanel.Name = "PanelDummyRowStart:"+j;
						currentWidth += (chtImgPrevRow.startCol*_size.Width);
						panel.Controls.Add(tempPanel);
					}
				}

				// Pads the row on the right with the unused width, for example 952 - 700 = 252.
				if(currentWidth < windowWidth)
				{
					if(panel != null)
					{
						Panel tempPanel = new Panel();
						tempPanel.Dock = DockStyle.Right;
						tempPanel.Width = windowWidth  - currentWidth; 
						tempPanel.Name = "PanelDummyRowLast:"+j;
						panel.Controls.Add(tempPanel);
					}
				}
			}
		}

		private void UserControlCharts_Load(object sender, EventArgs e)
		{
			_bellatorApp.RunControllerObj.RunCycleCompleted += new EventHandler(RunControllerObj_RunCycleCompleted);
		}

		private void RunControllerObj_RunCycleCompleted(object sender, EventArgs e)
		{
			RefreshViewDel del = new RefreshViewDel(RefreshView);
			_bellatorApp.MainFrame.BeginInvoke(del);
		}

		private void RefreshView()
		{
			RefreshImages();
		}

	}
}
