/*
 * Returns the table row for id from DataModuleManager, or null when none exists.
 */
using DataModule;
/// <summary>
///BUFF表
/// </summary>
public class GameDataTable
{
	public static TableTestData GetTableTestData(int id)
	{
		TableTestData tableTest;
		DataModuleManager._instance.TableTestData_Dictionary.TryGetValue(id, out tableTest);
		return tableTest;
	}
}
