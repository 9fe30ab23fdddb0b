// Stand-in for the Android native plug-in's immersive mode: there are no system bars to hide here.
public class ImmersiveMode : SA_Singleton<ImmersiveMode>
{
	public void EnableImmersiveMode()
	{
	}
}
