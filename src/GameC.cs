// FloorF2Controller imports these two namespaces; nothing in them is used. A namespace exists only
// through a type declared in it.
namespace GameC
{
    internal static class GameCMarker
    {
    }
}

namespace GameCNS
{
    internal static class GameCNSMarker
    {
    }
}
