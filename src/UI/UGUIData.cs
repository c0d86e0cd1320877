/*
 * Name and Resources path UGUIManager uses to find or load its UI root.
 */
namespace UI
{
    public class UGUIData
    {
        public const string uirootname = "UGUIRoot";
        public const string uiroot_path = "ui/prefab/UGUIRoot";
    }
}
