/*
 * Scene kinds as integers; U3DToHotFixHelp.OnSceneLoaded maps scene names onto them.
 */
namespace HotFix
{
    public enum HotFixT_LogicSceneType
    {
        E_Main = 0,
        E_Fight = 1,
        E_Login=2,
        E_Lobby =3,
    }
}
