/*
 * Bundles an IP, an id, a command, three info strings and a database connection so they can be
 * passed around as one object.
 */
using System.Data.SqlClient;
using DMS.Common;


namespace nordaRex
{
    public class publicInfo
    {
        public string sip;
        public string sid;
        public string sCommand;
        public string sinfo;
        public string sinfo2;
        public string sinfo3;
        public SqlServerConnection conn;

        /// <summary>
        /// Assigns each argument to its field in parameter order, without checking any of them.
        /// </summary>
        public publicInfo(string ip,string id,string sCommandt, string sinfot,string sinfo2t,string sinfo3t,SqlServerConnection connt)
        {
            this.sip=ip;
            this.sid = id;
            this.sCommand = sCommandt;
            this.sinfo = sinfot;
            this.sinfo2 = sinfo2t;
            this.sinfo3 = sinfo3t;
            this.conn = connt;
        }
    }
}
