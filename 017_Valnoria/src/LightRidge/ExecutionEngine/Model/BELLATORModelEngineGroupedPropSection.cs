/*
 * Holds an in-memory block of grouped property data: a two-dimensional Data array with Columns and
 * Rows lists, plus strings for property type, lookup qualifier, mode, orientation, direction,
 * named range, model, section and master component type. It derives from BaseObject but carries no
 * table or field attributes. Its CopyRecord and SetData bodies are empty, so it is filled only
 * through its properties.
 */
using System.Data;

using Valnoria.LightRidge.BusinessObjects;
using Valnoria.BusinessObjects;
using System.Collections;

namespace Valnoria.LightRidge.ExecutionEngine.Model
{
    ///<summary>
    /// Summary description for BELLATORModelEngineGroupedPropSection
    ///</summary>
    public class BELLATORModelEngineGroupedPropSection : BaseObject
    {
        /// <summary>
        /// Null until a caller assigns it; nothing here ties its dimensions to the counts in
        /// Columns or Rows.
        /// </summary>
        private object[,] _data;
        /// <summary>
        /// Both lists start empty rather than null, so callers can add to them at once. The setters
        /// can replace them, including with null.
        /// </summary>
        private ArrayList _columns = new ArrayList();
        private ArrayList _rows = new ArrayList();
        private string _propertyTypeID;
        private string _lookupQualifierID;
        private string _mode;
        private string _orientation;
        private string _direction;
        private string _namedRange;
        private string _modelID;
        /// <summary>
        /// Defaults to false until a caller sets it.
        /// </summary>
        private bool _useInternalSortIndex;
        private string _sectionID;
        private string _masterComponentType;

        public BELLATORModelEngineGroupedPropSection()
        {
        }

        public object[,] Data
        {
            get { return _data;  }
            set { _data = value; }
        }

        public ArrayList Columns
        {
            get { return _columns; }
            set { _columns = value; }
        }
        
        public ArrayList Rows
        {
            get { return _rows; }
            set { _rows = value; }
        }

        public string PropertyTypeID
        {
            get { return _propertyTypeID; }
            set { _propertyTypeID = value; }
        }

        public string LookupQualifierID
        {
            get { return _lookupQualifierID; }
            set { _lookupQualifierID = value; }
        }

        public string Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        public string Orientation
        {
            get { return _orientation; }
            set { _orientation = value; }
        }

        public string Direction
        {
            get { return _direction; }
            set { _direction = value; }
        }

        public string NamedRange
        {
            get { return _namedRange; }
            set { _namedRange = value; }
        }

        public string ModelID
        {
            get { return _modelID; }
            set { _modelID = value; }
        }

        public bool UseInternalSortIndex
        {
            get { return _useInternalSortIndex; }
            set { _useInternalSortIndex = value; }
        }

        public string SectionID
        {
            get { return _sectionID; }
            set { _sectionID = value; }
        }

        public string MasterComponentType
        {
            get { return _masterComponentType; }
            set { _masterComponentType = value; }
        }

        /// <summary>
        /// Reads nothing, so every property keeps its value after a load.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {

        }

        /// <summary>
        /// Writes nothing, so parameters keep their values; unlike the other records, null values
        /// are not turned into DBNull here.
        /// </summary>
        public override void SetData(IDataParameterCollection IParams)
        {
           
        }

    }
}
