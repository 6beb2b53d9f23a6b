/*
 * Carries one result of the script parser: logicalOperation in BELLATORScriptParser fills
 * LogicalOperation and StartIndex for each library function name it finds, while LocalVariable
 * fills only LocalVariable for each declared variable. The class is a plain holder with no checks,
 * so unset fields keep their defaults (null, 0).
 */
namespace Valnoria.LightRidge.BusinessObjects
{
    public class LogicalOperationProperties
    {
        private string logicalOperation;
        private int startIndex;
        private string localVariable;

        public LogicalOperationProperties()
        {

        }

        public string LogicalOperation
        {
            get
            {
                return logicalOperation;
            }
            set
            {
                logicalOperation = value;
            }
        }
        public int StartIndex
        {
            get
            {
                return startIndex;
            }
            set
            {
                startIndex = value;
            }
        }

        public string LocalVariable
        {
            get
            {
                return localVariable;
            }
            set
            {
                localVariable = value;
            }
        }
    }
}
