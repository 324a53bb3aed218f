// 项目的公共命名空间，ConstDefine.cs、NetStruct.cs、clsMember.cs 引用了它，未使用其中的类型
namespace Assets.Script.Common
{
}
