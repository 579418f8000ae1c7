/*
 * Lazily loads the metadata dataset from four tables and keeps it in a static field for later
 * reads. The first successful read of MetaObject fills a new SVMeta and caches it, and later reads
 * return that same instance. If loading fails, the property returns null and nothing is cached, so
 * the next read tries the whole load again.
 */
using System;
using DataAccess;


namespace BusinessControl
{
    public class MetaObjs
    {
        static SVMeta oMeta = null;

        private MetaObjs()
        {
        }

        public static SVMeta MetaObject
        {
            get
            {
                if (oMeta != null) return oMeta;
                
                try
                {
                    BaseOperator oper = BaseOperator.GetDataAccessObjectInstance();
                    try
                    {
                        SVMeta meta = new SVMeta();
                        oper.FillDataSet(meta, "select * from METAOBJRELATIONS order by PARENTREL_IDN", "METAOBJRELATIONS");
                        oper.FillDataSet(meta, "select * from METAOBJECTS", "METAOBJECTS");
                        oper.FillDataSet(meta, "select * from METAOBJATTRRELATIONS", "METAOBJATTRRELATIONS");
                        oper.FillDataSet(meta, "select * from METAATTRIBUTES", "METAATTRIBUTES");
                        // The cache is set only after all four fills succeed, so a partly filled
                        // dataset is never kept.
                        oMeta = meta;

                    }
                    catch (Exception e)
                    {
                        throw e;
                    }
                    finally
                    {
                        // The data access object is closed whether the fills succeed or throw.
                        if (oper != null)
                            oper.Close();
                    }
                }
                catch (Exception)
                {
                    // Any load failure is turned into a null result instead of an exception.
                    return null;
                }
                return oMeta;
            }
        }

    }
}
