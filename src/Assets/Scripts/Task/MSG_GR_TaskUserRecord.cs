//任务的状态
public enum TASKDAILY_UPDATE_CODE
{
    /// <summary>
    /// These codes number differently from TASKDAILY_CUR_TASK_CODE. No-task is 1 here but 2 there,
    /// and waiting for an award is 4 here but 3 there, so casting one enum into the other changes
    /// the meaning.
    /// </summary>
    ASS_RES_TASKDAILY_UPDATE_CODE_SUCC = 0,         // 成功
    ASS_RES_TASKDAILY_UPDATE_CODE_NOTASK = 1,       // 没有任务
    ASS_RES_TASKDAILY_UPDATE_CODE_NOTCUR = 2,       // 没有进行中任务
    ASS_RES_TASKDAILY_UPDATE_CODE_NOGET = 3,        // 没有该任务
    ASS_RES_TASKDAILY_UPDATE_CODE_WAITAWARD = 4,    // 任务等待领奖
};

//任务的状态
public enum TASKDAILY_CUR_TASK_CODE
{
    ASS_RES_TASKDAILY_CUR_TASK_CODE_ERROR = -1,     // 错误
    ASS_RES_TASKDAILY_CUR_TASK_CODE_SUCC = 0,       // 获取任务成功
    ASS_RES_TASKDAILY_CUR_TASK_CODE_NOGET = 1,      // 没有任务,需要请求任务
    ASS_RES_TASKDAILY_CUR_TASK_CODE_NOTASK = 2,     // 服务器确认没有任务,不需要请求
    ASS_RES_TASKDAILY_CUR_TASK_CODE_WAITAWARD = 3,  // 等待领取奖励
    ASS_RES_TASKDAILY_CUR_TASK_CODE_ALLCOMP = 4,    // 任务全部完成
};


//每日任务
public struct MSG_GR_TaskUserRecord
{
    public int TaskDailyID;		                                // 任务ID
    public int iFinishCount;	                                // 完成情况
    public int Status;					                        // 状态
    /// <summary>
    /// tmStartData is a 64-bit count of seconds, while iTaskTmLeft is a 32-bit int.
    /// </summary>
    public long tmStartData;								    // 任务的开始时间（以秒为单位）
    public int iTaskTmLeft;                                     // 任务剩余时间
};

//更新用户信息
public struct MSG_GR_C_TaskDailyCurReq
{
    public int iUserID;                                           // 用户ID
};

//用户领取奖励
public struct MSG_GR_C_TaskDailyGetAward
{
    /// <summary>
    /// MSG_GR_C_TaskDailyGetAward and MSG_GR_C_TaskDailyRecvNew each hold one task ID with the same
    /// layout. Only the type tells an award request from a new-task request.
    /// </summary>
    public int iTaskDailyID;      	                            // 任务ID
};

//接受新任务，生成每日任务
public struct MSG_GR_C_TaskDailyRecvNew
{
    public int iTaskDailyID;       	                            // 任务ID
};
