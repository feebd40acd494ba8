/*
 * Login result command routed as CmdType_NetLogin; HotFixLoginSceneLogic treats nState 0 as
 * success.
 */
namespace HotFix
{
	public class Cmd_NetLogin : HotFixBaseCommandData
	{
		public override HotFixCommandType VGetCommandType()
		{
			return HotFixCommandType.CmdType_NetLogin;
		}


		public int nState;
	}
}
