using System;

/// <summary>
/// 网络结构体中数组字段的固定长度，DataParse 按此长度打包、解包。
/// 用法: [MyType(61)] public byte[] szPassword;
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class MyTypeAttribute : Attribute
{
    public int Length;

    public MyTypeAttribute(int length)
    {
        Length = length;
    }
}
