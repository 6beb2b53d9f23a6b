/*
 * Plain holder of six settable values, five strings and one flag, with no logic or validation, so
 * null or empty strings are stored as given.
 */
namespace Valnoria.LightRidge.ExecutionEngine.Model
{
    public class CellValueSource
    {
        private string _sourceItemID;
        private string _sourcePropValueID;
        /// <summary>
        /// Direction and Mode are free strings; nothing here limits them to a set of values.
        /// </summary>
        private string _direction;
        private string _mode;
        private string _namedRange;
        /// <summary>
        /// Defaults to false until a caller sets it.
        /// </summary>
        private bool _isOverridenValueOnly;

        public string SourceItemID
        {
            set { _sourceItemID=value; }
            get { return _sourceItemID; }
        }

        public string SourcePropertyValueID
        {
            set { _sourcePropValueID=value; }
            get { return _sourcePropValueID; }
        }

        public string Direction
        {
            set { _direction=value; }
            get { return _direction; }
        }

        public string Mode
        {
            set { _mode = value; }
            get { return _mode; }
        }

        public string NamedRange
        {
            set { _namedRange=value; }
            get { return _namedRange; }
        }

        public bool IsOverridenValueOnly
        {
            set { _isOverridenValueOnly = value; }
            get { return _isOverridenValueOnly; }
        }

    }
}
