using System;

namespace Valnoria.LightRidge.BusinessObjects.Utilities
{
    /// <summary>
    /// These values are sequential, not single bits: 0x03 equals LRRUCF | BELLATORHistData. Compare with
    /// ==.
    /// </summary>
    [Flags]
    public enum IndexCode
    {        
        DEFAULT=0x00,
        LRRUCF = 0x01,
        BELLATORHistData = 0x02,
        BELLATORSiteComponentPropertyValue = 0x03,
        BELLATORSiteGroupPropertyQualifierValue = 0x04,
        BELLATORAggregatePropertyValue = 0x05,        
    }
}
