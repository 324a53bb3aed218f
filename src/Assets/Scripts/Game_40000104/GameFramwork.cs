// 游戏 40000104 的文件引用的命名空间，未使用其中的类型
namespace GameFramwork
{
}

namespace FrameWork.Message
{
}

namespace FishUnity
{
}

namespace Game_Common.SoundUI
{
}

namespace Game_40000104.Bullets
{
}

namespace PangFullTable
{
}

namespace LuaFramework
{
}

namespace GameResLoad
{
}
