/*
 * Holds legend entries, each with a name, value, ID, image and image summary, and a collection
 * that indexes those entries by ID as they are added. Setting Name, Value or DQImage on an entry
 * raises the matching change event. Setting the collection's own summary raises
 * ImageToApplyChanged. Lookups by ID go through a Hashtable that the ItemAdded handler fills.
 */
using System;
using System.Collections;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.DataQualityConfiguration
{
    public class LegendDetail : BaseObject
    {
        public event EventHandler NameChanged;
        public event EventHandler ValueChanged;
        public event System.EventHandler ImageChanged;

        private string _name = "";
        private string _value = "";
        private string _ID = "";
        private System.Drawing.Image _DQImage = null;
        private ImageToApply _ImageEnum = ImageToApply.NONE;

        public LegendDetail()
        {
        }

        /// <summary>
        /// The event fires on every assignment, even when the new name equals the old one; Value
        /// and DQImage behave the same way.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set {
                _name = value;
                if (NameChanged != null) NameChanged(this, new EventArgs());
            }
        }

        public string ID
        {
            set
            {
                _ID = value; 
            }
            get
            { return _ID; }
        }

        public string Value
        {
            get { return _value; }
            set {
                _value = value;
                if (ValueChanged != null) ValueChanged(this, new EventArgs());
            }
        }

        public System.Drawing.Image DQImage
        {
            get { return _DQImage; }
            set
            {
                _DQImage = value;
                if (ImageChanged != null) ImageChanged(this, new System.EventArgs());

            }
        }

        /// <summary>
        /// Unlike Name, Value and DQImage, setting this raises no event.
        /// </summary>
        public ImageToApply ImageSummary
        {
            get { return _ImageEnum; }
            set { _ImageEnum = value; }
        }

        public override void SetData(System.Data.IDataParameterCollection IParams)
        {
            return;
        }

        public override void CopyRecord(System.Data.IDataRecord drec)
        {
        }
    }

    public class LegendDetails : CustomCollection
    {
        public event EventHandler ImageToApplyChanged;

        private Hashtable _legendDetailHash = new Hashtable();
        /// <summary>
        /// Starts at GOOD, while a single LegendDetail starts at NONE.
        /// </summary>
        private ImageToApply _ImageEnum = ImageToApply.GOOD;

        /// <summary>
        /// The ID index is filled only by this ItemAdded handler, so lookups find only items that
        /// pass through it.
        /// </summary>
        public LegendDetails()
        {
            ItemType = typeof(LegendDetail);
            ItemAdded += new System.EventHandler(LegendDetails_ItemAdded);
        }

        public new LegendDetail this[int index]
        {
            get { return (LegendDetail)base[index]; }
            set { base[index] = value; }
        }

        public new LegendDetails GetChanges()
        {
            return (LegendDetails)base.GetChanges();
        }

        /// <summary>
        /// Hashtable gives null for a missing key; a null ID makes the lookup throw, and the catch
        /// turns that into null as well.
        /// </summary>
        public LegendDetail GetLegendDetailFromID(string ID)
        {
            try
            {
                return (LegendDetail)_legendDetailHash[ID];
            }
            catch
            {
                return null;
            }
        }

        void LegendDetails_ItemAdded(object sender, EventArgs e)
        {
            LegendDetail legendDetail = sender as LegendDetail;

            // The entry is taken from the sender and keyed by its ID at the moment it is added.
            // With a duplicate ID the first entry stays, and a later change to ID does not move
            // its key.
            if (legendDetail.ID != null && !_legendDetailHash.ContainsKey(legendDetail.ID))
                _legendDetailHash.Add(legendDetail.ID, legendDetail);
        }

        /// <summary>
        /// Raises ImageToApplyChanged on every assignment, whether or not the value differs.
        /// </summary>
        public ImageToApply ImageSummaryEnum
        {
            get { return _ImageEnum; }
            set { 
                _ImageEnum = value;
                if (ImageToApplyChanged != null) ImageToApplyChanged(this, new System.EventArgs());
            }
        }
    }
}
