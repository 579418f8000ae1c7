/*
 * Builds a small XML document in memory and saves it to a fixed file path. WriterDisXml creates
 * the document and its root, then the Addnode helpers look up a parent by XPath in that shared
 * document and append new elements under it. The helpers read the xmldoc field, so they work only
 * after WriterDisXml has created it in the same call.
 */
namespace ZaltaLin
{
    public class CTransXmlWriter
    {
        System.Xml.XmlDocument xmldoc;
        System.Xml.XmlNode xmlnode;
        System.Xml.XmlElement xmlelem;

        /// <summary>
        ///构造函数
        /// </summary>

        public CTransXmlWriter()
        {
        }

        /// <summary>
        /// 生成配置文件
        /// </summary>
        public void WriterDisXml()
        {
            xmldoc = new System.Xml.XmlDocument();

            //加入XML的声明段落;
            System.Xml.XmlDeclaration xmldecl;

            xmldecl = xmldoc.CreateXmlDeclaration("1.0", "gb2312", null);

            xmldoc.AppendChild(xmldecl);

            //加入一个根元素
            xmlelem = xmldoc.CreateElement("", "DISPACKET", "");
            xmldoc.AppendChild(xmlelem);
            //加入几个子元素

            string[] arr = new string[3] { "TASK_STATUS", "LAST_STATUS", "LAST_END" };

            // Produces DISPACKET, then SV_TASK, then three empty children TASK_STATUS, LAST_STATUS
            // and LAST_END in array order.
            Addnode("DISPACKET", "SV_TASK", arr);

            xmldoc.Save("F:\\work\\program\\network_socket\\ZaltaLin\\ZaltaLin\\data.xml");
        }

        private void Addnode(string nodename, string addnodename)
        {

            //找到制定的节点
            System.Xml.XmlNode root = xmldoc.SelectSingleNode(nodename);

            //创建一个新的节点
            System.Xml.XmlElement element1 = xmldoc.CreateElement(addnodename);

            //把新节点加入到制定的节点中去
            root.AppendChild(element1);
        }

        /// <summary>
        /// The parent is found with SelectSingleNode, so nodename is an XPath. If it matches
        /// nothing, root is null and the final AppendChild throws.
        /// </summary>
        private void Addnode(string nodename, string addnodename, string[] addnextnode)
        {

            //找到制定的节点
            System.Xml.XmlNode root = xmldoc.SelectSingleNode(nodename);

            //创建一个新的节点
            System.Xml.XmlElement element1 = xmldoc.CreateElement(addnodename);

            for (int i = 0; i < addnextnode.Length; i++)
            {
                System.Xml.XmlElement element2 = xmldoc.CreateElement(addnextnode[i].ToString());
                element1.AppendChild(element2);
            }

            //把新节点加入到制定的节点中去
            root.AppendChild(element1);
        }


    }
}
