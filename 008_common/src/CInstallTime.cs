/*
 * Keeps a trial-period record in an encrypted file named svdata.ax in the system folder, and
 * decides at construction whether the program may still run. The constructor either creates the
 * file with a fresh 30-day window or reads the five stored values back. CheckDT then charges whole
 * elapsed days against the remaining count, and Writer rewrites the file. Each line is a
 * "name:value" pair that WriterDT encrypts and ReadDT decrypts. Day, DogMaxNum and Access expose
 * the results afterwards.
 */
using System;
using System.IO;
using System.Text;

namespace common
{

    /// <summary>
    /// CInstallTime 安装可使用时间的管理类
    /// </summary>
    public class CInstallTime 
    {
        /// <summary>
        /// Remaining days; 30 for a new file, otherwise replaced by the stored "remain" value.
        /// </summary>
        private int _idog=30;
        /// <summary>
        /// Door-open count in effect: the stored value, raised to the constructor's argument when
        /// that is larger.
        /// </summary>
        private int _idognum=0;
        private int _idognumnew=0;
        /// <summary>
        /// Only CheckDT clears this; it stays true unless a clock check fails.
        /// </summary>
        private bool  baccess=true;
 
        private System.DateTime _installdt,_enddt,_lastaccess;

        /// <summary>
        /// System folder path; every file access appends "\\svdata.ax" to it.
        /// </summary>
        private string _lstring=System.Environment.GetFolderPath(System.Environment.SpecialFolder.System);

        private FileStream _fin;
        private StreamWriter _tw;
        private StreamReader _tr;
        /// <summary>
        /// Scratch buffer shared by WriterDT, ReadDT's callers and the constructor.
        /// </summary>
        private string _writerstring="";
        #region CInstallTime 构造函数
        /// <summary>
        /// CInstallTime 构造函数
        /// </summary>
        /// <param name="idognum">加密硬件开门的次数,可以是0</param>
        public CInstallTime(int idognum)
        {
            _idognumnew=idognum;
            if(!File.Exists(_lstring + "\\svdata.ax")) // 无写配置文件 
            {
                _idognum=_idognumnew;
                _fin=File.Create(_lstring + "\\svdata.ax");
                _tw=new StreamWriter(_fin,System.Text.Encoding.Default);
                _installdt=DateTime.Now;
                _enddt=_installdt.AddDays((double)30);
                _lastaccess=_installdt;
                WriterDT("installdt:"+_installdt.ToString());
                WriterDT("enddt:"+_enddt.ToString());
                WriterDT("lastaccess:"+_lastaccess.ToString());
                WriterDT("remain:"+_idog.ToString());
                WriterDT("dogMaxNum:"+_idognum.ToString());
				            
                _tw.Close();
                _fin.Close();
            }
            else
            {
                // Each ReadDT call consumes one line, so reads must follow Writer's order:
                // install, end, last access, remain, max count.
                _fin=new FileStream(_lstring + "\\svdata.ax",FileMode.Open,FileAccess.Read);
                _tr=new StreamReader(_fin,Encoding.Default);
                this._writerstring=ReadDT();
                _installdt=System.Convert.ToDateTime(this._writerstring);
                _writerstring=ReadDT();
                _enddt=System.Convert.ToDateTime(this._writerstring);
                _writerstring=ReadDT();
                _lastaccess=System.Convert.ToDateTime(this._writerstring);
                _writerstring=ReadDT();
                _idog=Int32.Parse(_writerstring);
                _writerstring=ReadDT();
                _idognum=Int32.Parse(_writerstring);
                _tr.Close();
                _fin.Close();
                // Passing a smaller count never lowers the stored one; stored 5 with argument 3
                // stays 5.
                if(_idognumnew>_idognum)
                {
                    _idognum=_idognumnew;
                }
                
            }
            // Checking before writing lets the advanced _lastaccess and reduced _idog be saved.
            this.CheckDT();
            this.Writer();
        }
        #endregion;
        #region 有效期
        /// <summary>
        /// 有效期
        /// </summary>
        public int Day
        {
            get
            {
                return _idog;
            }
        }
        #endregion;
        #region 有效开门次数
        /// <summary>
        /// 有效开门次数
        /// </summary>
        public int DogMaxNum
        {
            get
            {
                return _idognum;
            }
        }
        #endregion;
        #region 是否处于可运行状态
        /// <summary>
        /// 是否可运行
        /// </summary>
        public bool  Access
        {
            get
            {
                return baccess;
            }
        }
        #endregion;
        #region 更新配置文件
        /// <summary>
        /// 更新配置文件
        /// </summary>
        private void Writer()
        {
            if(File.Exists(_lstring + "\\svdata.ax"))
            {
                // Deleting and recreating replaces all five lines instead of appending to old
                // ones.
                File.Delete(_lstring + "\\svdata.ax");
                _fin=File.Create(_lstring + "\\svdata.ax");
                _tw=new StreamWriter(_fin,System.Text.Encoding.Default);
                WriterDT("installdt:"+_installdt.ToString());
                WriterDT("enddt:"+_enddt.ToString());
                WriterDT("lastaccess:"+_lastaccess.ToString());
                WriterDT("remain:"+_idog.ToString());
                WriterDT("dogMaxNum:"+_idognum.ToString());
				            
                _tw.Close();
                _fin.Close();
            }
        }
        private void  WriterDT(string  writerstring)
        {
            // The label is encrypted together with its value.
            _writerstring=CDrasavelManaged.EncryptDES(writerstring,"CHANGEME");
            _tw.WriteLine(_writerstring);
        }
        private string ReadDT()
        {
            string lstring="";
            // Any exception is swallowed and lstring is returned as it stood at that point, so the
            // caller's Convert or Parse sees that value.
            try
            {
                lstring=_tr.ReadLine();
                lstring=CDrasavelManaged.DecryptDES(lstring,"CHANGEME");
                // Only the first colon is cut, so colons inside a time value survive; with no
                // colon, IndexOf gives -1 and the whole string is kept.
                lstring=lstring.Substring(lstring.IndexOf(":")+1);
            }
            catch
            {
            }
            return lstring;
        }
        private void CheckDT()
        {
            System.DateTime ti=System.DateTime.Now;
            System.TimeSpan t=new System.TimeSpan(0,0,0);
            // Now must lie between install and end time; a clock before install or past the end
            // denies access.
            if(ti-this._installdt>=t&&this._enddt-ti>=t)
            {
                // A clock earlier than the last recorded access denies access.
                if(ti-this._lastaccess>=t&&this._enddt-ti>=t)
                {
                    {
                        t=ti-this._lastaccess;
                        // Only whole days are charged. If now is 2 days 5 hours after _lastaccess,
                        // 2 is taken from _idog and _lastaccess moves forward exactly 2 days, so
                        // the 5 hours count toward the next day.
                        if(t.Days!=0)
                        {
                            _lastaccess=_lastaccess.AddDays((double)t.Days);
                            _idog-=t.Days;
                            
                        }
                    }
                }
                else
                {
                    baccess=false;
                }

            }
            else
            {
                baccess=false;
            }
        }
        #endregion;
        
    }
}
