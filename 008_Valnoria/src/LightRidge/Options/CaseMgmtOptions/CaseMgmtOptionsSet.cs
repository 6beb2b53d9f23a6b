using System;

namespace Valnoria.LightRidge.Options.CaseMgmtOptions
{
    /// <summary>
    /// The case management options kept in BELLATOROptions.CaseMgmntOptionsObj.
    /// </summary>
    [Serializable]
    public class CaseMgmtOptionsSet
    {
        public CaseMgmtOptionsSet()
        {
        }
    }
}
