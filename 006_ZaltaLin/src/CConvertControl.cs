/*
 * Translates command and status values between the front end and the station side. One method
 * flattens an array of station messages to their status integers, and two string switches map
 * front-end command codes to station order codes and back. All methods are static and use only
 * their arguments, so they can be called in any order; the instance constructor does nothing.
 * Codes missing from a table pass through unchanged, so the result alone does not show whether a
 * code was mapped.
 */
using System.Windows.Forms;

namespace ZaltaLin
{
    public class CConvertControl
    {
        public CConvertControl()
        {
        }

        //整理站点上送数据
        public static int[] ConverTagMessage(CControlOrder.tagMessage[] paratagMessage)
        {
            // The result keeps the input's length and order, so index i of the output is the
            // status of message i. An empty input yields an empty array, and a null array throws
            // at the Length read.
            int[] tempParatagMessage = new int[paratagMessage.Length];
            for (int i = 0; i < paratagMessage.Length; i++)
                tempParatagMessage[i] = paratagMessage[i].iStatus;
            return tempParatagMessage;
        }

        //转换前台送过来的命令
        public static string ConverOrder(string paraOrder)
        {
            // A string switch compares by exact, case-sensitive value, and a null input falls to
            // default and comes back as null. Example: "104" becomes "6402", while an unlisted
            // code such as "113" or "101" is returned as given.
            switch (paraOrder)
            {
                // Code "100" is the only entry that maps to an empty string rather than to an
                // order code.
                case "100":
                    paraOrder ="";
                    break;
                case "102":
                    paraOrder = "6401";
                    break;
                case "103":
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
                default:
                    break;
            }
            return paraOrder;
        }
        public static string ConverOrderReverse(string paraOrder)
        {
            // This undoes ConverOrder for each order code in its table, for example turning "6402"
            // back into "104". The two methods are not exact inverses at one edge: ConverOrder
            // turns "100" into "", but "" here hits default and stays "", and "100" passed here
            // also becomes "". Unlisted inputs, null included, are returned unchanged.
            switch (paraOrder)
            {
                case "100":
                    paraOrder = "";
                    break;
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
                default:
                    break;
            }
            return paraOrder;
        }

    }
}
