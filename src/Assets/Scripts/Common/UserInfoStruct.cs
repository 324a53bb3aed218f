// 房间登录结果 MSG_GR_R_LogonResult.pUserInfoStruct 是房间用户资料，即 RoomDef.cs 中的 SUserInfo
global using UserInfoStruct = SUserInfo;
