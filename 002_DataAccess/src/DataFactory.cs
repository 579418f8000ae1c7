/*
 * Returns the SVData implementation for the database type; with the fixed SqlServer type, that is
 * always SVSqlData.
 */
namespace DataAccess
{
	public class DataFactory
	{
		public DataFactory()
		{
		}
		
		public static SVData GetSVDataObj()
		{
			DBTypeEnum sDBType = DBCommon.GetDBType();
			if (sDBType == DBTypeEnum.SqlServer)
			{
				return new SVSqlData();
			}
			else
			{
				// 数据库配置错误
				throw new System.Exception("Error:GetDataAccessObjectInstance()No constring");
			}
		}
	}
	
}
