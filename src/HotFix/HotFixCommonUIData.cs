namespace HotFix
{
    public enum gameObjectType
    {
        text,
        image
    }
    
    /// <summary>
    /// Order runs from lowest to highest layer; each level maps to a parent in
    /// HotFixUIManager.GetUILevelParent.
    /// </summary>
    public enum HotFixE_UIWindow_Level
    {
        /// <summary>
        /// HUD
        /// </summary>
        E_UIWindow_Level_HUD,

        /// <summary>
        /// 主界面
        /// </summary>
        E_UIWindow_Level_Menu,

        /// <summary>
        /// 弹出框
        /// </summary>
        E_UIWindow_Level_PopUI,

        /// <summary>
        /// 框框ui
        /// </summary>
        E_UIWindow_Level_MsgBox,

        /// <summary>
        /// 低级别的解锁界面
        /// </summary>
        E_UIWindow_Level_LowLoading,

        /// <summary>
        /// 加载界面
        /// </summary>
        E_UIWindow_Level_Loading,

        /// <summary>
        /// 最高
        /// </summary>
        E_UIWindow_Level_Top,

    }
}
