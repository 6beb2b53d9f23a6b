/*
 * Lists the editor kinds a property cell can use. There are nine base members, TEXT to NONE, with
 * values 0 to 8, and every later name is an alias equal to one of them. An alias has no number of
 * its own, so a comparison or switch sees only the nine base kinds, while Enum.Parse accepts any
 * alias name. When ToString is called on a value that has several names, it may return any one of
 * them.
 */
namespace Valnoria.Globals.Enums
{
	public enum DisplayTypes
	{
		/// <summary>
		/// TEXT is 0, so an unset DisplayTypes field reads as TEXT.
		/// </summary>
		TEXT,
		LIST,
		BOOL,
		DATETIME,
		TABLE,
		CUSTOM,
		/// <summary>
		/// A drop-down choice filled from the collection of a foreign key.
		/// </summary>
		COMBOBOX,
		/// <summary>
		/// A value of another record, shown through its foreign key.
		/// </summary>
		FOREIGNKEY,
		/// <summary>
		/// No editor of its own: the cell shows the value as its type gives it.
		/// </summary>
		NONE,

		// The other names the parts use for the same editors.
		Text = TEXT, TextBox = TEXT, TEXT_BOX = TEXT, Textbox = TEXT, TEXTBOX = TEXT,
		String = TEXT, STRING = TEXT, ptString = TEXT, StringType = TEXT, DtString = TEXT,
		Strings = TEXT, VarChar = TEXT, Char = TEXT, PlainText = TEXT,
		DisplayText = TEXT, DISPLAY_TEXT = TEXT, Label = TEXT, DTY_LABEL = TEXT, LBL_TXT_BOX = TEXT,
		/// <summary>
		/// Numeric, NUMERIC, Int, Guid and Code share TEXT's value, so once stored they cannot be
		/// told apart from plain text.
		/// </summary>
		BELLATORTextBox = TEXT, ShowInGridTextBox = TEXT, DTY_STRING = TEXT, Numeric = TEXT,
		NUMERIC = TEXT, Int = TEXT, Guid = TEXT, UniqueIDString = TEXT, Code = TEXT,
		Normal = TEXT, NormalDisplay = TEXT, NormalField = TEXT, Default = TEXT, AsIs = TEXT,
		Display = TEXT, Visible = TEXT, Show = TEXT, SHOW = TEXT, DT_SHOW = TEXT,
		Data = TEXT, Cell = TEXT, Over = TEXT, Under = TEXT, Rolled = TEXT,
		ColumnMajor = TEXT, MinimumSize = TEXT, SIDONLY = TEXT,
		List = LIST, INLIST = LIST, LookUpField = LIST, GridListType = LIST,
		EListBox = LIST, OptionSet = LIST,
		ComboBox = COMBOBOX, COMBO_BOX = COMBOBOX, CmbBox = COMBOBOX, Combo = COMBOBOX,
		ComboControl = COMBOBOX, ComboSource = COMBOBOX, ComboBoxData = COMBOBOX,
		BELLATORComboBox = COMBOBOX, Dropdown = COMBOBOX, DROPDOWN = COMBOBOX,
		DropDownList = COMBOBOX, ptComboBox = COMBOBOX, ShowInGridCombobox = COMBOBOX,
		DTY_CBOX = COMBOBOX, CodeType = COMBOBOX, FKDropDown = COMBOBOX, Hyperlink = COMBOBOX, Lookup = COMBOBOX,
		/// <summary>
		/// ForeignKey, Foreign, Lookup and Hyperlink equal COMBOBOX (6), not FOREIGNKEY; only
		/// ForeignKeyValue and the names after it map to FOREIGNKEY.
		/// </summary>
		ForeignKey = COMBOBOX, Foreign = COMBOBOX, Select = COMBOBOX, Choice = COMBOBOX, Image = COMBOBOX,
		/// <summary>
		/// ReadOnly, Bold and LongString are COMBOBOX values too, so choosing ReadOnly here selects
		/// the combo-box kind and does not make anything read only.
		/// </summary>
		ReadOnly = COMBOBOX, Bold = COMBOBOX, LongString = COMBOBOX,
		/// <summary>
		/// ForeignKeyValue is 7, the value of FOREIGNKEY.
		/// </summary>
		ForeignKeyValue = FOREIGNKEY,
		FOREIGNKEYREFERENCE = FOREIGNKEY, ReferenceValue = FOREIGNKEY, Linked = FOREIGNKEY,
		LinkEx = FOREIGNKEY,
		Bool = BOOL, Boolean = BOOL, BOOLEAN = BOOL, BooleanType = BOOL, BooleanDisplay = BOOL,
		BoolValue = BOOL, BoolField = BOOL, CheckBox = BOOL, CHECKBOX = BOOL, CHECK_BOX = BOOL,
		Checkbox = BOOL, Check = BOOL, CHECK = BOOL, DT_CHECKBOX = BOOL, DISPLAY_CHECKBOX = BOOL,
		BELLATORCheckBox = BOOL, YesNo = BOOL, DTY_YESNO = BOOL, TrueFalse = BOOL, ptBool = BOOL,
		/// <summary>
		/// RadioButton is an alias of BOOL.
		/// </summary>
		RadioButton = BOOL,
		DateTime = DATETIME, Date = DATETIME, ptDate = DATETIME, CALENDAR = DATETIME,
		Timestamp = DATETIME, TimeCtrl = DATETIME, Picker = DATETIME, DateTimePicker = DATETIME,
		DateTimeField = DATETIME, DT_DATETIME = DATETIME, AbsoluteDate = DATETIME,
		/// <summary>
		/// GridControl is the only alias for TABLE.
		/// </summary>
		GridControl = TABLE,
		Custom = CUSTOM, Control = CUSTOM, Binary = CUSTOM,
		DT_FORMULA = CUSTOM, APPOBJECT = CUSTOM, BusinessObject = CUSTOM, Object = CUSTOM,
		/// <summary>
		/// Hidden, Hide, Invisible and the other hiding names equal NONE (8).
		/// </summary>
		None = NONE, DtNone = NONE, Undefined = NONE, Hidden = NONE, Hide = NONE, HIDE = NONE,
		DT_HIDE = NONE, Invisible = NONE, HiddenControl = NONE, DONT_DISPLAY = NONE, NotShown = NONE
	}

}
