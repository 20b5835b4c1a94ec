// Namespaces that files of the game import with `using`; nothing of the game lives in them.
namespace AVUI
{
}

namespace AviUtl
{
}

namespace KnightsAndHamsters
{
}
