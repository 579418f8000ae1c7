/*
 * Translates between the program's own control-command codes and a second numbering of the same
 * commands. It also flattens arrays of reply-message structures from CControlOrder into plain
 * arrays that each hold one field. All members are static and keep no state, so they can be called
 * in any order. The two command-code tables mirror each other: ConverOrderReverse undoes
 * ConverOrder for every listed code except 100. The three ConverTagMessage overloads are chosen by
 * argument type; two copy iStatus, and the third copies the gateway, mask or MAC field picked by a
 * number.
 */
using System;

namespace common
{
    /// <summary>
    /// 功能：转换控制命令对象
    /// </summary>
    public class CConvertControl
    {
        /// <summary>
        /// Nothing is initialized here; every member is static, so an instance holds no data and
        /// the methods are called through the class name.
        /// </summary>
        public CConvertControl()
        { }
        /// <summary>
        /// 功能：转换返回包中的状态集合
        /// </summary>
        /// <param name="paratagMessage">返回的消息包</param>
        /// <returns>状态集合</returns>
        public static Int32[] ConverTagMessage(CControlOrder.tagMessage[] paratagMessage)
        {
            // The result has the same length as the input, and index i of the result holds the
            // status of message i. An empty input gives an empty array, and a null input throws a
            // NullReferenceException on Length before anything is built.
            Int32[] iReturn = new Int32[paratagMessage.Length];
            for (int i = 0; i < paratagMessage.Length; i++)
            {
                iReturn[i] = paratagMessage[i].iStatus;
            }
            return iReturn;

        }//ConverTagMessage方法(1)结束

        /// <summary>
        /// 功能：转换返回包中的状态集合
        /// </summary>
        /// <param name="paratagMessage">返回的消息包</param>
        /// <returns>状态集合</returns>
        public static Int32[] ConverTagMessage(CControlOrder.tagMessageAddcomputer[] paratagMessage)
        {
            // Same copy as the first overload, but over the add-computer message type; the
            // compiler picks between the two by the array's element type.
            Int32[] iReturn = new Int32[paratagMessage.Length];
            for (int i = 0; i < paratagMessage.Length; i++)
            {
                iReturn[i] = paratagMessage[i].iStatus;
            }
            return iReturn;

        }//ConverTagMessage方法(2)结束

