/*
 * Holds a named set of UI colours in a shape that XmlSerializer can read and write. Each colour
 * lives in a private string field and has two views. A Color property marked XmlIgnore converts
 * through Schemes.GetColor and Schemes.SetColor for code that paints. A string property marked
 * XmlElement passes the raw text through, so the serializer only ever handles text. ColorScheme
 * gathers a Name attribute and four colour groups into one root object, and a serializer fills
 * them all in one pass.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;

namespace Valnoria.ColorSchemes
{
    /// <summary>
    /// The colour group for the group properties view, saved under the GroupPropertiesView element
    /// of a ColorScheme. Each colour follows one pattern: a string field, a Color accessor for
    /// code, and a string accessor for XML.
    /// </summary>
    public class GroupPropertiesViewColors
    {

        /// <summary>
        /// These fields hold colours in text form and are the only state of the class. They start
        /// out null and stay null until a setter or the deserializer assigns them, so an unset
        /// colour is passed to Schemes.GetColor as null.
        /// </summary>
        private string _headerBackColor;
        private string _columnHeaderBackColor;
        private string _columnHeaderTextColor;
        private string _rowHeaderBackColor;
        private string _attributesBackColor;
        private string _propertiesBackColor;
        private string _gridLineColor;
        private string _gridRowColor;


        /// <summary>
        /// These mode colours follow the same string-backed pattern as the header and grid colours
        /// above.
        /// </summary>
        private string _defaultModeColor;
        private string _measModeColor;
        private string _ssModeColor;
        private string _scenarioModeColor;
        private string _modeTextColor;


        /// <summary>
        /// Only the field name sets these two apart from the background colours that follow; they
        /// are stored and converted in the same way.
        /// </summary>
        private string _componentBackColor;
        private string _uomBackColor;

        private string _gridBackColor;
        private string _normalBackColor;
        private string _grpPropertyBackColor;

        /// <summary>
        /// XmlIgnore keeps the Color form out of the XML, so each colour is written once, as the
        /// string from XmlHeaderBackColor.
        /// </summary>
        [XmlIgnore]
        public Color HeaderBackColor
        {
            get
            {
                // The stored text is converted on every read and never cached, so whatever string
                // the XML setter stored is parsed here. A bad string is only found when this
                // getter runs.
                return Schemes.GetColor(this._headerBackColor);
            }
            set
            {
                // The Color is turned into text when it is set. For example, HeaderBackColor =
                // Color.Red stores Schemes.SetColor(Color.Red) in the field, and
                // XmlHeaderBackColor then returns that same string for the serializer to write.
                this._headerBackColor = Schemes.SetColor(value);
            }
        }

        /// <summary>
        /// This is the serializer's path to the field. Its ElementName fixes the XML tag, so
        /// renaming the property does not change the file format, but changing ElementName breaks
        /// loading of saved schemes.
        /// </summary>
        [XmlElement(ElementName = "HeaderBackColor")]
        public string XmlHeaderBackColor
        {
            get
            {
                return this._headerBackColor;
            }
            set
            {
                // The string is stored unchecked and unconverted, so a value that is loaded and
                // then saved again goes back out exactly as it was read.
                this._headerBackColor = value;
            }
        }

        [XmlIgnore]
        public Color ColumnHeaderBackColor
        {
            get
            {
                return Schemes.GetColor(this._columnHeaderBackColor);
            }
            set
            {
                this._columnHeaderBackColor = Schemes.SetColor(value);
            }
        }

        [XmlElement(ElementName = "ColumnHeaderBackColor")]
        public string XmlColumnHeaderBackColor
        {
            get
            {
                return this._columnHeaderBackColor;
            }
            set
            {
                this._columnHeaderBackColor = value;
            }
        }


        /// <summary>
        /// This is a text colour, unlike its background neighbours, but it is handled in the same
        /// way.
        /// </summary>
        [XmlIgnore]
        public Color ColumnHeaderTextColor
        {
            get
            {
                return Schemes.GetColor(this._columnHeaderTextColor);
            }
            set
            {
                this._columnHeaderTextColor = Schemes.SetColor(value);
            }
        }

        [XmlElement(ElementName = "ColumnHeaderTextColor")]
        public string XmlColumnHeaderTextColor
        {
            get
            {
                return this._columnHeaderTextColor;
            }
            set
            {
                this._columnHeaderTextColor = value;
            }
        }

        [XmlIgnore]
        public Color RowHeaderBackColor
        {
            get
            {
                return Schemes.GetColor(this._rowHeaderBackColor);
            }
            set
            {
                this._rowHeaderBackColor = Schemes.SetColor(value);
            }
        }

        [XmlElement(ElementName = "RowHeaderBackColor")]
        public string XmlRowHeaderBackColor
        {
            get
            {
                return this._rowHeaderBackColor;
            }
            set
            {
                this._rowHeaderBackColor = value;
            }
        }

        [XmlIgnore]
        public Color AttributesBackColor
        {
            get
            {
                return Schemes.GetColor(this._attributesBackColor);
            }
            set
            {
                this._attributesBackColor = Schemes.SetColor(value);
            }
        }

        [XmlElement(ElementName = "AttributesBackColor")]
        public string XmlAttributesBackColor
        {
            get
            {
                return this._attributesBackColor;
            }
            set
            {
                this._attributesBackColor = value;
            }
        }

        [XmlIgnore]
        public Color PropertiesBackColor
        {
            get
            {
                return Schemes.GetColor(this._propertiesBackColor);
            }
            set
            {
                this._propertiesBackColor = Schemes.SetColor(value);
            }
        }

        [XmlElement(ElementName = "PropertiesBackColor")]
        public string XmlPropertiesBackColor
        {
            get
            {
                return this._propertiesBackColor;
            }
            set
            {
                this._propertiesBackColor = value;
            }
        }

        [XmlIgnore]
        public Color GridLineColor
        {
            get
            {
                return Schemes.GetColor(this._gridLineColor);
            }
            set
            {
                this._gridLineColor = Schemes.SetColor(value);
            }
        }

        [XmlElement(ElementName = "GridLineColor")]
        public string XmlGridLineColor
        {
            get
            {
                return this._gridLineColor;
            }
            set
            {
                this._gridLineColor = value;
            }
        }

        [XmlIgnore]
        public Color GridRowColor
        {
            get
            {
                return Schemes.GetColor(this._gridRowColor);
            }
            set
            {
                this._gridRowColor = Schemes.SetColor(value);
            }
        }

        [XmlElement(ElementName = "GridRowColor")]
        public string XmlGridRowColor
        {
            get
            {
                return this._gridRowColor;
            }
            set
            {
                this._gridRowColor = value;
            }
        }

        /// <summary>
        /// From here on, each pair works like HeaderBackColor and XmlHeaderBackColor. Adding a new
        /// colour needs a field, an XmlIgnore Color property and an XmlElement string property with
        /// its own distinct element name.
        /// </summary>
        [XmlIgnore]
        public Color DefaultModeColor
        {
            get
            {
                return Schemes.GetColor(this._defaultModeColor);
            }
            set
            {
                this._defaultModeColor = Schemes.SetColor(value);
            }
        }

        [XmlElement(ElementName = "DefaultModeColor")]
        public string XmlDefaultModeColor
        {
            get
            {
                return this._defaultModeColor;
            }
            set
            {
                this._defaultModeColor = value;
            }
        }

        [XmlIgnore]
        public Color MeasModeColor
        {
            get
            {
                return Schemes.GetColor(this._measModeColor);
            }
            set
            {
                this._measModeColor = Schemes.SetColor(value);
            }
        }

        [XmlElement(ElementName = "MeasModeColor")]
        public string XmlMeasModeColor
        {
            get
            {
                return this._measModeColor;
            }
            set
            {
                this._measModeColor = value;
            }
        }

        [XmlIgnore]
        public Color SsModeColor
        {
            get
            {
                return Schemes.GetColor(this._ssModeColor);
            }
            set
            {
                this._ssModeColor = Schemes.SetColor(value);
            }
        }

        [XmlElement(ElementName = "SsModeColor")]
        public string XmlSsModeColor
        {
            get
            {
                return this._ssModeColor;
            }
            set
            {
                this._ssModeColor = value;
            }
        }

        [XmlIgnore]
        public Color ScenarioModeColor
        {
            get
            {
                return Schemes.GetColor(this._scenarioModeColor);
            }
            set
            {
                this._scenarioModeColor = Schemes.SetColor(value);
            }
        }

        [XmlElement(ElementName = "ScenarioModeColor")]
        public string XmlScenarioModeColor
        {
            get
            {
                return this._scenarioModeColor;
            }
            set
            {
                this._scenarioModeColor = value;
            }
        }

        [XmlIgnore]
        public Color ModeTextColor
        {
            get
            {
                return Schemes.GetColor(this._modeTextColor);
            }
            set
            {
                this._modeTextColor = Schemes.SetColor(value);
            }
        }

        [XmlElement(ElementName = "ModeTextColor")]
        public string XmlModeTextColor
        {
            get
            {
                return this._modeTextColor;
            }
            set
            {
                this._modeTextColor = value;
            }
        }



        [XmlIgnore]
        public Color ComponentBackColor
        {
            get
            {
                return Schemes.GetColor(this._componentBackColor);
            }
            set
            {
                this._componentBackColor = Schemes.SetColor(value);
            }
        }

        [XmlElement(ElementName = "ComponentBackColor")]
        public string XmlComponentBackColor
        {
            get
            {
                return this._componentBackColor;
            }
            set
            {
                 // As in the other XML setters, the value is stored without conversion.
                 this._componentBackColor = value;
            }
        }


        [XmlIgnore]
        public Color UomBackColor
        {
            get
            {
                return Schemes.GetColor(this._uomBackColor);
            }
            set
            {
                this._uomBackColor = Schemes.SetColor(value);
            }
        }

        [XmlElement(ElementName = "UomBackColor")]
        public string XmlUomBackColor
        {
            get
            {
                return this._uomBackColor;
            }
            set
            {
                this._uomBackColor = value;
            }
        }


        [XmlIgnore]
        public Color GridBackColor
        {
            get
            {
                return Schemes.GetColor(this._gridBackColor);
            }
            set
            {
                this._gridBackColor = Schemes.SetColor(value);
            }
        }

        [XmlElement(ElementName = "GridBackColor")]
        public string XmlGridBackColor
        {
            get
            {
                return this._gridBackColor;
            }
            set
            {
                this._gridBackColor = value;
            }
        }

        /// <summary>
        /// A Color assigned here is turned into text at once, so reading it back gives
        /// Schemes.GetColor applied to that text.
        /// </summary>
        [XmlIgnore]
        public Color NormalBackColor
        {
            get
            {
                return Schemes.GetColor(this._normalBackColor);
            }
            set
            {
                this._normalBackColor = Schemes.SetColor(value);
            }
        }

        [XmlElement(ElementName = "NormalBackColor")]
        public string XmlNormalBackColor
        {
            get
            {
                return this._normalBackColor;
            }
            set
            {
                this._normalBackColor = value;
            }
        }

        /// <summary>
        /// The Color accessor and the XML accessor below share _grpPropertyBackColor, so setting
        /// either one changes what the other returns.
        /// </summary>
        [XmlIgnore]
        public Color GrpPropertyBackColor
        {
            get
            {
                return Schemes.GetColor(this._grpPropertyBackColor);
            }
            set
            {
                this._grpPropertyBackColor = Schemes.SetColor(value);
            }
        }

        /// <summary>
        /// The property name XmlRecordedBackColor does not match its field, but the ElementName
        /// attribute alone decides the tag. This value is therefore read and written as
        /// GrpPropertyBackColor, like every other pair here.
        /// </summary>
        [XmlElement(ElementName = "GrpPropertyBackColor")]
        public string XmlRecordedBackColor
        {
            get
            {
                return this._grpPropertyBackColor;
            }
            set
            {
                this._grpPropertyBackColor = value;
            }
        }
    }

    /// <summary>
    /// The root object of one colour scheme. It maps to an element with a Name attribute and up to
    /// four child elements, one for each colour group.
    /// </summary>
    public class ColorScheme
    {
        /// <summary>
        /// The group references start out null. They are filled only through their setters or by
        /// deserialization. If a child element is missing from the XML, its property stays null, so
        /// callers reading Canvas, Search, Flags or GroupPropertiesColors must allow for null.
        /// </summary>
        private string _name;
        private CanvasColors _canvas;
        private SearchColors _search;
        private FlagAndAlertColors _flags;
        private GroupPropertiesViewColors _groupPropertiesViewColors;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create the object before it
        /// sets properties. This one leaves every field at its default.
        /// </summary>
        public ColorScheme()
        {
        }

        /// <summary>
        /// Name is written as an attribute, not a child element. Its value is stored and returned
        /// as given, and a null name is left out of the written XML.
        /// </summary>
        [XmlAttribute(DataType = "string", AttributeName = "Name")]
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }

        /// <summary>
        /// Each group property is a plain reference. The setter keeps the caller's object, not a
        /// copy, so later changes to that object show up in this scheme.
        /// </summary>
        [XmlElement(ElementName = "Canvas")]
        public CanvasColors Canvas
        {
            get
            {
                return this._canvas;
            }
            set
            {
                this._canvas = value;
            }
        }

        [XmlElement(ElementName = "Search")]
        public SearchColors Search
        {
            get
            {
                return this._search;
            }
            set
            {
                this._search = value;
            }
        }

        [XmlElement(ElementName = "Flags")]
        public FlagAndAlertColors Flags
        {
            get
            {
                return this._flags;
            }
            set
            {
                this._flags = value;
            }
        }

        /// <summary>
        /// The property name GroupPropertiesColors differs from the element name
        /// GroupPropertiesView. The XML uses the element name, which matches the comment on
        /// GroupPropertiesViewColors.
        /// </summary>
        [XmlElement(ElementName = "GroupPropertiesView")]
        public GroupPropertiesViewColors GroupPropertiesColors
        {
            get
            {
                return this._groupPropertiesViewColors;
            }
            set
            {
                this._groupPropertiesViewColors = value;
            }
        }

    }
}
