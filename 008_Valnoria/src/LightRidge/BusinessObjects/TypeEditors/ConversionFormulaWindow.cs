/*
 * Edits one formula in a dialog, either a unit-of-measure conversion formula for a history tag or
 * a user function, as chosen by LRRUCFDataStore.IsUCF when a formula is passed to the constructor.
 * The constructor copies the formula's parameters into a working list and may add a default
 * parameter. Load fills the controls and builds the syntax box, and the constant combo boxes
 * append names to the expression and add matching parameters to that list. Evaluate and OK both
 * run CalculateUpdated, which handles a single "name op value ? a : b" test itself and otherwise
 * hands the expression to the Fenvevel evaluator after swapping parameter tokens for their current
 * values. OK then writes the edited fields and the working list back to FormulaObj and to the
 * matching formula in BELLATORModel.
 */
#region<Using Directives>
using System; 
using System.Collections;
using System.Collections.Generic; 
using System.ComponentModel; 
using System.Drawing; 
using System.Diagnostics;
using System.Windows.Forms; 
using System.Collections.Specialized;
using System.Text.RegularExpressions;

using Fenvevel.Evaluator;

using Valnoria;
using Valnoria.Utils;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Globals;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.Utilities;
#endregion
namespace Valnoria.LightRidge.BusinessObjects.TypeEditors
{
	/// <summary>
	/// Load reads FormulaObj.Priority, FormulaName and Expression, so FormulaObj must be set before
	/// the form is shown, whichever constructor is used.
	/// </summary>
	public class ConversionFormulaWindow:Form
	{
		#region <Class Members>
		#region <Form Controls>
		private Label lblFormulaName;
		private Label lblFormulaDesc;
		private TextBox txtFormulaName;
		private TextBox txtFormulaDesc;
		private Label lblExpression;
		private Button btnEvaluate;
		private Button btnOK;
		private Button btnCancel;
		private Label lblFrom;
		private Label lblTo;
		/// <summary>
		/// Created and added to Controls in Load rather than in InitializeComponent, so it is null
		/// until the form has loaded; CalculateUpdated reads its text directly.
		/// </summary>
		private SyntaxTextBox synTaxBox; 
		private Label lblFromUOM;
		private Label lblToUOM;
		private Label lblResult;
		private GroupBox grpUOMs;
		private TextBox txtInterfaceVal;
		private Label lblInterfaceVal;
		private Label label1;
		private Label lblSystemConstants;
		private ComboBox cmbSystemConstant;
		private ComboBox cmbUserConstant;
		private Label lblConstant;
		private System.ComponentModel.Container components = null;
		private Label lblUOM;
		private ComboBox cmbPriorities;
		private Label label4;
		#endregion

		#region <Fields>
		/// <summary>
		/// The formula being edited; OK writes the dialog's values into it, adds it to
		/// LRRUCFDataStore.ObjForms and uses its ID to find the model's copy.
		/// </summary>
		private BELLATORFormula formulaObj;
		/// <summary>
		/// Taken from LRRUCFDataStore.IsUCF in the constructor; true selects the user-function path
		/// backed by LRRUCFDataStore, false the tag conversion path backed by
		/// BELLATORConversionFormulaDataStore, in both Load and OK.
		/// </summary>
		private bool _isUCF;		

		/// <summary>
		/// True only while Load runs, so the constant combo handlers ignore selection changes
		/// raised while their data sources are bound and do not append text to the expression.
		/// </summary>
		private bool _onLoad = false; 
		private BELLATORFormula _objForm = new BELLATORFormula();
		/// <summary>
		/// Set from the selected priority's ID by cmbPriorities_SelectedIndexChanged; OK parses it
		/// with int.Parse into FormulaObj.Priority, so it must hold an integer string by then.
		/// </summary>
		private string _formulaPriorityID=null;
		private string conversionformula = null;
		/// <summary>
		/// Working parameter list used for evaluation and assigned to FormulaObj.Params on OK; the
		/// constructor fills it, and later additions skip names already present, through
		/// HasParamNamed or a case-insensitive name check.
		/// </summary>
		private BELLATORFormulaParams _localCopyOfParams = new BELLATORFormulaParams();
		/// <summary>
		/// Bound to cmbPriorities in Load; the constructor replaces it with the child model's
		/// priorities.
		/// </summary>
		BELLATORFormulaPriorities _formulaPriorities = new BELLATORFormulaPriorities();

		#endregion
		#endregion

		#region <Constructors>
		/// <summary>
		/// Leaves FormulaObj null and IsUCF false, so the caller must set FormulaObj before the
		/// form loads.
		/// </summary>
		public ConversionFormulaWindow()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Replaces the text of each control that carries a Tag with the header string for that
			// key; it has to follow InitializeComponent, which assigns the tags.
			getControlText(this);
		}
		/// <summary>
		/// Prepares the dialog for one formula: reads the mode flag, takes the model's priorities,
		/// starts the working list from the formula's parameters and, where none counts as the
		/// default, adds a default parameter to both lists.
		/// </summary>
		public ConversionFormulaWindow(BELLATORFormula formula)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			getControlText(this);

			this.formulaObj = formula;
			this._isUCF = LRRUCFDataStore.IsUCF;

			// Priorities come from the child model and replace the empty collection the field
			// starts with.
			_formulaPriorities = BELLATORModel.ChildModel.FormulaPriorities;

			//get LocalCopy of the parameters
			BELLATORFormulaParams bellatorFormulaParams = this.FormulaObj.Params;

			// The working list starts with every existing parameter of the formula, in the same
			// order, so evaluation and the saved Params begin from the same entries.
			foreach(BELLATORFormulaParam bellatorFormulaParam in bellatorFormulaParams)
			{
				_localCopyOfParams.Add(bellatorFormulaParam);
			}
			
			lblUOM.Text=BELLATORHeaderText.GetHeaderString("SID_USE_UOM_CONSTANT");
			// The default parameter name is the name of the constant with ID "0"; when no such
			// constant exists it is an empty string.
			String defaultParamName= BELLATORModel.ChildModel.ConstantsDefined.GetConstantFromID("0")==null ? "":BELLATORModel.ChildModel.ConstantsDefined.GetConstantFromID("0").Name.ToString(SymConverter.Culture);
			lblUOM.Text = lblUOM.Text + defaultParamName + BELLATORHeaderText.GetHeaderString("SID_CONVERSION_FORMULA");
			
