// Stand-ins for the plug-ins whose namespaces GameManager_11000800 imports and uses nothing from: DOTween
// (DG.Tweening), the game framework (GameFramework, .Helpers, .Core) and the ini parser (IniParse, .Configuration).
// No registry serves them under these names; the namespaces exist, empty.
namespace DG.Tweening
{
}

namespace GameFramework
{
}

namespace GameFramework.Helpers
{
}

namespace GameFramework.Core
{
}

namespace IniParse
{
}

namespace IniParse.Configuration
{
}
