/*
 * Keeps BELLATORConstantHistMapping records in the base CustomCollection and adds a lookup from a
 * constant ID to its historian ID. The constructor sets ItemType, and the indexer and GetChanges
 * cast base results back to the typed forms.
 */
using System.Collections.Generic;

using Valnoria.BusinessObjects;
using Valnoria.Globals;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Typed collection of BELLATORConstantHistMapping records.
    /// </summary>
    public class BELLATORConstHistMappings:CustomCollection
    {
        public BELLATORConstHistMappings()
            : base()
        {
            this.ItemType = typeof(BELLATORConstantHistMapping);
        }

        public new BELLATORConstantHistMapping this[int index]
        {
            get { return (BELLATORConstantHistMapping)base[index]; }
            set { base[index] = value; }
        }

        public new BELLATORConstHistMappings GetChanges()
        {
            return (BELLATORConstHistMappings)base.GetChanges();
        }

        public string GetHistTagUIDForConstantID(string sConstantID)
        {
            string sHistUID="";

            // Linear scan that stops at the first match, so with mappings (C1,H1) then (C1,H2) a
            // call for C1 returns H1; if nothing matches, the empty string comes back.
            foreach(BELLATORConstantHistMapping ConstantHistObj in List)
            {
                if(ConstantHistObj.ConstID==sConstantID)
                {
                    sHistUID=ConstantHistObj.HistID;
                    break;
                }
            }
            return sHistUID;
        }
    }
}
