/*
 * Keeps, for each grid family, a process-wide map from a string ID to the unit of measure the user
 * changed it to in the UI, and hands that unit back on request. AddUOM and RetrieveUOM pick one of
 * four static dictionaries by comparing the given type against fixed pairs of normal and
 * transposed grid controllers, so both layouts of a family read and write the same entries. Clear
 * empties one family's map and is keyed by the owning form or view type instead. All state is
 * static, so entries outlive any single grid until Clear runs for that family.
 */
using System;
using System.Collections.Generic;

namespace Valnoria.LightRidge.PEAdvisor.CommonViews
{
    public static class ChangedUIUOMDictionary
    {
        /// <summary>
        /// Values are stored exactly as passed, so a null unit can be stored; RetrieveUOM then
        /// returns null, the same as for an ID that was never added.
        /// </summary>
        static Dictionary<string, string> dictChangedUIUOMForUnifiedView = new Dictionary<string, string>();
        static Dictionary<string, string> dictChangedUIUOMForIOView = new Dictionary<string, string>();
        static Dictionary<string, string> dictChangedUIUOMForGroupedDataArrayView = new Dictionary<string, string>();
        static Dictionary<string, string> dictChangedUIUOMForGroupedSimpleView = new Dictionary<string, string>();
        

        static Dictionary<Type, Dictionary<string, string>> parentDictionary = new Dictionary<Type, Dictionary<string, string>>();

        
        /// <summary>
        /// Stores or replaces the unit for ID in the family map chosen by objType. A type outside
        /// the eight listed controllers matches no branch, and the call then does nothing and
        /// raises no error. A null ID makes ContainsKey throw ArgumentNullException.
        /// </summary>
        public static void AddUOM(Type objType, string ID, string ChangedUIUOM)
        {
            if (objType == typeof(GridSavedViewController) || objType == typeof(GridTransposedSavedViewController))
            {
                if (!dictChangedUIUOMForUnifiedView.ContainsKey(ID))
                {
                    dictChangedUIUOMForUnifiedView.Add(ID, ChangedUIUOM);
                }
                else
                {
                    // Removing before adding avoids the ArgumentException that Add throws on a
                    // duplicate key, so the latest call wins: adding "m" and then "ft" for one ID
                    // leaves "ft".
                    dictChangedUIUOMForUnifiedView.Remove(ID);
                    dictChangedUIUOMForUnifiedView.Add(ID, ChangedUIUOM);
                }
            }
            else if (objType == typeof(Valnoria.LightRidge.PEAdvisor.IOScreen.GridSimpleViewController) || 
                objType == typeof(Valnoria.LightRidge.PEAdvisor.IOScreen.GridTransposedViewController))
            {
                if (!dictChangedUIUOMForIOView.ContainsKey(ID))
                {
                    dictChangedUIUOMForIOView.Add(ID, ChangedUIUOM);
                }
                else
                {
                    dictChangedUIUOMForIOView.Remove(ID);
                    dictChangedUIUOMForIOView.Add(ID, ChangedUIUOM);
                }
            }
            else if (objType == typeof(Valnoria.LightRidge.PEAdvisor.GroupProperties.GridQualifierViewController) ||
                objType == typeof(Valnoria.LightRidge.PEAdvisor.GroupProperties.GridQualifierTransposedViewController))
            {
                if (!dictChangedUIUOMForGroupedSimpleView.ContainsKey(ID))
                {
                    dictChangedUIUOMForGroupedSimpleView.Add(ID, ChangedUIUOM);
                }
                else
                {
                    dictChangedUIUOMForGroupedSimpleView.Remove(ID);
                    dictChangedUIUOMForGroupedSimpleView.Add(ID, ChangedUIUOM);
                }
            }
            else if (objType == typeof(Valnoria.LightRidge.PEAdvisor.GroupProperties.GridDataArrayViewController) ||
                objType == typeof(Valnoria.LightRidge.PEAdvisor.GroupProperties.GridDataArrayTransposeViewController))
            {
                if (!dictChangedUIUOMForGroupedDataArrayView.ContainsKey(ID))
                {
                    dictChangedUIUOMForGroupedDataArrayView.Add(ID, ChangedUIUOM);
                }
                else
                {
                    dictChangedUIUOMForGroupedDataArrayView.Remove(ID);
                    dictChangedUIUOMForGroupedDataArrayView.Add(ID, ChangedUIUOM);
                }
            }

        }

        
        /// <summary>
        /// Looks up ID in the same family map that AddUOM would choose for objType. It returns null
        /// both when the ID has no entry and when objType belongs to no family, so callers cannot
        /// tell those cases apart.
        /// </summary>
        public static string RetrieveUOM(Type objType, string ID)
        {
            if (objType == typeof(GridSavedViewController) || objType == typeof(GridTransposedSavedViewController))
            {
                if (dictChangedUIUOMForUnifiedView.ContainsKey(ID))
                {
                    return dictChangedUIUOMForUnifiedView[ID];
                }
                else
                    return null;
            }
            else if (objType == typeof(Valnoria.LightRidge.PEAdvisor.IOScreen.GridSimpleViewController) ||
                objType == typeof(Valnoria.LightRidge.PEAdvisor.IOScreen.GridTransposedViewController))
            {
                if (dictChangedUIUOMForIOView.ContainsKey(ID))
                {
                    return dictChangedUIUOMForIOView[ID];
                }
                else
                    return null;
            }
            else if (objType == typeof(Valnoria.LightRidge.PEAdvisor.GroupProperties.GridQualifierViewController) ||
                objType == typeof(Valnoria.LightRidge.PEAdvisor.GroupProperties.GridQualifierTransposedViewController))
            {
                if (dictChangedUIUOMForGroupedSimpleView.ContainsKey(ID))
                {
                    return dictChangedUIUOMForGroupedSimpleView[ID];
                }
                else
                    return null;
            }
            else if (objType == typeof(Valnoria.LightRidge.PEAdvisor.GroupProperties.GridDataArrayViewController) ||
                objType == typeof(Valnoria.LightRidge.PEAdvisor.GroupProperties.GridDataArrayTransposeViewController))
            {
                if (dictChangedUIUOMForGroupedDataArrayView.ContainsKey(ID))
                {
                    return dictChangedUIUOMForGroupedDataArrayView[ID];
                }
                else
                    return null;
            }
            else
            {
                return null;
            }
           
        }

        /// <summary>
        /// Empties a whole family map at once. Only the unified-view branch accepts its grid
        /// controller types as well as its form. The other three accept only their view type, so
        /// passing an IO or grouped grid controller here clears nothing.
        /// </summary>
        public static void Clear(Type objType)
        {
            if (objType == typeof(SavedViewForm) || objType == typeof(GridSavedViewController) || 
                objType == typeof(GridTransposedSavedViewController))
            {
                dictChangedUIUOMForUnifiedView.Clear();
            }
            else if (objType == typeof(Valnoria.LightRidge.PEAdvisor.IOScreen.InputOutputViews))
            {
                dictChangedUIUOMForIOView.Clear();
            }
            else if (objType == typeof(Valnoria.LightRidge.PEAdvisor.GroupProperties.GroupedPlantPropertiesView))
            {
                dictChangedUIUOMForGroupedSimpleView.Clear();
            }
            else if (objType == typeof(Valnoria.LightRidge.PEAdvisor.GroupProperties.GroupedPlantDataArrayView))
            {
                dictChangedUIUOMForGroupedDataArrayView.Clear();
            }
        }

    }
}
