using System;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;

using Syncfusion.Windows.Forms.Diagram;
using Syncfusion.Drawing;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.Utilities;


using Syncfusion.Windows.Forms.Diagram.Controls;
using Valnoria.LightRidge.BusinessObjects;


namespace Valnoria.Lightridge.LRRUI.Controls
{
    /// <summary>
    /// This is the customized label for the symbol display. It exposes all the properties as non-browsable to avoid any
    /// change made to the properties  of label from diagram control's property page.
    /// </summary>
    [Serializable]
    public class BELLATORLabel : Label
    {
        #region Private Variables

        /// <summary>
        /// This variable indicates whether this label is created for this label collection or inherited from base diagram.
        /// This is used while deserialization to set various property to customize the Label control as per the iGate standard.
        /// </summary>
        private bool _isCreated = false;

        /// <summary>
        /// This property can be used to store user-defined information to the label
        /// </summary>
        private object _tag = null;

        /// <summary>
        /// Color code of the label
        /// </summary>
        private ErrorCode _labelColorCode;

        [NonSerialized]
        private bool isCompare1;

        [NonSerialized]
        private bool isCompare2;

        [NonSerialized]
        private bool isRef;

        [NonSerialized]
        private bool isUOM;

        [NonSerialized]
        private bool _isParentLabel;

        /// <summary>
        /// ID of the label
        /// </summary>
        private string _id = "";

        /// <summary>
        /// Parent ID of the label, This will be used to maintain the parent child label structure
        /// </summary>
        private string _parentID = "";

        /// <summary>
        /// Holds flag indicating weather the label is a PARENT laber or not
        /// </summary>
        private bool _isParent = true;

        /// <summary>
        /// Width of the label
        /// </summary>
        private float width = 100F;

        #endregion

        #region Public Constructors

        /// <summary>
        /// Creates new instance of BELLATORLabel class.
        /// </summary>
        public BELLATORLabel()
            : base()
        {
            // Marks this label as created by this class rather than inherited from a base diagram;
            // the flag is serialized and read back as CreatedFlag.
            this._isCreated = true;

            WrapText = true;

            // New labels start hidden and read-only, so they stay off the diagram until a caller
            // shows them.
            Visible = false;

            ReadOnly = true;

            // Each label gets a fresh GUID name, so names in one collection do not collide.
            Name = Guid.NewGuid().ToString();

            FontStyle.Family = "Arial";
        }

        /// <summary>
        /// Creates a new instance of BELLATORLabel class with the specified label
        /// </summary>
        /// <param name="src">label</param>
        public BELLATORLabel(BELLATORLabel src)
            : base(src)
        {
            // A copy counts as created here too, whatever the source's flag was.
            this._isCreated = true;

            // These setters clear the other two comparison flags, so running all three leaves all
            // three false whatever order they run in.
            this.IsCompare1 = false;

            this.IsCompare2 = false;

            this.IsRefrence = false;

            this.ParentID = "";

            // The copy never keeps the parent/child role of its source: it is not a parent label,
            // has no parent ID, has no tag and has no text, so the caller must set these again.
            this.IsParent = false;

            this.Grouped = true;

            this.Tag = null;;

            this.IsUOM = false;

            // A copy gets its own GUID name instead of keeping the source's name.
            Name = Guid.NewGuid().ToString();

            this.Text = null;
        }

        /// <summary>
        /// Initialises a new instance of the Label class based on the SerializationInfo
        /// and StreamingContext supplied.
        /// </summary>
        /// <param name="info">Deserialization info.</param>
        /// <param name="context">Streaming context.</param>
        protected BELLATORLabel(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Every field read is in one try block, so a stream that lacks a key stops the reading
            // at that key. Fields after it keep their declared defaults, and the error is
            // swallowed.
            try
            {
                // These keys must match the names written in GetObjectData; renaming one on either
                // side silently drops that value on load.
                _id = info.GetString("_id");

                _isCreated = info.GetBoolean("_isCreated");

                _isParent = info.GetBoolean("_isParent");

                _isParentLabel = info.GetBoolean("_isParentLabel");

                _labelColorCode = (ErrorCode)info.GetValue("_labelColorCode", typeof(ErrorCode));

                _parentID = info.GetString("_parentID");

                isUOM = info.GetBoolean("isUOM");

                isCompare1 = info.GetBoolean("isCompare1");

                isCompare2 = info.GetBoolean("isCompare2");

                isRef = info.GetBoolean("isRef");
            }
            catch
            {
            }
        }
        #endregion

        #region Overridden Methods

        /// <summary>
        /// Creates a copy of this element
        /// </summary>
        /// <returns>Returns the copy of this element</returns>
        public override object Clone()
        {
            // Cloning goes through the copy constructor, so a clone loses its flags, text, tag and
            // parent link.
            return new BELLATORLabel(this);
        }


        /// <summary>
        /// Retrieves a SerializationInfo data to serialize a BELLATORLabel.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        protected override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Serializes the base values.
            base.GetObjectData(info, context);

