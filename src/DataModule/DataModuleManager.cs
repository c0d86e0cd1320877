using System.Collections.Generic;

namespace DataModule
{
	/// <summary>
	/// 配置表管理
	/// </summary>
	public class DataModuleManager : Singleton<DataModuleManager>
	{
		/// <summary>
		/// BUFF表，按ID索引 (TableTestData.loadAllData读取并缓存)
		/// </summary>
		public Dictionary<int, TableTestData> TableTestData_Dictionary
		{
			get { return TableTestData.loadAllData(); }
		}
	}
}
