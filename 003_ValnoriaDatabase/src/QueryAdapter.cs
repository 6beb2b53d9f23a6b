using Valnoria;
using Fenvevel.Utils;
using System.Data;

namespace Valnoria.Database
{
    /// <summary>
    /// QueryAdapter
    /// </summary>
    public class QueryAdapter
    {
        #region Fields
        /// <summary>
        /// Holds the SQL built once per business object type by QueryManager and cached there for
        /// later requests.
        /// </summary>
        private string _selectQuery;
        private IDbCommand _deleteCommand;
        private IDbCommand _updateCommand;
        private IDbCommand _insertCommand;
        /// <summary>
        /// This is the attribute map the commands were built from. It is passed back to
        /// QueryManager.CreateUpdateCommand because the update text depends on which columns
        /// changed.
        /// </summary>
        private QueryDictionary _queryDict;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the select query.
        /// </summary>
        /// <value>The select query.</value>
        public string SelectQuery
        {
            get { return _selectQuery; }
            set { _selectQuery = value; }
        }

        /// <summary>
        /// Gets or sets the update command.
        /// </summary>
        /// <value>The update command.</value>
        public IDbCommand UpdateCommand
        {
            // Not filled when QueryManager builds the adapter; update commands are built per call
            // through QueryManager.CreateUpdateCommand.
            get { return _updateCommand; }
            set { _updateCommand = value; }
        }

        /// <summary>
        /// Gets or sets the delete command.
        /// </summary>
        /// <value>The delete command.</value>
        public IDbCommand DeleteCommand
        {
            get { return _deleteCommand; }
            set { _deleteCommand = value; }
        }

        /// <summary>
        /// Gets or sets the insert command.
        /// </summary>
        /// <value>The insert command.</value>
        public IDbCommand InsertCommand
        {
            get { return _insertCommand; }
            set { _insertCommand = value; }
        }

        /// <summary>
        /// Gets or sets the query dict.
        /// </summary>
        /// <value>The query dict.</value>
        public QueryDictionary QueryDict
        {
            get { return _queryDict; }
            set { _queryDict = value; }
        }

        #endregion

        #region Constructor
        public QueryAdapter()
        {
        }
        #endregion
    }
}
