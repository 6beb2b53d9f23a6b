using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.PEAdvisor.SavedViews
{
	/// <summary>
	/// CA Modes Slots for saved views
	/// </summary>
	public class ModeSlots
	{
		#region Attributes
		/// <summary>
		/// Each slot starts as a new instance, so the getters never return null unless a setter
		/// assigns it.
		/// </summary>
		private ModeSlot	_compare1Mode = new ModeSlot();
		private ModeSlot	_compare2Mode = new ModeSlot();
		private ModeSlot	_refMode = new ModeSlot();
		#endregion
		#region Constructor
		public ModeSlots()
		{
		}
		#endregion
					
		/// <summary>
		/// first compare mode
		/// </summary>
		public ModeSlot Compare1Mode{
			get {return _compare1Mode;}
			set {_compare1Mode = value;}
		}
			
		/// <summary>
		/// second compare mode
		/// </summary>
		public ModeSlot Compare2Mode{
			get {return _compare2Mode;}
			set {_compare2Mode = value;}
		}
			
		/// <summary>
		/// reference mode
		/// </summary>
		public ModeSlot RefMode{
			get {return _refMode;}
			set {_refMode = value;}
		}

		/// <summary>
		/// Maps a type code to a slot: "1" is Compare1Mode, "2" is RefMode, "3" is Compare2Mode;
		/// note "2" is the reference, not the second compare. Any other value, including null,
		/// returns null.
		/// </summary>
		public ModeSlot GetModeSlot(string typeID)
		{
			if(typeID == "1")
				return Compare1Mode;
			else if(typeID == "2")
				return RefMode;
			else if(typeID == "3")
				return Compare2Mode;
			else
				return null;

		}

	}
}
