/*
 * Holds BELLATORViewSharing items and answers lookups by scanning them in collection order,
 * returning the first match. A user's access to a view is found through a direct user entry first
 * and, failing that, through the entry for the role the model maps to the user. A separate method
 * skips the role step, and another gathers all entries for one view.
 */
using System.Collections;

namespace Valnoria.LightRidge.BusinessObjects
{	
	public class BELLATORViewSharings : Valnoria.BusinessObjects.CustomCollection
	{


		#region public Functions

		public BELLATORViewSharings() : base()
		{
			this.ItemType = typeof(BELLATORViewSharing);
		}

		#endregion

		#region public Properties
		public new BELLATORViewSharing this[int index]
		{
			get 
			{
				return (BELLATORViewSharing)base[index];
			}
			set
			{
				base[index] = value;
			}
		}
		
		#endregion

		public new BELLATORViewSharings GetChanges() 
		{
			return (BELLATORViewSharings)base.GetChanges();
		}

		public BELLATORViewSharing GetViewSharingByRoleIDAndViewID(string roleID,string viewID)
		{
			IEnumerator myEnumerator = this.GetEnumerator();
			while ( myEnumerator.MoveNext() )
			{
				BELLATORViewSharing viewSharing = myEnumerator.Current as BELLATORViewSharing;
				// Only role entries count here. The string comparisons are ordinal, so a null
				// roleID matches an entry whose RoleID is null.
				if(viewSharing.IsRole && viewSharing.RoleID==roleID && viewSharing.ViewID==viewID)
					return viewSharing;
			}
			return null;
		}

		public BELLATORViewSharing GetViewSharingByUserIDAndViewID(string userID,string viewID)
		{
			IEnumerator myEnumerator = this.GetEnumerator();
			while ( myEnumerator.MoveNext() )
			{
				BELLATORViewSharing viewSharing = myEnumerator.Current as BELLATORViewSharing;
				if(!viewSharing.IsRole && viewSharing.UserID==userID && viewSharing.ViewID==viewID)
					return viewSharing;
			}
			// check if role exists for user
			BELLATORUserRoleMapping userRoleMapping = BELLATORModel.ChildModel.UserRoleMappings.GetUserRoleMappingForUserId(userID);
			// This step is reached only when no direct user entry matched, so a user entry
			// outranks the role entry; without a role mapping the method returns null.
			if(userRoleMapping!=null)
			{
				string roleId = userRoleMapping.RoleID;
				myEnumerator = this.GetEnumerator();
				while ( myEnumerator.MoveNext() )
				{
					BELLATORViewSharing viewSharing = myEnumerator.Current as BELLATORViewSharing;
					if(viewSharing.IsRole && viewSharing.RoleID==roleId && viewSharing.ViewID==viewID)
						return viewSharing;
				}

			}
			return null;
		}

		public BELLATORViewSharing GetViewSharingOnlyByUserIDAndViewID(string userID,string viewID)
		{
			IEnumerator myEnumerator = this.GetEnumerator();
			while ( myEnumerator.MoveNext() )
			{
				BELLATORViewSharing viewSharing = myEnumerator.Current as BELLATORViewSharing;
				if(!viewSharing.IsRole && viewSharing.UserID==userID && viewSharing.ViewID==viewID)
					return viewSharing;
			}
			return null;
		}

		public BELLATORViewSharings GetViewSharingsByViewID(string viewID)
		{
			// A new collection is returned even when nothing matches, so the result is empty
			// rather than null.
			BELLATORViewSharings viewSharings=new BELLATORViewSharings();
			IEnumerator myEnumerator = this.GetEnumerator();
			while ( myEnumerator.MoveNext() )
			{
				BELLATORViewSharing viewSharing = myEnumerator.Current as BELLATORViewSharing;
				if(viewSharing.ViewID==viewID)
					viewSharings.Add(viewSharing);
			}
			return viewSharings;
		}
	}
}
