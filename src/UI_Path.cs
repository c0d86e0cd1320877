/*
 * Keeps path strings for UI prefabs, grouped as win, part and cell. The fields are static but not
 * readonly, so any code can reassign them at runtime.
 */
using UnityEngine;

public static class UI_Path
{

	public static  string Win_Eternity ="ui/Prefab/win/Win_Eternity";
	public static  string Win_ErrorNetwork = "ui/Prefab/win/Win_ErrorNetwork";
	/// <summary>
	/// The field name differs from the prefab name: Win_GameMain points to Win_Main.
	/// </summary>
	public static  string Win_GameMain = "ui/Prefab/win/Win_Main";
	public static  string Win_Game = "ui/Prefab/win/Win_Game";
	public static  string Win_OfflineEarnings = "ui/Prefab/win/Win_OfflineEarnings";
	public static  string Win_GameEndEarnings= "ui/Prefab/win/Win_GameEndEarnings";
	public static  string  Win_Review= "ui/Prefab/win/Win_Review";
	/// <summary>
	/// From here on, the folder is spelled prefab in lowercase, while the paths above use Prefab;
	/// each path is used exactly as written.
	/// </summary>
	public static string Win_Settings = "ui/prefab/win/Win_Settings";
	public static string Win_ShareTip = "ui/prefab/win/Win_ShareTip";
	public static string Win_BombTip = "ui/prefab/win/Win_BombTip";
	public static string Win_UserPolicy = "ui/prefab/win/Win_UserPolicy";
	public static string Win_ExitGame = "ui/prefab/win/Win_ExitGame";
	public static string Win_BuyVIP = "ui/prefab/win/Win_BuyVIP";
	public static string Win_Tutorial = "ui/prefab/win/Win_Tutorial";
	public static string Win_Tutorial_Fishing= "ui/prefab/win/Win_Tutorial_Fishing";
	public static string Win_Tutorial_Upgrade= "ui/prefab/win/Win_Tutorial_Upgrade";
	public static string Win_Treasure= "ui/prefab/win/Win_Treasure";

	public static string Part_LoginMenu = "ui/Prefab/part/Part_LoginMenu";

	/// <summary>
	/// The prefab name here starts with a lowercase cell, unlike the field name.
	/// </summary>
	public static string Cell_AnyKey = "ui/Prefab/cell/cell_anyKey";

	

}
