using System;
using System.Collections.Generic;


namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Collection of run sets.
	/// </summary>
	public class BELLATORRunSets : Valnoria.BusinessObjects.CustomCollection
	{	
		/// <summary>
		/// Index keyed by RunName, not by ID.
		/// </summary>
		private Dictionary<string,BELLATORRunSet> RunRecName = new Dictionary<string,BELLATORRunSet>();

		/// <summary>
		/// Constructor
		/// </summary>
		public BELLATORRunSets()
		{
			this.ItemType = typeof(BELLATORRunSet);
			this.ItemAdded += new EventHandler(BELLATORRunSets_ItemAdded);
		}

        void BELLATORRunSets_ItemAdded(object sender, EventArgs e)
        {
            BELLATORRunSet runSet = sender as BELLATORRunSet;
            // Only sets with a non-null RunName are indexed; a null RunName would make ContainsKey
            // throw.
            if(runSet.RunName !=null)
                if (!RunRecName.ContainsKey(runSet.RunName))
                    RunRecName.Add(runSet.RunName, runSet);
        }

        /// <summary>
        /// Item Indexer
        /// </summary>
        public BELLATORRunSet this[int index]
        {
            get
            {
                return (BELLATORRunSet)base[index];
            }
            set
            {
                base[index] = value;
            }
        }

       /// <summary>
       /// Returns null for a null or unknown name; a rename after adding is not re-indexed.
       /// </summary>
       public BELLATORRunSet getRunsetFromName(string RunSetName)
        {
            if (RunSetName != null)
                if (RunRecName.ContainsKey(RunSetName))
                    return this.RunRecName[RunSetName];

            return null;

        }

        /// <summary>
		/// Get changes
		/// </summary>
		/// <returns>BELLATORRunSets object</returns>
		public new BELLATORRunSets GetChanges()
		{
			// Typed wrapper around the base GetChanges.
			return (BELLATORRunSets)base.GetChanges();
		}
    }
}
