// 游戏 40000102 的界面引用的命名空间，未使用其中的类型
namespace WelneTix
{
}
