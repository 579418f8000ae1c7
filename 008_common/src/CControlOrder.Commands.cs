/*
 * Holds the command tokens exchanged with the agent, a timeout setter, and parsers that break
 * delimited command strings into lists. CControlOrder is partial: its Timeout member is declared
 * in another part of the class, SetOverTime sets it, and CTranscation reads it as a socket receive
 * timeout. CParserControl turns command text into lists, either by cutting on one separator or,
 * for file-transfer commands, by reading labelled fields and repeated per-file records into
 * parallel ArrayLists passed by ref. CSplitControlOrder only nests a fixed-layout record for
 * distribution results.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace common
{
    /// <summary>
    /// 桌面管理器控制指令
    /// </summary>
    public partial class CControlOrder
    {
        #region　指令定义
        /// <summary>
        /// 代理端重启
        /// </summary>
        public const string RESTART = "RESTART";
        /// <summary>
        /// 界面锁定
        /// </summary>
        public const string SHOWFORM = "SHOWFORM";
        /// <summary>
        /// 桌面锁定
        /// </summary>
        public const string EXPLORERE = "EXPLORERE";
        /// <summary>
        /// 桌面恢复
        /// </summary>
        public const string EXPLORERENOLONE = "EXPLORERENOLONE";
        /// <summary>
        /// 桌面应用下发
        /// </summary>
        public const string POWERSET = "POWERSET";
        /// <summary>
        /// 桌面锁定用户恢复
        /// </summary>
        public const string EXPLORERENOLOEDEL = "EXPLORERENOLOEDEL";
        /// <summary>
        /// 文件传输
        /// </summary>
        public const string APPLCATION = "APPLCATION";
        /// <summary>
        /// 执行dll文件
        /// </summary>
        public const string RUNDLL32 = "RUNDLL32";
        /// <summary>
        /// 关机指令
        /// </summary>
        public const string SHUTDOWN = "SHUTDOWN";
        /// <summary>
        /// 注销指令
        /// </summary>
        public const string LOGOFF = "LOGOFF";
        /// <summary>
        /// 软件分发
        /// </summary>
        public const string PACKAGEFORM = "PACKAGEFORM";
        /// <summary>
        /// 软件分发执行结果
        /// </summary>
        public const string LINEFORM = "LINEFORM";
        /// <summary>
        /// 超时设置
        /// </summary>
        public const string OVERTIME = "OVERTIME";
        /// <summary>
        /// 关机
        /// </summary>
        public const string SHUTDOWN_LOW = "shutdown_close";
        /// <summary>
        /// 开机
        /// </summary>
        public const string SHUTDOWN_OPEN = "shutdown_open";
        /// <summary>
        /// 关机确认
        /// </summary>
        public const string SHUTDOWN_QUE = "shutdown_que";
        /// <summary>
        /// 监控设置
        /// </summary>
        public const string MONITOR = "MONITOR";
        /// <summary>
        /// 硬件监控
        /// </summary>
        public const string HARDWARE_MONITOR = "HARDWARE";
        /// <summary>
        /// 升级客户端
        /// </summary>
        public const string UPDATE = "UPDATE";
        /// <summary>
        /// 取消硬件监控
        /// </summary>
        public const string HARDWARE_NOMONITOR = "HARDWARE_NOMONITOR";
        /// <summary>
        /// 软件监控
        /// </summary>
        public const string SOFTWARE_MONITOR = "SOFTWARE_MONITOR";
        /// <summary>
        /// 取消软件监控
        /// </summary>
        public const string SOFTWARE_NO_MONITOR = "SOFTWARE_NOMONITOR";
        /// <summary>
        /// 策略恢复
        /// </summary>
        public const string ADMINSET = "ADMINSET";
        /// <summary>
        /// 策略恢复客户端不显示
        /// </summary>
        public const string ADMINSET_NODIS = "ADMINSET_NODIS";
        /// <summary>
        /// 软件验收
        /// </summary>
        public const string AcceptanceForm = "ACCEPTANCEFORM";
        #endregion

        #region 代理端最后一次收到控制指令BUFFER
        /// <summary>
        /// 代理端收到的控制指令，不包括　EXPLORERE STETIME STEIP测试指令
        /// 如果收到重复指令不处理
        /// </summary>
        public static string strControl="";
        #endregion
        /// <summary>
        /// 用户注销指令过程产生的标识
        /// </summary>
        public const string LOG_OFF = "logoff";

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public CControlOrder()
        {
        }
        /// <summary>
        /// 设置超时时间，解析失败时为20000毫秒
        /// </summary>
        /// <param name="paraTimespan">毫秒</param>
        public static void SetOverTime(string paraTimespan)
        {
            // Any parse failure, whether null, non-numeric text or a number outside the Int32
            // range, falls back to 20000 milliseconds. A negative number parses and is stored as
            // given.
            try
            {
                // For example, "15000" sets Timeout to 15000. CTranscation.Trans passes this value
                // to TcpClient.ReceiveTimeout, so it limits how long each reply read waits.
                Timeout = Int32.Parse(paraTimespan);
            }
            catch
            {
                Timeout = 20000;
            }
        }
    }

    /// <summary>
    /// 解释来自服务器的指令分析有那些组成部份
    /// </summary>
    public class CParserControl
    {
        /// <summary>
        /// 控制指令是由一些数据以一定的形式组合而成，解释为一个数组
        /// </summary>
        public CParserControl()
        {
        }

        /// <summary>
        /// 获得控制指令数据集
        /// </summary>
        /// <param name="strcontrol">控制指令</param>
        /// <param name="split">“|”分割</param>
        /// <returns></returns>
        public static ArrayList ParserControlToList(string strcontrol, char split)
        {
            ArrayList contorllist = new ArrayList();
            // The loop runs only while the separator is found after position 0. Each pass moves
            // the text before it into the list and keeps the rest. With '|', "a|b|c" gives a, b,
            // c; "a||b" gives a and then "|b", because the remainder starts with the separator and
            // the loop stops.
            int pos = strcontrol.IndexOf(split);
            string str = String.Empty;
            while (pos > 0)
            {
                str=strcontrol.Substring(0,pos);
                contorllist.Add(str);
                // Substring(pos+1, Length-pos-1) keeps everything after the separator; for
                // example, "a|b" with pos 1 leaves "b".
                strcontrol=strcontrol.Substring(pos+1,strcontrol.Length-pos-1);
                pos = strcontrol.IndexOf(split);
            }
            // The text left after the last cut is always added, so the list has at least one
            // element; an empty string gives one empty item.
            str=strcontrol;
            contorllist.Add(str);
            return contorllist;
        }
        /// <summary>
        /// 获得指令字符数组
        /// </summary>
        /// <param name="paraControl">指令字符</param>
        /// <param name="paraStrArrayName">控制性指令(文件名)</param>
        /// <param name="paraStrArrayIp">IP地址数组</param>
        /// <param name="paraStrArrayPath">文件存放路径</param>
        /// <param name="imgindex">图像存放位置</param>
        /// <param name="strExec">执行路径参数</param>
        /// <param name="parafileleng">文件长度</param>
        /// <param name="strPackIdn">作业IDN</param>
        /// <param name="workIdn">作业沿的IDn</param>
        /// <param name="sworknid">第一层的IDN</param>
        /// <param name="sworknexecid">第二层IDN</param>
        public static void ParserControlString(string paraControl, ref ArrayList paraStrArrayName, ref ArrayList paraStrArrayIp, ref ArrayList paraStrArrayPath, ref ArrayList imgindex, ref ArrayList strExec, ref ArrayList parafileleng, ref ArrayList fileid, ref string strPackIdn, ref string workIdn, ref string sworknid, ref string sworknexecid, ref string strPackId, ref string sendname)
        {

            // The command is first cut on '-'. Only when the second part equals
            // CControlOrder.APPLCATION is anything parsed; otherwise every ref argument is left
            // untouched. Parts 2 to 7 are read by index, so a command with fewer parts throws
            // IndexOutOfRangeException.
            string[] str = paraControl.Split('-');
            if (str[1] == CControlOrder.APPLCATION)
            {

                int i = 0;
                // Each of these takes the text after the first '?' in its part; for example, a
                // part written as x?42 yields 42.
                string[] temp8 = str[7].Split('?'); //作业发送者ID
                sendname = temp8[1];
                string[] temp7 = str[6].Split('?');//作业沿的ID
                sworknexecid = temp7[1];
                string[] temp6 = str[5].Split('?'); //第一层的ID
                sworknid = temp6[1];
                string[] temp5 = str[4].Split('?');//作业ID
                workIdn = temp5[1];
                string[] temp4 = str[3].Split('?'); //作业Idn
                strPackId = temp4[1];
                string[] temp3 = str[2].Split('?'); //起始IDN
                strPackIdn = temp3[1];
                
                // Part 0 is split on '!'. The second piece is parsed as an integer image index and
                // added once before the loop, and the third piece holds the '|'-separated file
                // records.
                string[] temp1 = str[0].Split('!');
                imgindex.Add(Int32.Parse(temp1[1].ToString())); 
                string[] temp2 = temp1[2].Split('|');
                // Each pass splits the current part 0 again, adds another image index and one
                // file's id, length, name, IP and path to the parallel lists, and adds two entries
                // to strExec.
                while (temp2.Length > 1)
                {

                    string[] temp = str[0].Split('!');
                    imgindex.Add(Int32.Parse(temp[1].ToString()));
                    string[] temp9 = temp[2].Split('-'); //文件ID
                    fileid.Add(temp9[1]);
                    temp = temp[2].Split('|');
                    string[] temp10 = temp[1].Split('-');
                    parafileleng.Add(temp10[1]);
                    // In the '|' split, index 0 is the name, 2 the IP, 3 the path, and 6 and 7
                    // feed strExec; index 1 supplies the length after its '-'.
                    paraStrArrayName.Add(temp[0]);
                    paraStrArrayIp.Add(temp[2]);
                    paraStrArrayPath.Add(temp[3]);
                    strExec.Add(temp[6]);
                    string[] temp0 = temp[7].Split('-');
                    strExec.Add(temp0[1]);
                    
                    
                    // Drops the text up to and including the first '|' from part 0, so the next
                    // pass starts further along the record text.
                    str[0]=str[0].Remove(0, str[0].IndexOf('|') + 1);//将第一个文件减掉接着截取
                    i++;
                    // The loop ends when the first field of the '|' split taken before this pass
                    // parses to 3, or when part 0 no longer contains a '|'. A non-numeric first
                    // field makes Int32.Parse throw.
                    if(Int32.Parse(temp2[0])==3)
                    break;
                    temp2 = str[0].Split('|');
                }
            }
        }
    }

    /// <summary>
    /// Has no members of its own and only nests SoftDistribute. That struct has sequential layout
    /// with strings marshalled as fixed 128-character buffers, so its unmanaged size does not
    /// depend on string lengths, and field order defines the byte layout.
    /// </summary>
    public class CSplitControlOrder
    {
        #region 软件分发结构体

        /// <summary>
        /// 软件分发结构体
        /// </summary>
        public struct SoftDistribute
        {
            /// <summary>
            /// 分发ID
            /// </summary>

            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 128)]
            public string svdid;
            /// <summary>
            /// 客户ID
            /// </summary>

            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 128)]
            public string clientid;
            /// <summary>
            /// 客户名称
            /// </summary> 

            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 128)]
            public string clientname;
            /// <summary>
            /// 保存路径
            /// </summary>
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 128)]
            public string savepath;

            /// <summary>
            /// exec参数
            /// </summary>
            public byte execpara;
            /// <summary>
            /// 参数
            /// </summary>
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 128)]
            public string parameter;

            /// <summary>
            /// 结果
            /// </summary>
            public int result;
            /// <summary>
            /// 执行时间
            /// </summary>
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 128)]
            public string runTime;

        }
        #endregion
    }
}
