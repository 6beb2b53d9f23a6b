/*
 * IComparer implementations for sorting lists with ArrayList-style Sort. HistDataComparer orders
 * BELLATORHistData by the expression text of one formula object, chosen through SortColumn, with
 * SortingOrder choosing the direction. HistPropCompPropMappingComparer orders
 * BELLATORHistPropCompPropMapping by three keys: SiteComponentPropValID, then GroupPropertyValID,
 * then EffectivePlantTime with the newest first.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Valnoria.LightRidge.BusinessObjects
{
    public class HistDataComparer : IComparer
    {      
        private string _sortingColumn;
        /// <summary>
        /// 0 means ascending, and any other value means descending.
        /// </summary>
        private int _sortingOrder = 0;

        public HistDataComparer()
        {
        }

        public int Compare(Object x, Object y)
        {
            BELLATORHistData oHistData1;
            BELLATORHistData oHistData2;

            oHistData1 = x as BELLATORHistData;
            oHistData2 = y as BELLATORHistData;

            BELLATORFormula f1 = null; BELLATORFormula f2 = null;

            // SortColumn must be "FormulaObj", "ConversionFormulaObj" or "CustomFormulaObj" before
            // sorting, because it picks which formula of each item is compared.
            if(SortColumn == "FormulaObj")
            {
                f1 = oHistData1.FormulaObj; f2 = oHistData2.FormulaObj;
            }
            else if(SortColumn == "ConversionFormulaObj")
            {
                f1 = oHistData1.ConversionFormulaObj; f2 = oHistData2.ConversionFormulaObj;
            }
            else if(SortColumn == "CustomFormulaObj")
            {
                f1 = oHistData1.CustomFormulaObj; f2 = oHistData2.CustomFormulaObj;
             }

            // A null Expression compares as "", so those items sort before any item with text when
            // ascending.
            string sExpr1 = (f1.Expression == null ? "" : f1.Expression.ToString());
            string sExpr2 = (f2.Expression == null ? "" : f2.Expression.ToString());

            // Descending order swaps the operands instead of negating the result. String.CompareTo
            // uses the current culture.
            if (SortingOrder == 0)
                return sExpr1.CompareTo(sExpr2);
            else
                return sExpr2.CompareTo(sExpr1);
                
        }
             
        public int SortingOrder    
        {
            get { return _sortingOrder; }
            set { _sortingOrder = value; }
        }

        public string SortColumn
        {
            set { _sortingColumn = value; }
            get { return _sortingColumn; }
        }
    }
   
    public class HistPropCompPropMappingComparer : IComparer
    {
        public HistPropCompPropMappingComparer()
        {
        }
        public int Compare(Object x, Object y)
        {
            // The public entry starts at level 0, and each later level is reached only when the
            // level before it ties.
            return Compare(x, y, 0);
        }

        private int Compare(Object x, Object y, int flag)
        {
            BELLATORHistPropCompPropMapping oHistData1;
            BELLATORHistPropCompPropMapping oHistData2; ;

            oHistData1 = x as BELLATORHistPropCompPropMapping;
            oHistData2 = y as BELLATORHistPropCompPropMapping;
            string firstX, firstY;
            int iRetVal;

            if (flag == 0)
            {
                // Null IDs are treated as "", so they sort before any non-empty ID.
                firstX = (oHistData1.SiteComponentPropValID == null ? "" : oHistData1.SiteComponentPropValID);
                firstY = (oHistData2.SiteComponentPropValID == null ? "" : oHistData2.SiteComponentPropValID);
                iRetVal = firstX.CompareTo(firstY);

                if (iRetVal == 0)
                {
                    return Compare(x, y, 1);
                }
                else
                    return iRetVal;
            }
            else if (flag == 1)
            {
                firstX = (oHistData1.GroupPropertyValID == null ? "" : oHistData1.GroupPropertyValID);
                firstY = (oHistData2.GroupPropertyValID == null ? "" : oHistData2.GroupPropertyValID);
                iRetVal = firstX.CompareTo(firstY);

                if (iRetVal == 0)
                {
                    return Compare(x, y, 2);
                }
                else
                    return iRetVal;
            }
            else if (flag == 2)
            {
                // The last key works like DateTimeComparer: a later EffectivePlantTime sorts
                // first, and equal times return 0.
                TimeSpan timeSpan = oHistData1.EffectivePlantTime.Subtract(oHistData2.EffectivePlantTime);

                iRetVal = 0;

                if (timeSpan.Ticks > 0)
                {
                    iRetVal = -1;
                }
                if (timeSpan.Ticks < 0)
                {
                    iRetVal = 1;
                }
                return iRetVal;
            }            
            else
                return 0;
        }              
    }
}