            // Add the values to the serialization SerializationInfo object.
            info.AddValue("_id", this._id);
            // The five flag fields below are marked NonSerialized, but they are still written here
            // by hand. That marking only affects the default field serializer, not this custom
            // path.
            info.AddValue("_isCreated", this._isCreated);
            info.AddValue("_isParent", this._isParent);
            info.AddValue("_isParentLabel", this._isParentLabel);
            info.AddValue("_labelColorCode", this._labelColorCode);
            info.AddValue("_parentID", this._parentID);

            info.AddValue("isUOM", this.isUOM);
            info.AddValue("isCompare1", this.isCompare1);
            info.AddValue("isCompare2", this.isCompare2);
            info.AddValue("isRef", this.isRef);
        }
        #endregion

        #region BELLATORLabel Events

        /// <summary>
        /// Occurs when the user double clicks on the label on the diagram.
        /// </summary>
        public new event NodeMouseEventHandler LabelDoubleClick;

        #endregion

        #region Propeties

        [Browsable(false)]
        public string ID
        {
            get { return this._id; }
            set { this._id = value; }
        }

        [Browsable(false)]
        public string ParentID
        {
            get { return this._parentID; }
            set { this._parentID = value; }
        }

        [Browsable(true)]
        [DefaultValue(true)]
        public bool Grouped
        {
            // Grouped reads and writes _isParent, not _isParentLabel; IsParent is the one that
            // maps to _isParentLabel.
            get { return this._isParent; }
            set { this._isParent = value; }
        }

        [Browsable(false)]
        public bool CreatedFlag
        {
            get { return this._isCreated; }
        }

        [Browsable(false)]
        public object Tag
        {
            get { return this._tag; }
            set { this._tag = value; }
        }
        #endregion

        #region BELLATORLabel Propeties

        /// <summary>
        /// This hides the base Text property; callers that reach the label through the base type
        /// bypass the equality check below.
        /// </summary>
        [Browsable(true)]
        [ReadOnly(true)]
        public string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // The base setter runs only when the text actually changes.
                if (base.Text != value)
                {
                    base.Text = value;
                }
            }
        }

        [Browsable(false)]
        public new string Name
        {
            get
            {
                return base.Name;
            }

            set
            {
                base.Name = value;
            }
        }

        [Browsable(false)]
        public new float OffsetX
        {
            get
            {
                return base.OffsetX;
            }

            set
            {
                base.OffsetX = value;
            }
        }
        [Browsable(false)]
        public new float OffsetY
        {
            get
            {
                return base.OffsetY;
            }

            set
            {
                base.OffsetY = value;
            }
        }

        [Browsable(false)]
        public new Position Anchor
        {
            get
            {
                // Anchor is a second name for the base Position, so setting either one changes the
                // same value.
                return base.Position;
            }
            set
            {
                base.Position = value;
            }
        }

        [Browsable(false)]
        public new LabelPropertyBinding PropertyBinding
        {
            get
            {
                return base.PropertyBinding;
            }
            set
            {
                base.PropertyBinding = value;
            }
        }

        [Browsable(false)]
        public bool IsUOM
        {
            get
            {
                return this.isUOM; 
            }
            set 
            { 
                this.isUOM = value; 
            }
        }

        /// <summary>
        /// IsCompare1, IsCompare2 and IsRefrence are mutually exclusive. Setting any of them clears
        /// the other two first, so at most one is true at a time.
        /// </summary>
        [Browsable(false)]
        public bool IsCompare1
        {
            get 
            { 
                return this.isCompare1; 
            }
            set 
            {
                // The other flags are cleared before the assignment, so setting this one to false
                // leaves all three false.
                this.isCompare2 = false;

                this.isRef = false;


                this.isCompare1 = value; 
            }
        }

        [Browsable(false)]
        public bool IsCompare2
        {
            get 
            { 
                return this.isCompare2; 
            }
            set 
            {
                this.isCompare1 = false;

                this.isRef = false;


                this.isCompare2 = value; 
            }
        }

        [Browsable(false)]
        public bool IsRefrence
        {
            get 
            { 
                return this.isRef; 
            }
            set 
            {
                this.isCompare1 = false;

                this.isCompare2 = false;


                this.isRef = value; 
            }
        }

        [Browsable(false)]
        public bool IsParent
        {
            get { return this._isParentLabel; }
            set { this._isParentLabel = value; }
        }

        [Browsable(false)]
        public ErrorCode LabelColorCode
        {
            get { return this._labelColorCode; }
            set { this._labelColorCode = value; }
        }

        #endregion
    }

    /// <summary>
    /// Adds no behaviour over the base LabelCollection.
    /// </summary>
    public class BELLATORLabels : LabelCollection
    {
        public BELLATORLabels()
            : base()
        {
        }

        /// <summary>
        /// function which returns the id of the Parent label
        /// </summary>
        private void GetParentLabelFromID()
        {

        }

    }
}
