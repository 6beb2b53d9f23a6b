using System;
using Valnoria.BusinessObjects;
using System.Collections.Generic;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Along with the list it keeps two indexes, filled by the ItemAdded handler: formulas by ID
    /// and formulas by SourcePropertyID.
    /// </summary>
    public class LRRPESteamFormulas : CustomCollection
    {
        #region Private variable declarations
        PESteamFormulasDictionary _peFormulaDictionary = null;
        private Dictionary<string, LRRPESteamFormula> _peFormulaHash;
        #endregion

        public LRRPESteamFormulas()
        {
            this.ItemType = typeof(LRRPESteamFormula);
            _peFormulaHash = new Dictionary<string, LRRPESteamFormula>();
            _peFormulaDictionary = new PESteamFormulasDictionary();
            this.ItemAdded += new EventHandler(LRRPESteamFormulas_ItemAdded);
        }

        #region Public Methods
        /// <summary>
        /// Return the formula object at a particular index number
        /// </summary>
        /// <param name="index">Index of the required formula object</param>
        /// <returns>LRRPESteamFormula object</returns>
        public LRRPESteamFormula this[int index]
        {
            get { return (LRRPESteamFormula)base[index]; }
            set { base[index] = value; }
        }

        /// <summary>
        /// Get changes on steam formulas object since the retrieval of this instance
        /// </summary>
        /// <returns></returns>
        public LRRPESteamFormulas GetChanges()
        {
            return (LRRPESteamFormulas)base.GetChanges();
        }


        /// <summary>
        /// Return the formula object for a particular ID
        /// </summary>
        /// <param name="ID">PESteamFormula ID</param>
        /// <returns>LRRPESteamFormula object</returns>
        public LRRPESteamFormula GetFormulaObjFromID(string ID)
        {
            // Looks up in the ID index, not the list; a null ID returns null instead of throwing.
            if (ID != null && _peFormulaHash.ContainsKey(ID))
                return _peFormulaHash[ID];
            else
                return null;
        }
        #endregion

        #region Public Methods - Filtering mechanism

        /// <summary>
        ///Method to filter the steam formula records based on SoucePropertyID
        /// </summary>
        /// <param name="sSourcePropertyID">Steam source property ID</param>
        /// <returns>LRRPESteamFormulas collection object</returns>
        public LRRPESteamFormulas FilterPESteamFormulasBySourcePropertyID(string sSourcePropertyID)
        {
            List<LRRPESteamFormula> peFormulaList = null;
            // Reads the SourcePropertyID index rather than scanning the list, so a formula whose
            // SourcePropertyID changed after it was added is still found under its old key. An
            // unknown or null ID gives an empty collection.
            peFormulaList = _peFormulaDictionary.Get(sSourcePropertyID);
            LRRPESteamFormulas peFormulas = new LRRPESteamFormulas();
            if (peFormulaList != null && peFormulaList.Count > 0)
            {
                foreach (LRRPESteamFormula obj in peFormulaList)
                {
                    peFormulas.Add(obj);
                }
            }
            return peFormulas;
        }


        /// <summary>
        /// This method gives the Steam PE formula objects
        /// </summary>
        /// <param name="sSourcePropertyID">Steam source property ID</param>
        /// <param name="sSourceLookUpPropertyID">Source lookup property ID</param>
        /// <param name="sSourceLookUpQualifierID">Source lookup qualifier ID</param>
        public LRRPESteamFormulas FilterPESteamFormulasBySourcePropertyID(string sSourcePropertyID, string sSourceLookUpPropertyID, string sSourceLookUpQualifierID)
        {
            // Scans the list and treats a null field as "", so passing "" matches formulas where
            // that field is null. A null argument matches nothing, since each field is compared as
            // "" or its value.
            LRRPESteamFormulas bellatorPESteamFormulas = new LRRPESteamFormulas();

            foreach (LRRPESteamFormula obj in this)
            {
                string steamFormulaSrcPropID = (obj.SourcePropertyID == null) ? "" : obj.SourcePropertyID.ToString();
                string steamFormulaSrcLookUpPropID = (obj.SourceLookUpPropertyID == null) ? "" : obj.SourceLookUpPropertyID.ToString();
                string steamFormulaSrcLookUpQualifierID = (obj.SourceLookUpQualifierID == null) ? "" : obj.SourceLookUpQualifierID.ToString();

                if (steamFormulaSrcPropID == sSourcePropertyID
                    && steamFormulaSrcLookUpPropID == sSourceLookUpPropertyID
                    && steamFormulaSrcLookUpQualifierID == sSourceLookUpQualifierID)
                    bellatorPESteamFormulas.Add(obj);
            }
            return bellatorPESteamFormulas;
        }


        /// <summary>
        /// Filter PESteamFormula records based on source collection
        /// </summary>
        /// <param name="sSourceCollectionName">Steam Source Collection Name</param>
        /// <returns>LRRPESteamFormulas collection object</returns>
        public LRRPESteamFormulas FilterPESteamFormulasBySourceCollectionName(string sSourceCollectionName)
        {
            LRRPESteamFormulas bellatorPESteamFormulasCollection = new LRRPESteamFormulas();

            foreach (LRRPESteamFormula obj in this)
            {
                string steamFormulaSCN = (obj.SourceCollectionName == null) ? "" : obj.SourceCollectionName.ToString();
                // Clears UseExpression on every formula scanned, not just on the ones returned.
                obj.UseExpression = false;

                // Matches ignoring leading and trailing spaces; a null sSourceCollectionName
                // throws.
                if (steamFormulaSCN.Trim() == sSourceCollectionName.Trim())
                    bellatorPESteamFormulasCollection.Add(obj);
            }
            return bellatorPESteamFormulasCollection;
        }


        /// <summary>
        /// Filter the PESteamFormula records based on ModeID
        /// </summary>
        /// <param name="sModeID">Mode ID</param>
        /// <returns>LRRPESteamFormulas collection object</returns>
        public LRRPESteamFormulas FilterPESteamFormulasByModeID(string sModeID)
        {
            LRRPESteamFormulas bellatorPESteamFormulasCollection = new LRRPESteamFormulas();

            foreach (LRRPESteamFormula obj in this)
            {
                // A null ModeID is taken as "", so passing "" returns formulas with no mode.
                string steamFormulaMode = (obj.ModeID == null) ? "" : obj.ModeID.ToString();

                if (steamFormulaMode == sModeID)
                    bellatorPESteamFormulasCollection.Add(obj);
            }
            return bellatorPESteamFormulasCollection;
        }
        #endregion


        /// <summary>
        /// Exposed ClearCache method used to Clear the local cache object
        /// </summary>
        public override void ClearCache()
        {
            // Both the ID index and the SourcePropertyID index are cleared.
            base.ClearCache();
            if (_peFormulaHash != null)
                _peFormulaHash.Clear();
            if (_peFormulaDictionary != null)
                _peFormulaDictionary.Clear();
        }

        /// <summary>
        /// The added item arrives as sender. A formula whose ID is already indexed keeps the first
        /// entry, and a null or empty SourcePropertyID is not indexed by source property.
        /// </summary>
        void LRRPESteamFormulas_ItemAdded(object sender, EventArgs e)
        {
            LRRPESteamFormula bellatorPESteamFormula = sender as LRRPESteamFormula;
            if (bellatorPESteamFormula.ID != null && !_peFormulaHash.ContainsKey(bellatorPESteamFormula.ID))
                _peFormulaHash.Add(bellatorPESteamFormula.ID, bellatorPESteamFormula);
            if (bellatorPESteamFormula.SourcePropertyID != null && bellatorPESteamFormula.SourcePropertyID != string.Empty)
                _peFormulaDictionary.Add(bellatorPESteamFormula.SourcePropertyID, bellatorPESteamFormula);
        }
    }

    /// <summary>
    /// Groups formulas by SourcePropertyID; each list holds a given formula object only once.
    /// </summary>
    public class PESteamFormulasDictionary
         : Dictionary<string, List<LRRPESteamFormula>>
    {
        public PESteamFormulasDictionary() : base()
        {
        }

        /// <summary>
        /// A null formula is never stored, and for a new key no empty list is created. The
        /// two-argument Add below resolves to the base Dictionary Add because its second argument
        /// is a List.
        /// </summary>
        public void Add(string sourcePropID, LRRPESteamFormula bellatorPESteamFormula)
        {
            List<LRRPESteamFormula> modeFormulas = null;
            if (!ContainsKey(sourcePropID))
            {
                modeFormulas = new List<LRRPESteamFormula>();
                if (bellatorPESteamFormula != null && !modeFormulas.Contains(bellatorPESteamFormula))
                {
                    modeFormulas.Add(bellatorPESteamFormula);
                    this.Add(sourcePropID, modeFormulas);
                }
            }
            else
            {
                modeFormulas = this[sourcePropID];
                if (bellatorPESteamFormula != null && !modeFormulas.Contains(bellatorPESteamFormula))
                    modeFormulas.Add(bellatorPESteamFormula);
            }
        }

        /// <summary>
        /// Returns null, not an empty list, for an unknown or null key.
        /// </summary>
        public List<LRRPESteamFormula> Get(string sourcePropID)
        {
            if (sourcePropID != null && this.ContainsKey(sourcePropID))
                return this[sourcePropID];

            return null;
        }

    }
}
