namespace Valnoria.Globals.Enums
{
	/// <summary>
	/// Summary description for ACLDBRolesAssociated.
	/// </summary>
	public enum ACLDBRolesAssociated
	{
		/// <summary>
		/// None enum applies when no association between the enums could not be determined
		/// </summary>
		NOTDEFINED,
		/// <summary>
		/// Shared role is applied on table in which the data is from a common source 
		/// and not from a specific source
		/// </summary>
		SHARED,
		/// <summary>
		/// The two single-source roles differ only in full versus read access.
		/// </summary>
		SINGLE_FULLACCESS,
		SINGLE_READACCESS,

		// The names the access control uses: no rule; every role of the line shares the
		// records; only the user's own role (the user's own records); only the ancestor roles.
		None = NOTDEFINED,
		AllRoles = SHARED,
		NonChildRoles = SINGLE_FULLACCESS, SELFACCESSONLY = SINGLE_FULLACCESS,
		ChildRoles = SINGLE_READACCESS
	}

}
