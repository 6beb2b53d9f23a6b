/*
 * DQDetail holds a data-quality type with its good-point count and total as strings. Whenever an
 * item is added, DQDetails adds those counts into a dictionary per type. The type name holds the
 * good-point sum, and the type name plus "TOTAL" holds the total sum. DQDetails also keeps display
 * state that callers set: a percent table, an alert flag, an image choice, and back and fore
 * colours. ClearCache empties the sums together with the base cache.
 */
using System;
using System.Collections.Generic;
using Valnoria.BusinessObjects;
using System.Data;
using System.Collections;


namespace Valnoria.LightRidge.DataQualityConfiguration
{
    public class DQDetail : BaseObject
    {
        public DQDetail()
        { }
        private string _type;
        /// <summary>
        /// Backed by _value, declared below.
        /// </summary>
        public string GoodPoint
        {
            get
            { return _value; }
            set { _value = value; }
        }
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }
        private string _valueTotal;
        public string Total
        {
            get { return _valueTotal; }
            set { _valueTotal = value; }
        }
        private string _value;

        /// <summary>
        /// Empty: DQDetail is neither loaded from nor written to data records by these overrides,
        /// so its properties have to be set directly.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
        }

        public override void SetData(IDataParameterCollection IParams)
        {
        }
    }
    public class DQDetails : CustomCollection
    {
        private ImageToApply _ImageEnum;
        private Dictionary<string, int> _DQDetailHash = new Dictionary<string, int>();
        private Hashtable _htPercent = new Hashtable();
        private Boolean _bFlagAlert = false;
        /// <summary>
        /// These public fields are also exposed through BackColor and ForeColor. The defaults are
        /// white and black.
        /// </summary>
        public System.Drawing.Color _backColor = System.Drawing.Color.White;
        public System.Drawing.Color _foreColor = System.Drawing.Color.Black;

        public DQDetails()
        {
            ItemType = typeof(DQDetail);
            // Sums are built as items are added. The handler reads the new item from sender.
            ItemAdded += new EventHandler(DQDetails_ItemAdded);
        }
        public DQDetail this[int index]
        {
            get
            {
                return (DQDetail)InnerList[index];
            }
            set
            {
                InnerList[index] = value;
            }
        }
        public DQDetails GetChanges()
        {
            return (DQDetails)base.GetChanges();
        }

        /// <summary>
        /// Returns the live dictionary, not a copy.
        /// </summary>
        public Dictionary<string, int> GetDQDetails
        {
            get { return _DQDetailHash; }
        }
        public Hashtable Percent
        {
            get
            {
                return _htPercent;
            }
            set
            {
                _htPercent = value;
            }
        }
        public Boolean FlagAlert
        {
            get
            {
                return _bFlagAlert;
            }
            set
            {
                _bFlagAlert = value;
            }
        }
        public ImageToApply ImageSummary
        {
            get
            {
                return _ImageEnum;
            }
            set
            {
                _ImageEnum = value;
            }
        }
        public System.Drawing.Color BackColor
        {
            get
            {
                return _backColor;
            }
            set
            {
                _backColor = value;
            }
        }
        public System.Drawing.Color ForeColor
        {
            get
            {
                return _foreColor;
            }
            set
            {
                _foreColor = value;
            }
        }
        void DQDetails_ItemAdded(object sender, EventArgs e)
        {
            DQDetail oDQDetail = sender as DQDetail;

            int iGoodPoint = 0;
            int iTotal = 0;

            // Null counts are treated as "0". Text that is not an integer makes int.Parse throw
            // FormatException.
            iGoodPoint = int.Parse(oDQDetail.GoodPoint == null ? "0" : oDQDetail.GoodPoint.ToString());
            iTotal = int.Parse(oDQDetail.Total == null ? "0" : oDQDetail.Total.ToString());

            // The first item of a type creates two keys. For example, type "A" with 3 good points
            // and a total of 5 gives A=3 and ATOTAL=5. A later "A" with 2 and 4 makes them 5 and
            // 9. Items with a null Type are not counted.
            if (oDQDetail.Type != null && !_DQDetailHash.ContainsKey(oDQDetail.Type))
            {
                _DQDetailHash.Add(oDQDetail.Type, iGoodPoint);
                _DQDetailHash.Add(oDQDetail.Type.ToString() + "TOTAL", iTotal);
            }
            else if (oDQDetail.Type != null)
            {
                int iSumGoodPoint = 0;

                iSumGoodPoint = int.Parse(_DQDetailHash[oDQDetail.Type].ToString());
                iGoodPoint = iGoodPoint + iSumGoodPoint;
                _DQDetailHash[oDQDetail.Type] = iGoodPoint;

                int iSumTotal = 0;

                iSumTotal = int.Parse(_DQDetailHash[oDQDetail.Type.ToString() + "TOTAL"].ToString());
                iTotal = iTotal + iSumTotal;
                _DQDetailHash[oDQDetail.Type.ToString() + "TOTAL"] = iTotal;
            }
        }
        public override void ClearCache()
        {
            // Only the sums are cleared. Percent, FlagAlert, ImageSummary and the colours keep
            // their values.
            base.ClearCache();
            if (_DQDetailHash != null)
                _DQDetailHash.Clear();
        }

    }
}
