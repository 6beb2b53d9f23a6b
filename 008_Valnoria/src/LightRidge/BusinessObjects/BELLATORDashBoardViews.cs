using System;
using Valnoria.BusinessObjects;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Summary description for BELLATORDashBoardViews.
	/// </summary>
	public class BELLATORDashBoardViews:CustomCollection
	{
		/// <summary>
		/// Lookup caches are filled by ItemAdded and emptied only by ClearCache. The first view
		/// added with a given ID or name wins.
		/// </summary>
		private Dictionary<string, BELLATORDashBoardView> savedViewHash = new Dictionary<string, BELLATORDashBoardView>();
		private Dictionary<string, BELLATORDashBoardView> savedViewNameHash = new Dictionary<string, BELLATORDashBoardView>();
		
		public BELLATORDashBoardViews()
		{	
			ItemType	= typeof(BELLATORDashBoardView);
			ItemAdded += new EventHandler(BELLATORDashBoardViews_ItemAdded);
		}

		public BELLATORDashBoardView this[int index]
		{
			get{ return(BELLATORDashBoardView)base[index]; }
			set{ base[index] = value; }
		}

		public BELLATORDashBoardViews GetChanges()
		{
			return (BELLATORDashBoardViews) base.GetChanges();
		}

		#region General Methods
		
		/// <summary>
		/// Returns null for a null or unknown ID rather than throwing.
		/// </summary>
		public BELLATORDashBoardView GetSavedViewFromID(string ID)
		{
			if (ID != null && savedViewHash.ContainsKey(ID))
				return savedViewHash[ID];
			else
				return null;
		}

		public BELLATORDashBoardView GetSavedViewFromName(string name)
		{
			if (name != null && savedViewNameHash.ContainsKey(name))
				return savedViewNameHash[name];
			else
				return null;
		}

		//This method returns the views the logged in user may read
		//1. If this view is mapped to a site, the sharing of that site decides
		//2. Otherwise the view must have been created by the user
		public BELLATORDashBoardViews FilterForUser()
		{
			// Builds a new collection and leaves this one unchanged. When a search group level
			// exists for the view's ID, a sharing record for the current user and that level
			// decides on its own. With such a record, the view is kept only if it grants read
			// permission, even when the user created the view. With no record, or no level, the
			// view is kept only if its UserID matches the signed-in user.
			BELLATORDashBoardViews savedViews = new BELLATORDashBoardViews();			
			foreach (BELLATORDashBoardView obj in this)
			{
                BELLATORSearchGroupLevel levelToProcess = BELLATORModel.ChildModel.SearchGroupLevels.GetLevelFromID(obj.ID);
				if (levelToProcess != null)//See if the dashboard is mapped to a site
				{
					string levelID = levelToProcess.LevelID;
					string userID = BELLATORModel.DatabaseManagerObj.AccessControlModel.UserID;

                    BELLATORViewSharing viewSharing = BELLATORModel.ChildModel.ViewSharings.GetViewSharingByUserIDAndViewID(userID, levelID);
					if (viewSharing != null)//If its shared
					{
						if (viewSharing.ReadPermission)
							savedViews.Add(obj);
					}
					else if(obj.UserID==userID)//Its not shared but it was created by the user who logged in
					{
						savedViews.Add(obj);
					}
				}
				else if (obj.UserID == BELLATORModel.DatabaseManagerObj.AccessControlModel.UserID) //If the site is not mapped, compare it to the user id
				{
					savedViews.Add(obj);
				}
			}
			return savedViews;
		}
		
		#endregion

		#region Base Method Overwrites
		public override void ClearCache()
		{
			base.ClearCache ();
			if (savedViewHash!=null)
				savedViewHash.Clear();
			if (savedViewNameHash!=null)
				savedViewNameHash.Clear();
		}

		#endregion

		#region Event Handlers
		
		private void BELLATORDashBoardViews_ItemAdded(object sender, EventArgs e)
		{
			BELLATORDashBoardView savedView=(BELLATORDashBoardView)sender;
			if (!savedViewHash.ContainsKey(savedView.ID))
				savedViewHash.Add(savedView.ID, savedView);

			// Views with a null name stay out of the name lookup. For duplicate names,
			// GetSavedViewFromName returns the first one added.
			if (savedView.SavedViewName != null && !savedViewNameHash.ContainsKey(savedView.SavedViewName))
				savedViewNameHash.Add(savedView.SavedViewName, savedView);
		}
		
		#endregion
	}
}
