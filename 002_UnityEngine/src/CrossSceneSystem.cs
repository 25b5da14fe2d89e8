/// <summary>
/// Scene switching for flow scripts ("go,&lt;scene&gt;") and NormalCommand.GoScene. The load
/// happens at the end of the frame, as scene.Go does it; the flow that asked goes with the old
/// scene.
/// </summary>
public class CrossSceneSystem
{
    public static readonly CrossSceneSystem The = new CrossSceneSystem();

    public void GoScene(string sceneName)
    {
        scene.Go(sceneName);
    }
}
