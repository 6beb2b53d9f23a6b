using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.LightRidge.PEAdvisor.GridUtilities
{
    /// <summary>
    /// Raised with the new BELLATORModes whenever the grid's mode set changes.
    /// </summary>
    public delegate void ModesChangedEventhandler(BELLATORModes modes);
}
