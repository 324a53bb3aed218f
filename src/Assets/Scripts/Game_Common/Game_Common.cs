// 捕鱼游戏的公共命名空间，多个文件引用了它，未使用其中的类型
namespace Game_Common
{
}
