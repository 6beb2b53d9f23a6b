using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Valnoria;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.Lightridge.LRRUI.Controls
{
	/// <summary>
	/// EvvEditorControl is the actual UI used by EVVTypeEditor
	/// </summary>
	public class EvvEditorControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The list box is created with the control; the drop-down shows this list box itself, not
		/// the whole control.
		/// </summary>
		private ListBox _listbox=new ListBox();
		/// <summary>
		/// constructor for EvvEditorControl
		/// </summary>
		/// <param name="editorService">editor service that shows and closes the drop-down</param>
		public EvvEditorControl(IWindowsFormsEditorService editorService)
		{
			this.editorService = editorService;
			
			// A click on an entry closes the drop-down, which lets DropDownControl in the editor
			// return.
			_listbox.Click+=new EventHandler(_listbox_Click);
			
			InitializeComponent();
		}

		/// <summary>
		/// Dispose of any resources the component is using
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) 
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Listbox with EVV properties
		/// </summary>
		public ListBox ListBox
		{
			get
			{
				return this._listbox;
			}		
			
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

	
		private IWindowsFormsEditorService editorService;
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion
		/// <summary>
		/// _listbox_Click is called when an EVV entry is clicked;
		/// closes the drop-down
		/// </summary>
		private void _listbox_Click(object sender, EventArgs e)
		{
			this.editorService.CloseDropDown();
		}
			}
	/// <summary>
	/// EVVTypeEditor is the class used for customising EVV type editors
	/// </summary>
	public class EVVTypeEditor : System.Drawing.Design.UITypeEditor
	{
		/// <summary>
		/// The full EVV set comes from the model when the editor is created; lrrevvs collects the
		/// entries that fit the current property.
		/// </summary>
		private Valnoria.LightRidge.BusinessObjects.LRREVVs  _bellatorEvvs=Valnoria.LightRidge.BusinessObjects.BELLATORModel.ChildModel.EVVs;
		private Valnoria.LightRidge.BusinessObjects.LRREVVs lrrevvs = new Valnoria.LightRidge.BusinessObjects.LRREVVs();
		/// <summary>
		/// constructor of EVVTypeEditor
		/// </summary>
		public EVVTypeEditor()
		{	

		}
		/// <summary>
		/// context of EVVtypeediotor gives the propertytable
		/// </summary>
		/// <param name="context">context of EvvTypeEditor</param>
		public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context) 
		{
			// Works out the unit-of-measure type of the property being edited and adds every EVV
			// of that type to lrrevvs. The style is DropDown either way.
			if(context!=null)
			{
				PropertyTable propertyTable = context.Instance as PropertyTable;
				string[] arrstr = null;
				string strLkupQualifierID;
				string strFormula;
				string strUOMTypeID;

				// Treats context.Instance as a PropertyTable and finds the spec whose name matches
				// the edited property.
				foreach(Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag.PropertySpec propertySpec in propertyTable.Properties)
				{
					if(propertySpec.Name==context.PropertyDescriptor.Name)
					{
						// ObjectRef holds either "formula" or "qualifierID|formula". The split is
						// capped at two parts, so "Q1|a|b" gives qualifier "Q1" and formula "a|b".
						arrstr=propertySpec.ObjectRef.ToString().Split(new char[] {'|'},2);
						
						strLkupQualifierID="";
						strFormula="";
						strUOMTypeID="";
						if(arrstr.Length==1)
							strFormula=arrstr[0];
						else if(arrstr.Length>1)
						{
							strLkupQualifierID=arrstr[0];
							strFormula=arrstr[1];
						}
						// A qualifier, when present, sets the UOM type; otherwise the formula is
						// looked up as a site component property.
						if(strLkupQualifierID.Trim()!="")
						{
							Valnoria.LightRidge.BusinessObjects.BELLATORLookUpQualifier BELLATORLookUpQualifier=
								Valnoria.LightRidge.BusinessObjects.BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(strLkupQualifierID);
							strUOMTypeID=BELLATORLookUpQualifier.UOMTypeID;
						}
						else
						{
							IProperty iProp;
							iProp=
								Valnoria.LightRidge.BusinessObjects.BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(strFormula);
							// If no site component property matches, the formula is looked up as a
							// group property, and its property type supplies the UOM type.
							if(iProp==null)
							{
								iProp=
									Valnoria.LightRidge.BusinessObjects.BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(strFormula);
								BELLATORPropertyType bellaTorPropertyType=
									Valnoria.LightRidge.BusinessObjects.BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(iProp.GetPropertyType());
								strUOMTypeID=bellaTorPropertyType.UOMTypeID;
							}
							else
								strUOMTypeID=iProp.GetUOMType();
						}
						// The list is rebuilt for the edited property, so it holds only EVVs of its
						// UOM type; Contains keeps each EVV from appearing twice.
						lrrevvs = new Valnoria.LightRidge.BusinessObjects.LRREVVs();
						foreach(Valnoria.LightRidge.BusinessObjects.LRREVV EVV in this._bellatorEvvs)
						{
							if(EVV.UOMTypeID==strUOMTypeID && !lrrevvs.Contains(EVV))
								lrrevvs.Add(EVV);
						}
					}
				}
			}		
			return  UITypeEditorEditStyle.DropDown;	
		}
		/// <summary>
		/// called once Editstyle is returned as a dropdown 
		/// </summary>
		/// <param name="context">context is the property table</param>
		/// <param name="provider">provider is the windowsformseditorservice</param>
		/// <param name="value">value is the EVV property value</param>
		/// <returns>EVV property value</returns>
		public override object EditValue( System.ComponentModel.ITypeDescriptorContext context, 
			IServiceProvider provider,object value)
		{	
			
			
			// Without the editor service there is no drop-down, and the value passes through
			// unchanged.
			IWindowsFormsEditorService svc = (IWindowsFormsEditorService) provider.GetService(typeof(IWindowsFormsEditorService));

			if( svc != null ) 
			{	
				EvvEditorControl evveditorcontrol = new EvvEditorControl(svc);

				ListBox list=evveditorcontrol.ListBox;
				list.DataSource= lrrevvs;
				list.DisplayMember="EVV";
				list.ValueMember="ID";
				// Preselects the entry whose ID equals the current value.
				list.SelectedValue=value;
				
				// Blocks until the drop-down closes.
				svc.DropDownControl(list);
					
				// The value becomes the chosen entry's EVV text, not its ID; if nothing is
				// selected, the old value stays.
				Valnoria.LightRidge.BusinessObjects.LRREVV rrSelected=list.SelectedItem as Valnoria.LightRidge.BusinessObjects.LRREVV;
				if(rrSelected!=null)
					value=rrSelected.EVV;
			}	

			return base.EditValue (context, provider, value);
			
		}

		
	}
}