        /// <summary>
        /// 功能：转换返回包中的网关、掩码或MAC地址集合
        /// </summary>
        /// <param name="paratagMessage">返回的消息包</param>
        /// <param name="idatatype">1：网关，2：掩码，3：MAC地址</param>
        /// <returns>所选字段的集合</returns>
        public static String[] ConverTagMessage(CControlOrder.tagMessageAddcomputer[] paratagMessage,int idatatype)
        {
            // Every slot starts as null. When idatatype is not 1, 2 or 3, none of the loops below
            // runs and the caller gets an array of nulls as long as the input, e.g. 3 messages
            // with idatatype 0 give {null, null, null}.
            String[] iReturn = new String[paratagMessage.Length];
            if (idatatype == 1)
            {
                for (int i = 0; i < paratagMessage.Length; i++)
                {
                    // Each message's gateway string lands at the same index in the result, so
                    // order is preserved.
                    iReturn[i] = paratagMessage[i].snetwg;
                }
            }
            
            // The three tests are separate ifs rather than else-ifs, but idatatype holds one
            // value, so at most one loop fills the array. Example: idatatype 2 over two messages
            // returns {msg0.snetym, msg1.snetym}.
            if (idatatype == 2)
            {
                for (int i = 0; i < paratagMessage.Length; i++)
                {
                    iReturn[i] = paratagMessage[i].snetym;
                }
            }


            if (idatatype == 3)
            {
                for (int i = 0; i < paratagMessage.Length; i++)
                {
                    iReturn[i] = paratagMessage[i].smacaddr;
                }
            }


            return iReturn;

        }//ConverTagMessage方法(3)结束
        /// <summary>
        /// 功能：转换控制命令代码(转换成英特尔的命令代码)
        /// </summary>
        /// <param name="paraOrder">控制命令代码</param>
        /// <returns>转换之后的命令代码</returns>
        public static String ConverOrder(String paraOrder)
        {
            // Maps one code by exact, case-sensitive string match, and a code with no case falls
            // through unchanged, so ConverOrder("113") returns "113" and a null argument comes
            // back as null. Extra characters defeat the match: " 102" is returned as is.
            switch (paraOrder)
            {
                //above

                case "100":
                    // Code 100 maps to an empty string. The reverse table has no case for the
                    // empty string, so 100 is not recovered by ConverOrderReverse.
                    paraOrder = "";
                    break;

                //on
                case "102":
                    // Example: ConverOrder("102") returns "6401", and ConverOrderReverse("6401")
                    // returns "102". Each case here needs a matching case in the reverse table, or
                    // a round trip stops at the translated code.
                    paraOrder = "6401";
                    break;

                case "103":
                    // The outputs interleave: 102, 104, 106, 108 and 110 map to 6401–6405, while
                    // 103, 105, 107 and 109 map to 6406–6409. No arithmetic rule replaces the
                    // table, so edit it case by case.
                    paraOrder = "6406";
                    break;

                case "104":
                    paraOrder = "6402";
                    break;

                case "105":
                    paraOrder = "6407";
                    break;

                case "106":
                    paraOrder = "6403";
                    break;

                case "107":
                    paraOrder = "6408";
                    break;

                case "108":
                    paraOrder = "6404";
                    break;

                case "109":
                    paraOrder = "6409";
                    break;

                case "110":
                    paraOrder = "6405";
                    break;

                case "111":
                    paraOrder = "6410";
                    break;

                case "112":
                    paraOrder = "6411";
                    break;

                case "114":
                    paraOrder = "6412";
                    break;

                case "115":
                    paraOrder = "6400";
                    break;

                case "116":
                    paraOrder = "6420";
                    break;

                case "117":
                    paraOrder = "6421";
                    break;

                case "118":
                    paraOrder = "6429";
                    break;

                case "119":
                    paraOrder = "6433";
                    break;

                case "120":
                    paraOrder = "6434";
                    break;

                case "121":
                    paraOrder = "6415";
                    break;

                case "122":
                    paraOrder = "6416";
                    break;

                case "127":
                    paraOrder = "6435";
                    break;

                //reset
                case "128":
                    paraOrder = "6458";
                    break;

                case "129":
                    paraOrder = "6459";
                    break;

                case "130":
                    paraOrder = "6445";
                    break;

                case "131":
                    paraOrder = "6447";
                    break;

                case "132":
                    paraOrder = "6448";
                    break;

                case "133":
                    paraOrder = "6449";
                    break;

                case "134":
                    paraOrder = "6450";
                    break;

                case "135":
                    paraOrder = "6451";
                    break;

                case "136":
                    paraOrder = "6452";
                    break;

                case "137":
                    paraOrder = "6453";
                    break;

                case "138":
                    paraOrder = "6454";
                    break;

                case "139":
                    paraOrder = "6484";
                    break;

                case "140":
                    paraOrder = "6485";
                    break;

                case "141":
                    paraOrder = "6486";
                    break;

                case "142":
                    paraOrder = "6487";
                    break;

                case "143":
                    paraOrder = "6488";
                    break;

                case "144":
                    paraOrder = "6491";
                    break;

                case "145":
                    paraOrder = "6492";
                    break;

                //off
                case "160":
                    paraOrder = "6460";
                    break;

                case "161":
                    paraOrder = "6461";
                    break;

                case "162":
                    paraOrder = "6467";
                    break;

                case "163":
                    paraOrder = "6489";
                    break;
            }
            // Returns the parameter itself, reassigned when a case matched or still holding the
            // caller's input when none did.
            return paraOrder;

        }//ConverOrder方法结束
        /// <summary>
        /// Inverse of ConverOrder: turns a translated code back into the program's own code by
        /// exact string match and returns unmatched input unchanged. Passing an untranslated code
        /// such as "102" therefore gives "102" back.
        /// </summary>
        public static String ConverOrderReverse(String paraOrder)
        {
            switch (paraOrder)
            {
                //above

                case "100":
                    // The input "100" is listed here as well and also maps to an empty string, so
                    // calling either method on "100" gives "".
                    paraOrder = "";
                    break;

                //on
                case "6401":
                    paraOrder = "102";
                    break;

                case "6406":
                    paraOrder = "103";
                    break;

                case "6402":
                    paraOrder = "104";
                    break;

                case "6407":
                    paraOrder = "105";
                    break;

                case "6403":
                    paraOrder = "106";
                    break;

                case "6408":
                    paraOrder = "107";
                    break;

                case "6404":
                    paraOrder = "108";
                    break;

                case "6409":
                    paraOrder = "109";
                    break;

                case "6405":
                    paraOrder = "110";
                    break;

                case "6410":
                    paraOrder = "111";
                    break;

                case "6411":
                    paraOrder = "112";
                    break;

                case "6412":
                    paraOrder = "114";
                    break;

                case "6400":
                    paraOrder = "115";
                    break;

                case "6420":
                    paraOrder = "116";
                    break;

                case "6421":
                    paraOrder = "117";
                    break;

                case "6429":
                    paraOrder = "118";
                    break;

                case "6433":
                    paraOrder = "119";
                    break;

                case "6434":
                    paraOrder = "120";
                    break;

                case "6415":
                    paraOrder = "121";
                    break;

                case "6416":
                    paraOrder = "122";
                    break;

                case "6435":
                    paraOrder = "127";
                    break;

                //reset
                case "6458":
                    paraOrder = "128";
                    break;

                case "6459":
                    paraOrder = "129";
                    break;

                case "6445":
                    paraOrder = "130";
                    break;

                case "6447":
                    paraOrder = "131";
                    break;

                case "6448":
                    paraOrder = "132";
                    break;

                case "6449":
                    paraOrder = "133";
                    break;

                case "6450":
                    paraOrder = "134";
                    break;

                case "6451":
                    paraOrder = "135";
                    break;

                case "6452":
                    paraOrder = "136";
                    break;

                case "6453":
                    paraOrder = "137";
                    break;

                case "6454":
                    paraOrder = "138";
                    break;

                case "6484":
                    paraOrder = "139";
                    break;

                case "6485":
                    paraOrder = "140";
                    break;

                case "6486":
                    paraOrder = "141";
                    break;

                case "6487":
                    paraOrder = "142";
                    break;

                case "6488":
                    paraOrder = "143";
                    break;

                case "6491":
                    paraOrder = "144";
                    break;

                case "6492":
                    paraOrder = "145";
                    break;

                //off
                case "6460":
                    paraOrder = "160";
                    break;

                case "6461":
                    paraOrder = "161";
                    break;

                case "6467":
                    paraOrder = "162";
                    break;

                case "6489":
                    paraOrder = "163";
                    break;
            }
            return paraOrder;

        }//ConverOrderReverse方法结束

    }//class结束

}//namespace结束