			//add the 'A' as a parameter to defaultly enable UOM conversions
			bool hasParamA = false;
			// A formula already counts as having its default parameter when any parameter has the
			// user-function type as its source collection, whatever its name, or when a hist-data
			// parameter already carries the default parameter's name.
			foreach(BELLATORFormulaParam bellatorFormulaParam in bellatorFormulaParams)
			{
				if(bellatorFormulaParam.SourceCollectioName == typeof(LRRUCF).ToString()
					|| (bellatorFormulaParam.SourceCollectioName == typeof(BELLATORHistData).ToString() && bellatorFormulaParam.ParamName == defaultParamName))
					hasParamA = true;                    
			}
			// When no default parameter was found, one is added only if the default name is
			// exactly "A"; any other name adds nothing here.
			if(!hasParamA)
			{
				BELLATORFormulaParam bellatorFormulaParam = new BELLATORFormulaParam();

				bellatorFormulaParam.ParamName = defaultParamName;
				if(bellatorFormulaParam.ParamName == "A")
				{
					bellatorFormulaParam.SourceOBJID = BELLATORConversionFormulaDataStore.SourceObjectID;
					bellatorFormulaParam.SourceCollectioName = typeof(BELLATORHistData).ToString();
					// Its current value is the active filter return value of the hist data for the
					// data store's source object, the same value Load shows in txtInterfaceVal for
					// tag formulas.
					bellatorFormulaParam.CurrentValue = BELLATORModel.HistDatas.GetHistDataFromHistTagUID(BELLATORConversionFormulaDataStore.SourceObjectID).ActiveFilterReturnValue;
					bellatorFormulaParam.FormulaID = this.formulaObj.ID;

					// Added to FormulaObj.Params here in the constructor as well as to the working
					// list, before the user has pressed OK.
					this.FormulaObj.Params.Add(bellatorFormulaParam);

					_localCopyOfParams.Add(bellatorFormulaParam);
				}	
			}
		}
		     
		   
		public string CalculateConverion(BELLATORFormulaParams bellatorFormulaParams,String formula)
		{
			Hashtable htFormulaParam = new Hashtable();
			foreach(BELLATORFormulaParam bellatorFormulaParam in bellatorFormulaParams)
			{
				if(!htFormulaParam.ContainsKey(bellatorFormulaParam.ParamName)) htFormulaParam.Add(bellatorFormulaParam.ParamName,bellatorFormulaParam);
			}
			
            string[] sPreSub = formula.Split('?');
            if (sPreSub.Length > 1)
            {
                string _sSubstr = sPreSub[0].ToString(SymConverter.Culture);
                string[] sOps = _sSubstr.Split('=', '>', '<');
               int _iCompGreaterthan = _sSubstr.IndexOf('>');
              int _iCompLessthan = _sSubstr.IndexOf('<');
                int _iEqual = _sSubstr.IndexOf('=');
               string _strComparator = null;
               if (_iCompGreaterthan != -1)
               {
                  _strComparator = ">";
               }
               else if (_iCompLessthan != -1)
               {
                   _strComparator = "<";
                }
               else if (_iEqual != -1)
               {
                    _strComparator = "=";
                }
                if (sOps.Length > 1)
                {
                    string _sVar = sOps[0].ToString(SymConverter.Culture).Trim();
                    string _sData = sOps[1].ToString(SymConverter.Culture).Trim();
                    string _sValue = null;

                    if (htFormulaParam.Contains(_sVar))
                    {
                        string[] _sIfTrueFalse = sPreSub[1].Split(':');
                        try
                        {
                            BELLATORFormulaParam _oFRMParam = htFormulaParam[_sVar] as BELLATORFormulaParam;
                            String _sTemp = "";
                            if (_oFRMParam.SourceCollectioName == typeof(BELLATORSiteComponentPropertyValue).ToString())
                            {

                            }


                        }
                        catch (Exception)
                        {
                        }

                    }
                }
            }

            return "";
		}
		public BELLATORFormula FormulaObj
		{
			get	{ return this.formulaObj;}
			set	{ this.formulaObj = value;}
		}
		

		public bool IsUCF
		{
			get	{ return this._isUCF;}
			set	{ this._isUCF = value;}
		}

		public string FormulaPriorityID
		{
			get { return this._formulaPriorityID; }
			set { this._formulaPriorityID = value; }
		}

		public string Conversionformula
		{
			get { return conversionformula; }
			set { conversionformula = value; }
		}
		#endregion

		#region <Methods>
		#region <Dispose Method>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion 

		#region <Windows Designer Generated Code>
		
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConversionFormulaWindow));
            this.lblFormulaName = new System.Windows.Forms.Label();
            this.lblFormulaDesc = new System.Windows.Forms.Label();
            this.txtFormulaName = new System.Windows.Forms.TextBox();
            this.txtFormulaDesc = new System.Windows.Forms.TextBox();
            this.lblExpression = new System.Windows.Forms.Label();
            this.btnEvaluate = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblFrom = new System.Windows.Forms.Label();
            this.lblTo = new System.Windows.Forms.Label();
            this.lblFromUOM = new System.Windows.Forms.Label();
            this.lblToUOM = new System.Windows.Forms.Label();
            this.lblResult = new System.Windows.Forms.Label();
            this.grpUOMs = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtInterfaceVal = new System.Windows.Forms.TextBox();
            this.lblInterfaceVal = new System.Windows.Forms.Label();
            this.cmbSystemConstant = new System.Windows.Forms.ComboBox();
            this.lblSystemConstants = new System.Windows.Forms.Label();
            this.cmbUserConstant = new System.Windows.Forms.ComboBox();
            this.lblConstant = new System.Windows.Forms.Label();
            this.lblUOM = new System.Windows.Forms.Label();
            this.cmbPriorities = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.grpUOMs.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblFormulaName
            // 
            this.lblFormulaName.Location = new System.Drawing.Point(8, 16);
            this.lblFormulaName.Name = "lblFormulaName";
            this.lblFormulaName.Size = new System.Drawing.Size(100, 23);
            this.lblFormulaName.TabIndex = 0;
            this.lblFormulaName.Tag = "SID_FORMULANAME";
            // 
            // lblFormulaDesc
            // 
            this.lblFormulaDesc.Location = new System.Drawing.Point(8, 48);
            this.lblFormulaDesc.Name = "lblFormulaDesc";
            this.lblFormulaDesc.Size = new System.Drawing.Size(112, 23);
            this.lblFormulaDesc.TabIndex = 1;
            this.lblFormulaDesc.Tag = "SID_FORMULA_DESC";
            // 
            // txtFormulaName
            // 
            this.txtFormulaName.AcceptsReturn = true;
            this.txtFormulaName.Location = new System.Drawing.Point(120, 16);
            this.txtFormulaName.Name = "txtFormulaName";
            this.txtFormulaName.Size = new System.Drawing.Size(256, 20);
            this.txtFormulaName.TabIndex = 2;
            // 
            // txtFormulaDesc
            // 
            this.txtFormulaDesc.Location = new System.Drawing.Point(120, 48);
            this.txtFormulaDesc.Name = "txtFormulaDesc";
            this.txtFormulaDesc.Size = new System.Drawing.Size(352, 20);
            this.txtFormulaDesc.TabIndex = 3;
            // 
            // lblExpression
            // 
            this.lblExpression.Location = new System.Drawing.Point(8, 184);
            this.lblExpression.Name = "lblExpression";
            this.lblExpression.Size = new System.Drawing.Size(96, 22);
            this.lblExpression.TabIndex = 4;
            this.lblExpression.Tag = "SID_EXPRESSION";
            this.lblExpression.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnEvaluate
            // 
            this.btnEvaluate.Location = new System.Drawing.Point(480, 184);
            this.btnEvaluate.Name = "btnEvaluate";
            this.btnEvaluate.Size = new System.Drawing.Size(75, 23);
            this.btnEvaluate.TabIndex = 5;
            this.btnEvaluate.Tag = "SID_EVEALUAT";
            this.btnEvaluate.Click += new System.EventHandler(this.btnEvaluate_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(400, 264);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Tag = "SID_OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(480, 264);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Tag = "SID_CANCEL";
            // 
            // lblFrom
            // 
            this.lblFrom.Location = new System.Drawing.Point(8, 24);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new System.Drawing.Size(64, 23);
            this.lblFrom.TabIndex = 8;
            this.lblFrom.Tag = "SID_FRM_UOM";
            // 
            // lblTo
            // 
            this.lblTo.Location = new System.Drawing.Point(256, 24);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(64, 23);
            this.lblTo.TabIndex = 9;
            this.lblTo.Tag = "SID_TO_UOM";
            // 
            // lblFromUOM
            // 
            this.lblFromUOM.Location = new System.Drawing.Point(120, 24);
            this.lblFromUOM.Name = "lblFromUOM";
            this.lblFromUOM.Size = new System.Drawing.Size(120, 23);
            this.lblFromUOM.TabIndex = 10;
            // 
            // lblToUOM
            // 
            this.lblToUOM.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblToUOM.Location = new System.Drawing.Point(328, 23);
            this.lblToUOM.Name = "lblToUOM";
            this.lblToUOM.Size = new System.Drawing.Size(120, 23);
            this.lblToUOM.TabIndex = 11;
            // 
            // lblResult
            // 
            this.lblResult.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblResult.Location = new System.Drawing.Point(320, 62);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(136, 24);
            this.lblResult.TabIndex = 12;
            this.lblResult.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // grpUOMs
            // 
            this.grpUOMs.Controls.Add(this.label1);
            this.grpUOMs.Controls.Add(this.txtInterfaceVal);
            this.grpUOMs.Controls.Add(this.lblInterfaceVal);
            this.grpUOMs.Controls.Add(this.lblToUOM);
            this.grpUOMs.Controls.Add(this.lblFromUOM);
            this.grpUOMs.Controls.Add(this.lblTo);
            this.grpUOMs.Controls.Add(this.lblFrom);
            this.grpUOMs.Controls.Add(this.lblResult);
            this.grpUOMs.Location = new System.Drawing.Point(8, 80);
            this.grpUOMs.Name = "grpUOMs";
            this.grpUOMs.Size = new System.Drawing.Size(472, 96);
            this.grpUOMs.TabIndex = 15;
            this.grpUOMs.TabStop = false;
            this.grpUOMs.Tag = "SID_UOM_CONVERT_PAREM";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(256, 60);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 16);
            this.label1.TabIndex = 17;
            this.label1.Tag = "SID_RESULT";
            // 
            // txtInterfaceVal
            // 
            this.txtInterfaceVal.Location = new System.Drawing.Point(112, 66);
            this.txtInterfaceVal.Name = "txtInterfaceVal";
            this.txtInterfaceVal.Size = new System.Drawing.Size(120, 20);
            this.txtInterfaceVal.TabIndex = 16;
            // 
            // lblInterfaceVal
            // 
            this.lblInterfaceVal.Location = new System.Drawing.Point(6, 62);
            this.lblInterfaceVal.Name = "lblInterfaceVal";
            this.lblInterfaceVal.Size = new System.Drawing.Size(100, 23);
            this.lblInterfaceVal.TabIndex = 15;
            this.lblInterfaceVal.Text = "Filter Return Value";
            // 
            // cmbSystemConstant
            // 
            this.cmbSystemConstant.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSystemConstant.Location = new System.Drawing.Point(128, 224);
            this.cmbSystemConstant.Name = "cmbSystemConstant";
            this.cmbSystemConstant.Size = new System.Drawing.Size(144, 21);
            this.cmbSystemConstant.TabIndex = 19;
            this.cmbSystemConstant.SelectedIndexChanged += new System.EventHandler(this.cmbSystemConstant_SelectedIndexChanged);
            // 
            // lblSystemConstants
            // 
            this.lblSystemConstants.Location = new System.Drawing.Point(8, 224);
            this.lblSystemConstants.Name = "lblSystemConstants";
            this.lblSystemConstants.Size = new System.Drawing.Size(96, 24);
            this.lblSystemConstants.TabIndex = 18;
            this.lblSystemConstants.Tag = "SID_MODEL_CONST";
            // 
            // cmbUserConstant
            // 
            this.cmbUserConstant.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUserConstant.Location = new System.Drawing.Point(408, 224);
            this.cmbUserConstant.Name = "cmbUserConstant";
            this.cmbUserConstant.Size = new System.Drawing.Size(144, 21);
            this.cmbUserConstant.TabIndex = 21;
            this.cmbUserConstant.SelectedIndexChanged += new System.EventHandler(this.cmbUserConstant_SelectedIndexChanged);
            // 
            // lblConstant
            // 
            this.lblConstant.Location = new System.Drawing.Point(288, 224);
            this.lblConstant.Name = "lblConstant";
            this.lblConstant.Size = new System.Drawing.Size(120, 24);
            this.lblConstant.TabIndex = 20;
            this.lblConstant.Tag = "SID_USER_DEFINE_CONST";
            // 
            // lblUOM
            // 
            this.lblUOM.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblUOM.Location = new System.Drawing.Point(16, 264);
            this.lblUOM.Name = "lblUOM";
            this.lblUOM.Size = new System.Drawing.Size(360, 16);
            this.lblUOM.TabIndex = 22;
            // 
            // cmbPriorities
            // 
            this.cmbPriorities.FormattingEnabled = true;
            this.cmbPriorities.Location = new System.Drawing.Point(484, 16);
            this.cmbPriorities.Name = "cmbPriorities";
            this.cmbPriorities.Size = new System.Drawing.Size(68, 21);
            this.cmbPriorities.TabIndex = 37;
            this.cmbPriorities.SelectedIndexChanged += new System.EventHandler(this.cmbPriorities_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(442, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(30, 13);
            this.label4.TabIndex = 36;
            this.label4.Tag = "SID_PRIORITY";
            this.label4.Text = "Max:";
            // 
            // ConversionFormulaWindow
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(562, 296);
            this.Controls.Add(this.cmbPriorities);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lblUOM);
            this.Controls.Add(this.cmbUserConstant);
            this.Controls.Add(this.lblConstant);
            this.Controls.Add(this.cmbSystemConstant);
            this.Controls.Add(this.lblSystemConstants);
            this.Controls.Add(this.grpUOMs);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnEvaluate);
            this.Controls.Add(this.lblExpression);
            this.Controls.Add(this.txtFormulaDesc);
            this.Controls.Add(this.txtFormulaName);
            this.Controls.Add(this.lblFormulaDesc);
            this.Controls.Add(this.lblFormulaName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConversionFormulaWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "SID_FORMULA_WND";
            this.Load += new System.EventHandler(this.ConversionFormulaWindow_Load);
            this.grpUOMs.ResumeLayout(false);
            this.grpUOMs.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion 
		#region Event Handlers
		/// <summary>
		/// Fills the controls from FormulaObj and the data store of the active mode, creates the
		/// syntax box holding the expression, and binds the priority and constant combo boxes, with
		/// _onLoad raised for the whole run.
		/// </summary>
		private void ConversionFormulaWindow_Load(object sender, System.EventArgs e)
		{
			_onLoad = true; 
			cmbPriorities.DataSource = _formulaPriorities;
			cmbPriorities.DisplayMember = "Priority";
			cmbPriorities.ValueMember = "ID";
            // Selects the priority whose ID equals FormulaObj.Priority as text; for example
            // Priority 3 selects the item with ID "3". With no match the selection stays as
            // binding left it.
            if (FormulaObj.Priority.ToString() != null && FormulaObj.Priority.ToString() != "")
            {
                foreach (BELLATORFormulaPriority bellatorFormulaPriority in _formulaPriorities)
                {
                    if (bellatorFormulaPriority.ID == FormulaObj.Priority.ToString())
                    {
                        cmbPriorities.SelectedItem = bellatorFormulaPriority;
                    }

                }
            }
			// Tag formulas take their source from BELLATORConversionFormulaDataStore, and user
			// functions from LRRUCFDataStore. System constants can only be picked for a dynamic
			// user function.
			if(!this.IsUCF)
			{

                txtFormulaName.Text = FormulaObj.FormulaName;
                txtFormulaDesc.Text = FormulaObj.FormulaDescription;               
                // txtInterfaceVal shows the tag's active filter return value; Calculate
                // substitutes this text for parameters sourced from LRRUCF.
                BELLATORHistData bellatorHistData = BELLATORModel.HistDatas.GetHistDataFromHistTagUID(BELLATORConversionFormulaDataStore.SourceObjectID);
                txtInterfaceVal.Text = bellatorHistData.ActiveFilterReturnValue;
                lblFromUOM.Text = BELLATORConversionFormulaDataStore.FromUOM;
                lblToUOM.Text = BELLATORConversionFormulaDataStore.ToUOM;             
                cmbSystemConstant.Enabled = false;
                                                
			}
			else
			{								
                txtFormulaName.Text = FormulaObj.FormulaName;
                txtFormulaDesc.Text = FormulaObj.FormulaDescription;
                this.lblInterfaceVal.Text = "Active Filter Return Value";
                lblFromUOM.Text = LRRUCFDataStore.FromUOM;
                lblToUOM.Text = LRRUCFDataStore.ToUOM;
                // The system constant list is enabled only for dynamic user functions; tag
                // formulas always disable it.
                cmbSystemConstant.Enabled = false;              
                if (LRRUCFDataStore.IsDynamic)
                    cmbSystemConstant.Enabled = true;                				
			}
			// Placed 20 pixels right of lblExpression on the same row; with lblExpression at x 8
			// and width 96, Right is 104, so the box sits at x 124, y 184.
			synTaxBox = new SyntaxTextBox();
			synTaxBox.Size = new Size(300,20);
			synTaxBox.Location = new Point(lblExpression.Right+20,lblExpression.Location.Y);
			synTaxBox.Multiline = false;
			// Separators split the text into words for highlighting; text from '[' to ']' is
			// marked red, and sqrt and the four operators are matched as whole words, ignoring
			// case.
			synTaxBox.Seperators.Add(' ');
			synTaxBox.Seperators.Add('\r');
			synTaxBox.Seperators.Add('\n');
			synTaxBox.Seperators.Add('(');
			synTaxBox.Seperators.Add(')');
			synTaxBox.Seperators.Add('.');

			synTaxBox.CaseSensitive = false;										
			synTaxBox.HighlightDescriptors.Add(new HighlightDescriptor("[","]",Color.Red, null, DescriptorType.ToCloseToken, DescriptorRecognition.StartsWith,false));
			synTaxBox.HighlightDescriptors.Add(new HighlightDescriptor("sqrt", Color.Blue, null, DescriptorType.Word, DescriptorRecognition.WholeWord,false, null));
			synTaxBox.HighlightDescriptors.Add(new HighlightDescriptor("+", Color.Blue, null, DescriptorType.Word, DescriptorRecognition.WholeWord,false, null));
			synTaxBox.HighlightDescriptors.Add(new HighlightDescriptor("-", Color.Blue, null, DescriptorType.Word, DescriptorRecognition.WholeWord,false, null));
			synTaxBox.HighlightDescriptors.Add(new HighlightDescriptor("*", Color.Blue, null, DescriptorType.Word, DescriptorRecognition.WholeWord,false, null));
			synTaxBox.HighlightDescriptors.Add(new HighlightDescriptor("/", Color.Blue, null, DescriptorType.Word, DescriptorRecognition.WholeWord,false, null));
				
			this.Controls.Add(synTaxBox);
			// The expression is assigned only after the control is added and the highlighters are
			// registered.
			synTaxBox.Text = FormulaObj.Expression;
										
			cmbSystemConstant.DisplayMember = "Name";
			cmbSystemConstant.ValueMember = "ID"; 
			// System constants always come from LRRUCFDataStore, while user constants come from
			// the store that matches the mode.
			cmbSystemConstant.DataSource = LRRUCFDataStore.BELLATORConstModel;
			if(IsUCF)
			{
				cmbUserConstant.DisplayMember = "Name";
				cmbUserConstant.ValueMember = "ID"; 
				cmbUserConstant.DataSource = LRRUCFDataStore.BELLATORConstUser;
			}
			else
			{
				cmbUserConstant.DisplayMember = "Name";
				cmbUserConstant.ValueMember = "ID"; 
				cmbUserConstant.DataSource = BELLATORConversionFormulaDataStore.BELLATORConstUser;
			}
			_onLoad = false;            
          
		}

		/// <summary>
		/// Rejects an empty name, evaluates the expression and stops on failure, so a formula is
		/// saved only when it evaluates. It then writes the fields to FormulaObj for the active
		/// mode, records it in LRRUCFDataStore.ObjForms, marks it PostCalc, updates or adds the
		/// model's entry, shows the confirmation and closes.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// A name made only of spaces counts as empty.
			if(this.txtFormulaName.Text.Trim() == "")
			{
                BELLATORMessagBox.ShowMessage("SID_NULL_FOR");
				return;
			}
            string expression = this.synTaxBox.Text;
			try
			{
				// This evaluates with the local copy of the parameters.
				// CalculateUpdated returns "Validation failed" instead of throwing for most
				// errors, so this catch sees only the exceptions that escape it.
				lblResult.Text = CalculateUpdated(this._localCopyOfParams,expression);
				// The result label already shows "Validation failed" when this branch is taken,
				// before the message appears.
				if(lblResult.Text == "Validation failed")
				{
					BELLATORMessagBox.ShowMessage("SID_INVAL_EXP");
					return;
				}
			}
			catch(Exception ex)
			{
                BELLATORMessagBox.ShowMessage("SID_INVAL_EXP");
				Debug.Assert(false,ex.Message,ex.StackTrace);
				return;
			}
			// For tag formulas, the texts of the from and to unit labels become hist-data
			// parameter names on the source object, each added only when no parameter of that name
			// exists yet.
			if(!IsUCF)
			{
				BELLATORFormulaParam bellatorFormulaParam = new BELLATORFormulaParam();

				bellatorFormulaParam.ParamName = lblFromUOM.Text;
				bellatorFormulaParam.SourceOBJID = BELLATORConversionFormulaDataStore.SourceObjectID;
				bellatorFormulaParam.SourceCollectioName = typeof(BELLATORHistData).ToString();
				bellatorFormulaParam.FormulaID = this.FormulaObj.ID;
                if(!HasParamNamed(this._localCopyOfParams, bellatorFormulaParam.ParamName))
                    this._localCopyOfParams.Add(bellatorFormulaParam);

				BELLATORFormulaParam bellatorFormulaParam2 = new BELLATORFormulaParam();

				bellatorFormulaParam2.ParamName = lblToUOM.Text;
				bellatorFormulaParam2.SourceOBJID = BELLATORConversionFormulaDataStore.SourceObjectID;
				bellatorFormulaParam2.SourceCollectioName = typeof(BELLATORHistData).ToString();
				bellatorFormulaParam2.FormulaID = this.FormulaObj.ID;
                if(!HasParamNamed(this._localCopyOfParams, bellatorFormulaParam2.ParamName))
                    this._localCopyOfParams.Add(bellatorFormulaParam2);
			
				// Params now holds the working list, the same parameters the evaluation above
				// used.
				this.FormulaObj.Params = this._localCopyOfParams;					
				this.FormulaObj.FormulaDescription = txtFormulaDesc.Text;
				this.FormulaObj.FormulaName = txtFormulaName.Text;							
				this.FormulaObj.Expression = synTaxBox.Text;
				this.FormulaObj.SourceObjectID = BELLATORConversionFormulaDataStore.SourceObjectID;
				this.FormulaObj.SourceCollectionName = typeof(BELLATORHistData).ToString();
				// FormulaPriorityID must hold an integer string here; null or non-numeric text
				// throws at this call.
				this.FormulaObj.Priority = int.Parse(this.FormulaPriorityID.ToString());
				                

			}
			else
			{
				// The user-function source object takes the new name and description, and the
				// formula points at its ID; when the source object is not an LRRUCF,
				// SourceObjectID keeps its earlier value.
				LRRUCF bellatorUCF = (LRRUCFDataStore.SourceObject as LRRUCF);
				if(bellatorUCF != null)
				{
                    bellatorUCF.FormulaName = this.txtFormulaName.Text;
                    bellatorUCF.FormulaDesc = this.txtFormulaDesc.Text;					
					this.formulaObj.SourceObjectID = bellatorUCF.ID;
				}
				
				this.FormulaObj.Params = this._localCopyOfParams;					
				this.FormulaObj.FormulaDescription = txtFormulaDesc.Text;
				this.FormulaObj.FormulaName = txtFormulaName.Text;							
				this.FormulaObj.Expression = synTaxBox.Text;
				this.FormulaObj.Priority = int.Parse(this.FormulaPriorityID.ToString());
				this.formulaObj.SourceCollectionName = typeof(LRRUCF).ToString();
			}
			// Records the edited formula in LRRUCFDataStore.ObjForms and flags it for
			// post-calculation before the model lookup.
			LRRUCFDataStore.ObjForms.Add(this.FormulaObj);
			this.FormulaObj.PostCalc = true;
			// When the lookup returns FormulaObj itself, nothing more is copied, since the edits
			// were already made on that object.
			BELLATORFormula bellatorFormula = BELLATORModel.FormulasObj.GetFormulaObjFromID(this.FormulaObj.ID);
			// A formula already in the model as another object keeps its existing entry, which
			// takes the edits. New formulas are added to the model.
			if(bellatorFormula != null && bellatorFormula != this.FormulaObj)
			{
				bellatorFormula.Params = this.FormulaObj.Params;
				bellatorFormula.FormulaDescription = this.FormulaObj.FormulaDescription;
				bellatorFormula.FormulaName = this.FormulaObj.FormulaName;
				bellatorFormula.Expression = this.FormulaObj.Expression;
				bellatorFormula.SourceObjectID = this.FormulaObj.SourceObjectID;
				bellatorFormula.SourceCollectionName = this.FormulaObj.SourceCollectionName;
				bellatorFormula.Priority = this.FormulaObj.Priority;
				bellatorFormula.PostCalc = true;
			}
			else if(bellatorFormula == null)
			{
                BELLATORModel.FormulasObj.Add(this.FormulaObj);
			}
			BELLATORMessagBox.ShowMessage("SID_FOR"); 
			this.ShowInTaskbar = false;
			this.Close();
		}
		/// <summary>
		/// Shows the result of CalculateUpdated for the current expression and working list without
		/// saving; a failure appears as "Validation failed" in lblResult rather than as a message,
		/// unless an exception escapes.
		/// </summary>
		private void btnEvaluate_Click(object sender, System.EventArgs e)
		{
			string expression = this.synTaxBox.Text;
			try
			{
				lblResult.Text = CalculateUpdated(this._localCopyOfParams,expression);
			}
			catch(Exception ex)
			{
                BELLATORMessagBox.ShowMessage("SID_INVAL_EXP");
				Debug.Assert(false,ex.Message,ex.StackTrace);
			}
		}
		#endregion

		#region <Methods>
		/// <summary>
		/// Evaluates formula against the given parameters without unit conversion. A leading "name
		/// = value ? a : b" test compares the parameter's CurrentValue as text and returns a or b
		/// unevaluated; otherwise each token naming a parameter is replaced by a value from its
		/// source and the queue is computed.
		/// </summary>
		public string Calculate(BELLATORFormulaParams bellatorFormulaParams,String formula)
		{
			Dictionary<string,BELLATORFormulaParam> htFormulaParam = new Dictionary<string,BELLATORFormulaParam>();
			foreach(BELLATORFormulaParam bellatorFormulaParam in bellatorFormulaParams)
			{
				// The first parameter with a given name wins; later ones with the same name are
				// ignored.
				if(!htFormulaParam.ContainsKey(bellatorFormulaParam.ParamName)) htFormulaParam.Add(bellatorFormulaParam.ParamName,bellatorFormulaParam);
			}
						
			string[] sPreSub = formula.Split('?');
			if(sPreSub.Length > 1)
			{
				string _sSubstr = sPreSub[0].ToString(SymConverter.Culture);
				// Only '=' is recognised as a comparison here; "A=NULL?1:0" gives variable "A" and
				// data "NULL".
				string[] sOps = _sSubstr.Split('=');
				if(sOps.Length > 1)
				{
					string _sVar = sOps[0].ToString(SymConverter.Culture).Trim();
					string _sData = sOps[1].ToString(SymConverter.Culture).Trim();
					
					if(htFormulaParam.ContainsKey(_sVar))
					{
						BELLATORFormulaParam _oFRMParam = htFormulaParam[_sVar];
						string[] _sIfTrueFalse = sPreSub[1].Split(':');
						// A null CurrentValue matches only the literal data NULL, so "A=NULL?1:0"
						// returns "1" when A has no value. A branch part without ':' makes the [1]
						// index throw out of this method when the false branch is chosen.
						if(_oFRMParam.CurrentValue == null)
						{
							if("NULL" == _sData)
							{
								return _sIfTrueFalse[0].ToString(SymConverter.Culture);
							}
							else
							{
								return _sIfTrueFalse[1].ToString(SymConverter.Culture);
							}
						}
						else if(_oFRMParam.CurrentValue == _sData)
						{
							return _sIfTrueFalse[0].ToString(SymConverter.Culture);
						}
						else
						{
							return _sIfTrueFalse[1].ToString(SymConverter.Culture);
						}					
					}
				}
			}
			
			// Without the conditional form, the whole formula is tokenised and rebuilt into a
			// second queue in which parameter tokens become values.
			Fenvevel.Evaluator.ExecutionQueue executionQueue = Fenvevel.Evaluator.Evaluator.ParseIt(formula);
			

			Fenvevel.Evaluator.ExecutionQueue executionQueue2 = new Fenvevel.Evaluator.ExecutionQueue();

			// This will change the A  UDF token into a numeric
			Fenvevel.Evaluator.ExecutionItem executionItem;
			while (executionQueue.Count > 0)
			{
				executionItem = executionQueue.Dequeue();

				switch (executionItem.ItemType)
				{
					case Fenvevel.Evaluator.ItemType.UDF:
					{
						if(htFormulaParam.ContainsKey(executionItem.ItemString))
						{
							BELLATORFormulaParam bellatorFormulaParam = htFormulaParam[executionItem.ItemString];

							string spanCurrValue = "";

							// If the paramater is hist data, then get the iterface values If it is not hist data get the current value
							if (bellatorFormulaParam.SourceCollectioName == typeof(BELLATORSiteComponentPropertyValue).ToString())
							{
								// Site component property parameters with a source read the value
								// for the parameter's ModeID from that property; a missing
								// property leaves the value empty, which becomes "0" below.
								if(bellatorFormulaParam.SourceOBJID == null || bellatorFormulaParam.SourceOBJID.Trim()=="")
								{
                                    spanCurrValue = bellatorFormulaParam.CurrentValue;
								}
								else
								{
                                    if (BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(bellatorFormulaParam.SourceOBJID) != null)
                                        spanCurrValue = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(bellatorFormulaParam.SourceOBJID).GetValueForPropertyMode(bellatorFormulaParam.ModeID);
								}
							}
							else if (bellatorFormulaParam.SourceCollectioName == typeof(BELLATORHistData).ToString())
							{
								// Hist-data parameters with a source use the tag's InterfaceValue
								// as stored, with no unit conversion.
								if(bellatorFormulaParam.SourceOBJID == null || bellatorFormulaParam.SourceOBJID.Trim()=="")
								{
                                    spanCurrValue = bellatorFormulaParam.CurrentValue;
								}
								else
								{
									BELLATORHistDatas bellatorHistDatas = BELLATORModel.HistDatas;
									BELLATORHistData bellatorHistData = bellatorHistDatas.GetHistDataFromHistTagUID(bellatorFormulaParam.SourceOBJID);
									spanCurrValue = bellatorHistData.InterfaceValue;
								}
							}
							else if(bellatorFormulaParam.SourceCollectioName == typeof(BELLATORConstant).ToString())
							{
								// Constant parameters with a source read the defined constant's
								// Value, with a null Value giving an empty string and so 0.
								if(bellatorFormulaParam.SourceOBJID == null || bellatorFormulaParam.SourceOBJID.Trim()=="")
								{
                                    spanCurrValue = bellatorFormulaParam.CurrentValue;
								}
								else
								{
									BELLATORConstants bellatorConstants = BELLATORModel.ChildModel.ConstantsDefined;
									BELLATORConstant bellatorConstant = bellatorConstants.GetConstantFromID(bellatorFormulaParam.SourceOBJID);
									spanCurrValue = (bellatorConstant.Value==null ? "" : bellatorConstant.Value.ToString(SymConverter.Culture));
								}
							}
							else if (bellatorFormulaParam.SourceCollectioName == typeof(LRRUCF).ToString())
							{
								// Parameters sourced from LRRUCF take the value typed into
								// txtInterfaceVal, or "0" when it is empty.
								spanCurrValue = (this.txtInterfaceVal.Text == "" ? "0" : this.txtInterfaceVal.Text);
							}

							// Any empty value becomes "0"; a parameter with no source and no
							// CurrentValue therefore evaluates as 0.
							if(spanCurrValue== null || spanCurrValue.Trim() == "")
								spanCurrValue = "0";
           
							double doubleTest;
							// Values that parse as double become Numeric items; anything else is
							// queued again as a UDF token whose text is the value.
							if(double.TryParse(spanCurrValue,out doubleTest))
								executionQueue2.Enqueue(new Fenvevel.Evaluator.ExecutionItem(Fenvevel.Evaluator.ItemType.Numeric,spanCurrValue));
							else
								executionQueue2.Enqueue(new Fenvevel.Evaluator.ExecutionItem(Fenvevel.Evaluator.ItemType.UDF,spanCurrValue));
						}
						else
						{
							// Tokens that name no parameter pass through unchanged.
							executionQueue2.Enqueue(executionItem);
						}

						
						break;
					}
					default:
					{
						executionQueue2.Enqueue(executionItem);
						break;
					}
				}
			}
			
			Fenvevel.Evaluator.Variant iOutputValue = Fenvevel.Evaluator.Evaluator.CalcIt(executionQueue2);

			return iOutputValue.oValue.ToString();
		}

		/// <summary>
		/// Main evaluator for Evaluate and OK. It reads the expression from synTaxBox.Text rather
		/// than from formula, so it needs Load to have run; both callers pass that same text. One
		/// comparison conditional is handled directly; otherwise it fills Evaluator.Variables and
		/// evaluates through CalculateFunctionsExpression, returning "Validation failed" when that
		/// throws.
		/// </summary>
		public string CalculateUpdated(BELLATORFormulaParams localCopyOfParams, string formula)
		{
			// The pattern matches one character from '[', '(', ')' or a word character followed by
			// ']'; in "[A]*2" it matches "A]", which the loop below trims to "A".
			Regex varRegex = new Regex("[[(\\w)]]", RegexOptions.IgnoreCase);
			string wholeFormulaStr = synTaxBox.Text;
			MatchCollection _Ple = varRegex.Matches(wholeFormulaStr);
			int iCount = 0;
			Dictionary<string, BELLATORFormulaParam> htFormulaParams = new Dictionary<string, BELLATORFormulaParam>();
			foreach (BELLATORFormulaParam bellatorFormulaParam in localCopyOfParams)
			{
				// As in Calculate, the first parameter of a name is kept and later duplicates are
				// skipped.
				if (!htFormulaParams.ContainsKey(bellatorFormulaParam.ParamName))
				{
					htFormulaParams.Add(bellatorFormulaParam.ParamName, bellatorFormulaParam);
				}
			}

			string[] sPreSub = wholeFormulaStr.Split('?');
			if (sPreSub.Length > 1)
			{
				string _sSubstr = sPreSub[0].ToString(SymConverter.Culture);
				// Splits around any comparison sign and drops empty pieces, so "A>=5?1:0" gives
				// ["A", "5"].
				string[] sOps = _sSubstr.Split(new char[] { '=', '>', '<' }, StringSplitOptions.RemoveEmptyEntries);

				int _iCompGreaterthan = _sSubstr.IndexOf('>');
				int _iCompLessthan = _sSubstr.IndexOf('<');
				int _iEqual = _sSubstr.IndexOf('=');
				string _strComparator = null;
				// '>' wins over '<' and '=' wherever it stands, so "A>=5" is tested as A > 5 and
				// "A<=5" as A < 5.
				if (_iCompGreaterthan != -1)
				{
					_strComparator = ">";
				}
				else if (_iCompLessthan != -1)
				{
					_strComparator = "<";
				}
				else if (_iEqual != -1)
				{
					_strComparator = "=";
				}
				if (sOps.Length > 1)
				{
					string _sVar = sOps[0].ToString(SymConverter.Culture).Trim();
					string _sData = sOps[1].ToString(SymConverter.Culture).Trim();

					// When the left side is not a parameter name, the conditional is not handled
					// here and the text falls through to the general evaluator below.
					if (htFormulaParams.ContainsKey(_sVar))
					{
						BELLATORFormulaParam bellatorFormulaParam = htFormulaParams[_sVar];
						// A missing ':' only matters when the false branch is chosen; then index
						// [1] throws and the catch returns "Validation failed".
						string[] _sIfTrueFalse = sPreSub[1].Split(':');
						try
						{

							// The comparisons below use the value computed here. '>' and '<'
							// convert it to a number, so a non-numeric value ends in
							// "Validation failed".
							string spanCurrValue = GetCurrentValueInUIUOM(bellatorFormulaParam);
							switch (_strComparator)
							{
								case ">":
									// Example: A with value "7" and "A>5?1:0" returns "1"; the
									// chosen branch is returned as text, neither evaluated nor
									// trimmed.
									double _iCurrentVariableValue = Convert.ToDouble(spanCurrValue, SymConverter.Culture);
									double _iCompareValue = Convert.ToDouble(_sData, SymConverter.Culture);
									if (_iCurrentVariableValue > _iCompareValue)
									{
										return _sIfTrueFalse[0].ToString(SymConverter.Culture);
									}
									else
									{
										return _sIfTrueFalse[1].ToString(SymConverter.Culture);
									}
								case "<":
									double _iCurrentValue = Convert.ToDouble(spanCurrValue, SymConverter.Culture);
									double _iComparedValue = Convert.ToDouble(_sData, SymConverter.Culture);
									if (_iCurrentValue < _iComparedValue)
									{
										return _sIfTrueFalse[0].ToString(SymConverter.Culture);
									}
									else
									{
										return _sIfTrueFalse[1].ToString(SymConverter.Culture);
									}
								// '=' compares strings exactly. For example, a value of
								// "5.0" does not equal "5". A null CurrentValue is stored back
								// into the parameter as "0", so the change outlasts this call.
								case "=":
									if (bellatorFormulaParam.CurrentValue == null)
										bellatorFormulaParam.CurrentValue = "0";
									if (spanCurrValue == _sData)
									{
										return _sIfTrueFalse[0].ToString(SymConverter.Culture);
									}
									else
									{
										return _sIfTrueFalse[1].ToString(SymConverter.Culture);
									}
							}

						}
						catch (Exception exc)
						{
							Debug.Assert(false, exc.Message, exc.StackTrace);
							return "Validation failed";
						}

					}
				}
			}
		   
			// A fresh Variables table replaces the evaluator's static one on every call, so values
			// from earlier evaluations do not carry over.
			Fenvevel.Evaluator.Evaluator.Variables = new Hashtable();
			Fenvevel.Evaluator.Evaluator.ParseIt(wholeFormulaStr);
			// For each regex match, every FormulaObj parameter of that name, not the working list,
			// adds its site component property's actual value under its name. A value that fails
			// to parse is stored as 0, and only the first entry per name is kept.
			for (int iMatch = 0; iMatch < _Ple.Count; iMatch++)
			{
				System.Text.RegularExpressions.Match _Ex = _Ple[iMatch];
				string _strParamName = _Ex.Value.TrimEnd(']');
				foreach (BELLATORFormulaParam bellatorFormulaParam in this.FormulaObj.Params)
				{
					if (bellatorFormulaParam.ParamName == _strParamName)
					{
						iCount++;
						BELLATORSiteComponentPropertyValue bellatorSiteComponentPropertyValue = BELLATORModel.PropertyValuesObj.GetPropValueBysiteCompAndModeID(bellatorFormulaParam.SourceOBJID, bellatorFormulaParam.ModeID);
						if (bellatorSiteComponentPropertyValue != null)
						{
							if (bellatorSiteComponentPropertyValue.ActualPropertyValue != null)
							{
								double iParamVarVal;
								double.TryParse(bellatorSiteComponentPropertyValue.ActualPropertyValue, out iParamVarVal);
								if (!Fenvevel.Evaluator.Evaluator.Variables.ContainsKey(bellatorFormulaParam.ParamName))
								{
									Fenvevel.Evaluator.Evaluator.Variables.Add(bellatorFormulaParam.ParamName, iParamVarVal);
								}
							}
						}
					}

				}
			}
			
			 try
		{
				// Any exception from parsing or computing, nested function arguments included, is
				// turned into "Validation failed".
				return CalculateFunctionsExpression(wholeFormulaStr, htFormulaParams);
		}
		catch (Exception exc)
		{
				Debug.Assert(false, exc.Message, exc.StackTrace);
				return "Validation failed";
		}
		}
		/// <summary>
		/// Tokenises expression, replaces each token naming a parameter with its value, and
		/// evaluates each function argument string by calling itself, so an argument that names
		/// parameters is reduced to the text of its result before the outer queue is computed.
		/// </summary>
		public string CalculateFunctionsExpression(string expression, Dictionary<string, BELLATORFormulaParam> htFormulaParam)
		{
			Fenvevel.Evaluator.ExecutionQueue executionQueue = Fenvevel.Evaluator.Evaluator.ParseIt(expression);
			Fenvevel.Evaluator.ExecutionQueue executionQueue2 = new Fenvevel.Evaluator.ExecutionQueue();

			// This will change the A  UDF token into a numeric
			Fenvevel.Evaluator.ExecutionItem executionItem;
			while (executionQueue.Count > 0)
			{
				executionItem = executionQueue.Dequeue();

				switch (executionItem.ItemType)
				{
					case Fenvevel.Evaluator.ItemType.UDF:
						{
							if (htFormulaParam.ContainsKey(executionItem.ItemString))
							{
								BELLATORFormulaParam bellatorFormulaParam = htFormulaParam[executionItem.ItemString];
								// Plain parameters take their value in the UI unit from
								// GetCurrentValueInUIUOM; PE steam parameters get theirs from
								// PESteamFunctionCalculation. Either way a numeric result becomes
								// a Numeric item and anything else a UDF token.
								if (!bellatorFormulaParam.IsPESteamParam)
								{
									string spanCurrValue = GetCurrentValueInUIUOM(bellatorFormulaParam);
									double doubleTest;
									if (Double.TryParse(spanCurrValue, out doubleTest))
										executionQueue2.Enqueue(new Fenvevel.Evaluator.ExecutionItem(Fenvevel.Evaluator.ItemType.Numeric, spanCurrValue));
									else
										executionQueue2.Enqueue(new Fenvevel.Evaluator.ExecutionItem(Fenvevel.Evaluator.ItemType.UDF, spanCurrValue));
								}
								else
								{
									string str = PESteamFunctionCalculation.CalulatePESteamFunction(bellatorFormulaParam);
									double doubleTest;
									if (Double.TryParse(str, out doubleTest))
										executionQueue2.Enqueue(new Fenvevel.Evaluator.ExecutionItem(Fenvevel.Evaluator.ItemType.Numeric, str));
									else
										executionQueue2.Enqueue(new Fenvevel.Evaluator.ExecutionItem(Fenvevel.Evaluator.ItemType.UDF, str));
								}
							}
							else
							{
								executionQueue2.Enqueue(executionItem);
							}
							break;
						}
					// Function items are not computed here; only their argument strings are
					// replaced by computed results before the item is queued.
					case Fenvevel.Evaluator.ItemType.Functions:
						{
							StringCollection strFuncParamColl = new StringCollection();
							foreach (string str in executionItem.ItemParams)
							{
								strFuncParamColl.Add(CalculateFunctionsExpression(str, htFormulaParam));
							}
							executionItem.ItemParams = strFuncParamColl;
							executionQueue2.Enqueue(executionItem);
							break;
						}
					default:
						{
							executionQueue2.Enqueue(executionItem);
							break;
						}
				}
			}

			Fenvevel.Evaluator.Variant iOutputValue = Fenvevel.Evaluator.Evaluator.CalcIt(executionQueue2);
			return iOutputValue.oValue.ToString();
			
		}
		/// <summary>
		/// Returns the parameter's value as text, converted to the tag's interface units for
		/// hist-data parameters that have a source, and "0" whenever the result is empty. PE steam
		/// parameters are not read here and get "0".
		/// </summary>
		public string GetCurrentValueInUIUOM(BELLATORFormulaParam bellatorFormulaParam)
		{
			string curValue = "";
			if (!bellatorFormulaParam.IsPESteamParam)
			{
				if (bellatorFormulaParam.SourceCollectioName.Trim() == typeof(BELLATORHistData).ToString())
				{
					if (bellatorFormulaParam.SourceOBJID == null || bellatorFormulaParam.SourceOBJID.Trim() == "")
					{
						curValue = bellatorFormulaParam.CurrentValue;
					}
					else
					{
						BELLATORHistDatas bellatorHistDatas = BELLATORModel.HistDatas;
						BELLATORHistData bellatorHistData = bellatorHistDatas.GetHistDataFromHistTagUID(bellatorFormulaParam.SourceOBJID);
						// The tag's active filter return value is converted from its model unit to
						// its interface unit, and the interface unit is stored on the parameter as
						// UIUOM as a side effect.
						string pVarCollTagUOMValue = bellatorHistData.ModelUOM;
						string pVarCollTagInterfaceUOMValue = bellatorHistData.InterfaceUnits;
						curValue = ConvertUOM(pVarCollTagUOMValue, pVarCollTagInterfaceUOMValue, bellatorHistData.ActiveFilterReturnValue);
						bellatorFormulaParam.UIUOM = pVarCollTagInterfaceUOMValue;
					}
				}
				else
				{
					curValue = bellatorFormulaParam.CurrentValue;
				}
			}

			// Covers a missing CurrentValue and a skipped conversion: a tag with only one of its
			// two units set gets "" from ConvertUOM and so "0".
			if (curValue == null || curValue.Trim() == "")
				curValue = "0";
			return curValue;
		}
		/// <summary>
		/// Converts currentValue between unit IDs. A null or empty value gives ""; equal IDs return
		/// the value unchanged without calling UOMConversionUtility; differing IDs with either one
		/// missing give "".
		/// </summary>
		public string ConvertUOM(string fromUOMID, string newUOMID, string currentValue)
		{
			string convertedValue = "";

			if (currentValue != null && currentValue != "")
			{
				if (fromUOMID == newUOMID)
				{
					convertedValue = currentValue;
				}
				else
				{
					if (fromUOMID != null && fromUOMID != "" && newUOMID != null && newUOMID != "")
					{
						convertedValue = UOMConversionUtility.ConvertUOM(fromUOMID, newUOMID, currentValue, null);
					}
				}
			}
			return convertedValue;
		}
		/// <summary>
		/// Exact, case-sensitive name match, used to keep parameter names unique in the working
		/// list.
		/// </summary>
		private bool HasParamNamed(BELLATORFormulaParams formulaParams, string paramName)
		{
			foreach(BELLATORFormulaParam formulaParam in formulaParams)
			{
				if(formulaParam.ParamName == paramName)
					return true;
			}
			return false;
		}
		private bool Validate(string input)
		{
			try
			{
				Fenvevel.Evaluator.ExecutionQueue executionQueue = Fenvevel.Evaluator.Evaluator.ParseIt(input);
				
				Fenvevel.Evaluator.ExecutionQueue executionQueue2 = new Fenvevel.Evaluator.ExecutionQueue();
				// This will change the A  UDF token into a numeric
				Fenvevel.Evaluator.ExecutionItem executionItem;

				bool bFirstTime = false;
				while (executionQueue.Count > 0)
				{
					executionItem = executionQueue.Dequeue();

					switch (executionItem.ItemType)
					{
						case Fenvevel.Evaluator.ItemType.UDF:

							if(!bFirstTime)
							{
								String sVal = (this.txtInterfaceVal.Text == "" ? "0" : this.txtInterfaceVal.Text);
								executionQueue2.Enqueue(new Fenvevel.Evaluator.ExecutionItem(Fenvevel.Evaluator.ItemType.Numeric,sVal));
								bFirstTime = true;
							}
							break;
						default:
							executionQueue2.Enqueue(executionItem);
							break;

					}
				}
				
				Fenvevel.Evaluator.Variant iOutputValue = Fenvevel.Evaluator.Evaluator.CalcIt(executionQueue2);
				lblResult.Text = iOutputValue.oValue.ToString(); 
				return true;
			}
			catch(Exception exc)
			{
				lblResult.Text = "Validation failed";
				Debug.Assert(false, exc.Message, exc.StackTrace);
				return false;
			}					
		}
		#endregion

		/// <summary>
		/// Outside Load, appends the chosen system constant's name to the expression and makes sure
		/// the working list has a parameter for it. That parameter is a hist-data parameter whose
		/// source is the hist tag mapped to the constant's ID, or an empty source when no mapping
		/// exists, in which case evaluation falls back to CurrentValue.
		/// </summary>
		private void cmbSystemConstant_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!_onLoad)
			{
				bool hasParamAlready = false;
				//check whether the selected one is already a parameter
				BELLATORConstant bellatorConstant = cmbSystemConstant.SelectedItem as BELLATORConstant;

				String strConstantID = bellatorConstant.ID==null ? "" : bellatorConstant.ID.ToString(SymConverter.Culture);

				String strSourceObjectUID = BELLATORModel.ChildModel.ConstantMappings.GetHistTagUIDForConstantID(strConstantID)==null ? "" : BELLATORModel.ChildModel.ConstantMappings.GetHistTagUIDForConstantID(strConstantID).ToString(SymConverter.Culture);

                // The name is appended at the end of the text, not at the caret.
                this.synTaxBox.Text += bellatorConstant.Name.ToString(SymConverter.Culture);

				//Get the current setted params into this local variable 
                foreach(BELLATORFormulaParam formulaParam in this.FormulaObj.Params)
                {
                    if(!HasParamNamed(this._localCopyOfParams, formulaParam.ParamName))
                        this._localCopyOfParams.Add(formulaParam);
                }

				foreach(BELLATORFormulaParam bellatorFormulaParam in this._localCopyOfParams)
				{
					// Names are compared ignoring case while the new parameter's name is stored
					// upper-cased; a constant named "Pi" becomes parameter "PI" unless "pi" or
					// "PI" already exists.
					if(bellatorFormulaParam.ParamName.ToString(SymConverter.Culture).ToUpper() == bellatorConstant.Name.ToString(SymConverter.Culture).ToUpper())
						hasParamAlready = true;
				}

				//if param is not alreay added, then add the selected param to localVariables
				if(!hasParamAlready)
				{
					BELLATORFormulaParam bellatorFormulaParam = new BELLATORFormulaParam();
					bellatorFormulaParam.ParamName = bellatorConstant.Name.ToString(SymConverter.Culture).ToUpper();
					bellatorFormulaParam.SourceOBJID = strSourceObjectUID;
					bellatorFormulaParam.SourceCollectioName = typeof(BELLATORHistData).ToString();
					bellatorFormulaParam.FormulaID = this.FormulaObj.ID;
                    this._localCopyOfParams.Add(bellatorFormulaParam);
				}
				
			}
		}
						
		/// <summary>
		/// Same flow as the system constant handler, but the parameter points at the constant
		/// itself: its source ID is the selected value, its collection is BELLATORConstant, and its
		/// CurrentValue is the constant's value as text at selection time, or "0" when the value is
		/// null.
		/// </summary>
		private void cmbUserConstant_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!_onLoad)
			{
				bool hasParamAlready = false;
				//check whether the selected one is already a parameter
				BELLATORConstant bellatorConstant = cmbUserConstant.SelectedItem as BELLATORConstant;

                this.synTaxBox.Text += bellatorConstant.Name.ToString(SymConverter.Culture);

				//Get the current setted params into this local variable 
                foreach(BELLATORFormulaParam formulaParam in this.FormulaObj.Params)
                {
                    if(!HasParamNamed(this._localCopyOfParams, formulaParam.ParamName))
                        this._localCopyOfParams.Add(formulaParam);
                }

				foreach(BELLATORFormulaParam bellatorFormulaParam in this._localCopyOfParams)
				{
					if(bellatorFormulaParam.ParamName.ToString(SymConverter.Culture).ToUpper() == bellatorConstant.Name.ToString(SymConverter.Culture).ToUpper())
						hasParamAlready = true;
				}

				//if param is not alreay added, then add the selected param to localVariables
				if(!hasParamAlready)
				{
					BELLATORFormulaParam bellatorFormulaParam = new BELLATORFormulaParam();
					bellatorFormulaParam.ParamName = bellatorConstant.Name.ToString(SymConverter.Culture).ToUpper();
					bellatorFormulaParam.SourceOBJID = cmbUserConstant.SelectedValue.ToString();
					bellatorFormulaParam.SourceCollectioName = typeof(BELLATORConstant).ToString();
					bellatorFormulaParam.CurrentValue = bellatorConstant.Value==null ? "0": bellatorConstant.Value.ToString(SymConverter.Culture);
					bellatorFormulaParam.FormulaID = this.FormulaObj.ID;
                    this._localCopyOfParams.Add(bellatorFormulaParam);
				}
			}
		}

		/// <summary>
		/// Walks the control tree depth first, replacing Text with the header string of each
		/// control's Tag; controls without a Tag keep their designer text.
		/// </summary>
		private void getControlText(Control ctl)
		{
            if (ctl.Tag != null)
            {
                ctl.Text = BELLATORHeaderText.GetHeaderString(ctl.Tag.ToString());
            }
			foreach(Control c in ctl.Controls)
			{
				getControlText(c);
			}
		}

		/// <summary>
		/// Unlike the constant handlers it does not check _onLoad, so selections made while Load
		/// binds the list also update FormulaPriorityID.
		/// </summary>
		private void cmbPriorities_SelectedIndexChanged(object sender, EventArgs e)
		{
			ComboBox cmb = sender as ComboBox;
			// A cleared selection leaves the previous FormulaPriorityID in place.
			if (cmb.SelectedItem != null)
			{
				BELLATORFormulaPriority selectedItem = cmb.SelectedItem as BELLATORFormulaPriority;
				string strSelectedID = selectedItem.ID;
				FormulaPriorityID = strSelectedID;
			}
		}
		#endregion

	}
}
