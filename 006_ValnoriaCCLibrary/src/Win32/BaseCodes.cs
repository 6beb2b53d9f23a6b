namespace Valnoria.CCLibrary.Win32 
{
    public enum BaseCodes 
    {     
        /// <summary>
        /// Control messages count up from these bases, so HDM_FIRST + 15 is 0x120F.
        /// </summary>
        LVM_FIRST = 0x1000,		// List-vievs     
        TV_FIRST  = 0x1100,		// Tree-views    
        HDM_FIRST = 0x1200,		// Header
        TCM_FIRST = 0x1300,		// Tab control
        PGM_FIRST = 0x1400,		// Pager control
        ECM_FIRST = 0x1500,		// Edit control
        BCM_FIRST = 0x1600,		// Button control
        CBM_FIRST = 0x1700,		// Combobox control
        CCM_FIRST = 0x2000,		// Common control shared messages

        /// <summary>
        /// Notification codes are negative and count down, so HDN_FIRST - 1 is -301.
        /// </summary>
        NM_FIRST =  0,			// Generic to all controls
        LVN_FIRST =(0-100),		// List-views
        HDN_FIRST =(0-300),    	// Header
    }
}
