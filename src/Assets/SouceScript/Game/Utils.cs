// 项目的工具命名空间，NetSocket.cs 引用了它，未使用其中的类型
namespace Utils
{
}
