namespace DataAccess
{
    /// <summary>
    /// Builds SQL fragments that differ between database dialects, so queries can be written once
    /// for each dialect.
    /// </summary>
    public abstract class SVData
    {
        /// <summary>
        /// 对字符拼接的类别
        /// 比如oracle用||, sql用+
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public virtual string JoinStr(params string[] args)
        {
            // The default joins with " + " as in SQL Server, so a call with ("a", "b") gives "a +
            // b"; a dialect that concatenates differently overrides this.
            return string.Join(" + ", args);
        }

        /// <summary>
        /// 获取不存在的关键字
        /// </summary>
        /// <returns></returns>
        public abstract string GetNotinStr();

        /// <summary>
        /// 检验为空 ，可替换的关键字
        /// </summary>
        /// <param name="fieldStr"></param>
        /// <param name="valueStr"></param>
        /// <returns></returns>
        public abstract string GetIsnullStr(string fieldStr, string valueStr);

        /// <summary>
        /// A numeric overload, so the default value goes in without quotes.
        /// </summary>
        public abstract string GetIsnullStr(string fieldStr, double valueStr);

        /// <summary>
        /// 获取时间比较的要求
        /// </summary>
        /// <param name="fieldStr"></param>
        /// <param name="ExistStr"></param>
        /// <returns></returns>
        public abstract string GetTimeCompare(string fieldStr, string ExistStr);
    }
}
