using Newtonsoft.Json;

namespace DataModule
{
	/// <summary>
	/// Empty base type for rows loaded from JSON tables, such as TableTestData.
	/// </summary>
	[System.Serializable]
	/// <summary>
	/// 配置数据基类 
	/// </summary>
	public class DataModuleBase
	{

	}
}
