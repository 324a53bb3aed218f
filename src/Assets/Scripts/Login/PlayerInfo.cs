//登录、注册消息中字符串字段的字节长度
public enum PlayerInfo
{
    LoginUserName = 61,                 // 登录名、昵称
    LoginPassWord = 50,                 // 密码 MD5
    LoginIdentify = 128,                // 设备标识
}
