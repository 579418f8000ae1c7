using System;
using DataAccess;
using PublicResource;
using Depth.Web.Component;
using Depth.String;

namespace SysBasic
{
    #region GroupTypeEnum
    /// <summary>
    /// 组织类型枚举，用于描述组织的类型
    /// </summary>
    public enum GroupTypeEnum
    {
        /// <summary>
        /// 计算机组
        /// </summary>
        Device = 0,
        /// <summary>
        /// 查询组
        /// </summary>
        Query = 1,
        /// <summary>
        /// 报表组
        /// </summary>
        Report = 2,
        /// <summary>
        /// 脚本组
        /// </summary>
        Script = 3,
        /// <summary>
        /// 列风格设置组
        /// </summary>
        ColumnConfig = 5
    }
    #endregion

    #region NodeOperateType

    /// <summary>
    /// 结点操作类型，描述操作是复制还是剪切
    /// </summary>
    public enum NodeOperateType
    {
        /// <summary>
        /// copy
        /// </summary>
        Copy = 0,
        /// <summary>
        /// cut
        /// </summary>
        Cut
    }
    #endregion

    #region DeliverMode
    /// <summary>
    /// 部署组件类型
    /// </summary>
    public enum DeliverModeNodeType
    {
        /// <summary>
        /// 声明
        /// </summary>
        Declaring = 0,
        /// <summary>
        /// 广播
        /// </summary>
        MultiBroadcast,
        /// <summary>
        /// 广播组帧域
        /// </summary>
        MultiBroadcastField,
        /// <summary>
        /// 广播数据限制条件
        /// </summary>
        MultiBroadcastLimit,
        /// <summary>
        /// 数据包保持时间
        /// </summary>
        DataPackageKeepTime,
        /// <summary>
        /// 带宽
        /// </summary>
        BandWidth,
        /// <summary>
        /// 下载
        /// </summary>
        Download,
        /// <summary>
        /// 反馈
        /// </summary>
        Feedback,
        /// <summary>
        /// 重启设置
        /// </summary>
        Restart,
        /// <summary>
        /// 部署过程保持时间
        /// </summary>
        DeploymentKeepTime,
        /// <summary>
        /// 按政策类型发送策略
        /// </summary>
        PolicyTypeFrequency,
        /// <summary>
        /// 其他设置，是否允许降级，查询类型
        /// </summary>
        Demotion,
        /// <summary>
        /// 查询部署目标
        /// </summary>
        Search
    }
    #endregion

    #region PropertyNodeType
    /// <summary>
    /// 属性窗口结点类型
    /// </summary>
    public enum PackagePropertyNodeType
    {
        /// <summary>
        /// 包信息
        /// </summary>
        PackageInformation,
        /// <summary>
        /// 安装项
        /// </summary>
        InstallItem,
        /// <summary>
        /// 追加文件
        /// </summary>
        AppendFile,
        /// <summary>
        /// 关联文件
        /// </summary>
        ReliableFile,
        /// <summary>
        /// 安装条件
        /// </summary>
        Condition,
        /// <summary>
        /// 性能测试监控器
        /// </summary>
        Testing
    }
    #endregion

    #region TreViewNodeType
    /// <summary>
    /// 节点类型
    /// </summary>
    [Flags]
    public enum TreViewNodeType
    {
        /// <summary>
        /// 空
        /// </summary>
        None = 0,
        /// <summary>
        /// 树控件的根Root节点
        /// </summary>
        Root = 1,
        /// <summary>
        /// 核心模块(核心模块根节点)
        /// </summary>
        Core = 1 << 1,
        /// <summary>
        /// 计算机结点
        /// </summary>
        Device = 1 << 2,
        /// <summary>
        /// “我的计算机”节点
        /// </summary>
        DeviceUserGroup = 1 << 3,
        /// <summary>
        /// “我的计算机”下的计算机组
        /// </summary>
        DeviceUserSubGroup = 1 << 4,
        /// <summary>
        /// “所有计算机”节点
        /// </summary>
        DeviceAll = 1 << 5,
        /// <summary>
        /// “所有计算机”节点下的计算机组
        /// </summary>
        DeviceAllUser = 1 << 6,
        /// <summary>
        /// 非系统预定节点（包括了QueryUserGroup,QueryAll,QueryUserSubGroup,QueryItem,QueryAllUser）
        /// </summary>
        Query = 1 << 7,
        /// <summary>
        /// 查询根
        /// </summary>
        QueryUserGroup = 1 << 8,
        /// <summary>
        /// 所有查询
        /// </summary>
        QueryAll = 1 << 9,
        /// <summary>
        /// 用户定义查询组
        /// </summary>
        QueryUserSubGroup = 1 << 10,
        /// <summary>
        /// 查询项
        /// </summary>
        QueryItem = 1 << 11,
        /// <summary>
        /// 所有用户查询根节点
        /// </summary>
        QueryAllUser = 1 << 12,
        /// <summary>
        /// 配置根节点
        /// </summary>
        Config = 1 << 13,
        /// <summary>
        /// PXE根节点
        /// </summary>
        ConfigPXEQue = 1 << 14,
        /// <summary>
        /// multiple agent
        /// </summary>
        ConfigMultipleAgent = 1 << 15,
        /// <summary>
        /// pxe agent
        /// </summary>
        ConfigPXEAgent = 1 << 16,
        /// <summary>
        /// unmanaged agent
        /// </summary>
        ConfigUnmanagedAgent = 1 << 17,
        /// <summary>
        /// user computer
        /// </summary>
        ConfigUserComputer = 1 << 18,
        /// <summary>
        /// 计算机项目
        /// </summary>
        DeviceItem = 1 << 19,
        /// <summary>
        /// user query item
        /// </summary>
        QueryItemInGroup = 1 << 20,
        /// <summary>
        /// 查询结果
        /// </summary>
        QueryResult = 1 << 21
    }
    #endregion

    /// <summary>
    /// 基本操作类型
    /// 增删改。。。
    /// </summary>
    [Flags]
    public enum ObjAction
    {
        /// <summary>
        /// Flag values, so several actions can be held in one value, e.g. Add | Delete = 5.
        /// </summary>
        None = 0,
        Add = 1,
        Update = 1 << 1,
        Delete = 1 << 2,
        /// <summary>
        /// Each action uses its own bit; a new one must take the next free power of two or it
        /// overlaps an existing flag.
        /// </summary>
        View = 1 << 3
    }
}
