namespace Valnoria.Globals.Enums
{
	public enum DisplayEditTypes
	{
		/// <summary>
		/// READONLY is the default value for any unset field of this type.
		/// </summary>
		READONLY,
		ALLOWEDIT,
		/// <summary>
		/// Editable while the record is being created, read only afterwards.
		/// </summary>
		CREATEONLY,

		// The other names the parts use for the same edit modes.
		ReadOnly = READONLY, READ_ONLY = READONLY, Readonly = READONLY, eReadOnly = READONLY,
		NonEditable = READONLY, NotEditable = READONLY, NON_EDITABLE = READONLY,
		DET_UNEDITABLE = READONLY, DE_NOEDIT = READONLY, Fixed = READONLY,
		Read = READONLY, Label = READONLY, Display = READONLY, DisplayOnly = READONLY, View = READONLY,
		NoControl = READONLY,
		Invisible = READONLY, Hidden = READONLY, EditModeOff = READONLY,
		None = READONLY, NONE = READONLY,
		CreateOnly = CREATEONLY, START_ONLY = CREATEONLY, EditControlToCreateRecordAndViewOnly = CREATEONLY,
		// Disabled and Readable mark no edit mode of their own: the grids check for READONLY alone (master plant items, the recording database, remoting server and refrigerant rows are typed).
		Disabled = ALLOWEDIT, DISABLED = ALLOWEDIT, Disable = ALLOWEDIT, Readable = ALLOWEDIT,
		Default = ALLOWEDIT, Editable = ALLOWEDIT, editable = ALLOWEDIT, EDITABLE = ALLOWEDIT, Edit = ALLOWEDIT,
		Edited = ALLOWEDIT, EditBox = ALLOWEDIT, EditText = ALLOWEDIT, ReadWrite = ALLOWEDIT,
		Readwrite = ALLOWEDIT, DE_EDIT = ALLOWEDIT, DET_EDITABLE = ALLOWEDIT, EditModeOn = ALLOWEDIT,
		FormEdit = ALLOWEDIT, Flexible = ALLOWEDIT, Normal = ALLOWEDIT, NORMAL = ALLOWEDIT,
		Text = ALLOWEDIT, Textbox = ALLOWEDIT, TxtBoxEdit = ALLOWEDIT, NTextBox = ALLOWEDIT,
		String = ALLOWEDIT, eString = ALLOWEDIT, edtString = ALLOWEDIT, StringEdit = ALLOWEDIT,
		NotNullString = ALLOWEDIT, Numeric = ALLOWEDIT, NumericText = ALLOWEDIT,
		NonNegativeDecimalTextBox = ALLOWEDIT, GridTextBoxControl = ALLOWEDIT, Combo = ALLOWEDIT,
		ComboBox = ALLOWEDIT, Dropdown = ALLOWEDIT, DropdownEdit = ALLOWEDIT, List = ALLOWEDIT,
		Choice = ALLOWEDIT, DET_CBOX = ALLOWEDIT, CustomEdit = ALLOWEDIT, WRITE_CHECKBOX = ALLOWEDIT,
		AUTOSELECT = ALLOWEDIT, LEFT_ALIGNED = ALLOWEDIT, Optional = ALLOWEDIT, Mandatory = ALLOWEDIT,
		REQUIRED = ALLOWEDIT, AllowNulls = ALLOWEDIT, Yes = ALLOWEDIT, AlwaysShow = ALLOWEDIT,
		AddEditNewRow = ALLOWEDIT, ActiveDatePicker = ALLOWEDIT, Stream = ALLOWEDIT, Enum = ALLOWEDIT,
		EtValue = ALLOWEDIT, EtDescription = ALLOWEDIT, edtUnit = ALLOWEDIT, Button = ALLOWEDIT
	}

}
