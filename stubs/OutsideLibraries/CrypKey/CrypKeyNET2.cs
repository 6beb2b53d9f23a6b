// Stand-in for the CrypKey licence library (CrypKey.CrypKeyNET2). The project only declares a
// field of this type and calls none of its members; the stand-in grants no licence of any kind:
// it has no member that could report one as valid.
namespace CrypKey
{
    public sealed class CrypKeyNET2
    {
    }
}
