/*
 * Orders BELLATOROverride items by looking up, in BELLATORModel, the object each override
 * references by ID, and comparing that object's name or confidence level. Compare reads SortColumn
 * and SortingOrder on every call and holds no other state, so both must be set before the instance
 * is handed to a sort. SortingOrder 0 compares x against y, and 1 compares y against x, so the
 * same column can be sorted either way.
 */
namespace Valnoria.LightRidge.PEAdvisor.Global {
	using System;
	using System.Collections;
	using System.Windows.Forms;

	using Valnoria.LightRidge.BusinessObjects;
	using Valnoria.LightRidge.PEAdvisor.GridUtilities;

	using Valnoria.BusinessObjects;

	using Valnoria.Utils.HeaderDispatcher; 
	using Valnoria.Utils.MessageDispatcher;
	using Syncfusion.Grouping;
	using Syncfusion.Windows.Forms.Grid;
	using Syncfusion.Windows.Forms.Grid.Grouping;
	/// <summary>
	/// This class is use for sorting the grid Data in Override Wizard
	/// </summary>
	public class OverrideWndSortUtility : System.Collections.IComparer {
		/// <summary>
		/// Matched against Mode, SiteComponents, Attribute, UOM and DataConfidenceLevel. Any other
		/// value, including null, makes every pair compare equal.
		/// </summary>
		private string _sortCol; 
		/// <summary>
		/// 0 for ascending and 1 for descending; any other value makes every pair compare equal.
		/// </summary>
		private int _sortOrder; 

		/// <summary>
		/// OverrideWndSortUtility - It is used sort the Grid in the Override Wizard.
		/// </summary>
		public OverrideWndSortUtility() {}		

		public string SortColumn {
			get { return _sortCol; }
			set { _sortCol = value;	}
		}

		public int SortingOrder {
			get { return _sortOrder; }
			set { _sortOrder = value; }
		}

		/// <summary>
		/// Compare
		/// </summary>
        public int Compare(object x, object y) {
			// Only sort level 0 produces a comparison; any other level returns 0.
			return CheckSort(x, y, 0);
		}

		/// <summary>
		/// This method is used to sort the grid Data in the form.
		/// </summary>
		public int CheckSort(object x, object y, int sortLevel) {
			// Both arguments are cast directly, so an argument that is not a BELLATOROverride
			// throws InvalidCastException.
			BELLATOROverride currentOverrideObj = (BELLATOROverride) x;
			BELLATOROverride nextOverrideOject = (BELLATOROverride) y;

			// 0 is returned when SortingOrder is neither 0 nor 1 or SortColumn matches no case,
			// so such items are treated as equal.
			int status = 0;
			if (sortLevel == 0) {
				// Example: with SortColumn Mode and mode names Alpha for x and Beta for y, this
				// branch returns a negative number and x sorts first. The branch for 1 swaps the
				// operands, returns a positive number and puts y first.
				if (SortingOrder == 0) {
					switch (SortColumn) {
						case "Mode":
							// If a lookup yields null for either ID, the member access on it
							// throws, so every override compared must reference model objects that
							// exist.
							BELLATORMode cMode = BELLATORModel.Modes.GetModeByID(currentOverrideObj.ModeID); 
							BELLATORMode nMode = BELLATORModel.Modes.GetModeByID(nextOverrideOject.ModeID);
							status = cMode.ModeName.CompareTo(nMode.ModeName);
							break;
						case "SiteComponents":
							BELLATORSiteComponent cSiteComp = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(currentOverrideObj.SiteComponentID);
							BELLATORSiteComponent nSiteComp = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(nextOverrideOject.SiteComponentID);
							status = cSiteComp.Name.CompareTo(nSiteComp.Name);
							break;
						case "Attribute":
							BELLATORSiteComponentProperty curSiteCompProperty = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(currentOverrideObj.SiteComponentPropertyID);
							BELLATORSiteComponentProperty nextSiteCompProperty = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(nextOverrideOject.SiteComponentPropertyID);
							status = curSiteCompProperty.Name.CompareTo(nextSiteCompProperty.Name);
							break;
						case "UOM":
							LRRUOM curUOM = BELLATORModel.ChildModel.UOMs.GetUOMObjectFromID(currentOverrideObj.UOM);
							LRRUOM nextUOM  = BELLATORModel.ChildModel.UOMs.GetUOMObjectFromID(nextOverrideOject.UOM);
							status = curUOM.Name.CompareTo(nextUOM.Name);
							break;
						case "DataConfidenceLevel":
							BELLATORDataConfidenceLevel curConfLevel = BELLATORModel.ChildModel.DataConfidenceLevels.GetConfidenceLevelFromID(currentOverrideObj.DataConfidenceLevelID);
							BELLATORDataConfidenceLevel nextConfLevel = BELLATORModel.ChildModel.DataConfidenceLevels.GetConfidenceLevelFromID(nextOverrideOject.DataConfidenceLevelID);
							// Confidence levels are compared with their own CompareTo rather than
							// by name.
							status = curConfLevel.ConfidenceLevel.CompareTo(nextConfLevel.ConfidenceLevel);
							break;
					}
				}

				// Mirrors the block above case by case with the operands swapped; a change to one
				// block needs the same change in the other.
				if (SortingOrder == 1) {
					switch (SortColumn) {
						case "Mode":
							BELLATORMode cMode = BELLATORModel.Modes.GetModeByID(currentOverrideObj.ModeID); 
							BELLATORMode nMode = BELLATORModel.Modes.GetModeByID(nextOverrideOject.ModeID);
							status = nMode.ModeName.CompareTo(cMode.ModeName);
							break;
						case "SiteComponents":
							BELLATORSiteComponent cSiteComp = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(currentOverrideObj.SiteComponentID);
							BELLATORSiteComponent nSiteComp = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(nextOverrideOject.SiteComponentID);
							status = nSiteComp.Name.CompareTo(cSiteComp.Name);
							break;
						case "Attribute":
							BELLATORSiteComponentProperty curSiteCompProperty = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(currentOverrideObj.SiteComponentPropertyID);
							BELLATORSiteComponentProperty nextSiteCompProperty = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(nextOverrideOject.SiteComponentPropertyID);
							status = nextSiteCompProperty.Name.CompareTo(curSiteCompProperty.Name);
							break;
						case "UOM":
							LRRUOM curUOM = BELLATORModel.ChildModel.UOMs.GetUOMObjectFromID(currentOverrideObj.UOM);
							LRRUOM nextUOM = BELLATORModel.ChildModel.UOMs.GetUOMObjectFromID(nextOverrideOject.UOM);
							status = nextUOM.Name.CompareTo(curUOM.Name);
							break;
						case "DataConfidenceLevel":
							BELLATORDataConfidenceLevel curConfLevel = BELLATORModel.ChildModel.DataConfidenceLevels.GetConfidenceLevelFromID(currentOverrideObj.DataConfidenceLevelID);
							BELLATORDataConfidenceLevel nextConfLevel = BELLATORModel.ChildModel.DataConfidenceLevels.GetConfidenceLevelFromID(nextOverrideOject.DataConfidenceLevelID);
							status = nextConfLevel.ConfidenceLevel.CompareTo(curConfLevel.ConfidenceLevel);
							break;
					}
				}
			}
			return status;
		}
	}
}
