// Stand-in for TouchScript: FloorF2Controller only imports these two namespaces and uses nothing
// from them, so they are declared empty here (an empty namespace exists only in the assembly that
// declares it).
namespace TouchScript.Gestures
{
}

namespace TouchScript.Hit
{
}
