using UnityEngine;

/// <summary>
/// Starts the talk when enough players are inside one checker at the same time.
/// </summary>
public class TalkTriggerTogetherPlayer : MonoBehaviour
{
    public bool OneTime = true;

    public PlayerChecker playerChecker;

    /// <summary>
    /// 至少一起有幾個人才能觸發
    /// </summary>
    public int TogetherCount = 2;

    public System.Action OnTalkOver;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(playerChecker.Players.Count >= TogetherCount) {
            var aAVGSystem = ManyAvgManager.active.GetBigAvg;
            aAVGSystem.callObject = gameObject;
            aAVGSystem.OnEnd = OnTalkOver;
            aAVGSystem.StartStoryWithPlayers(Talk);
            // Turning the object off stops Update, so the talk starts once. OneTime is not read
            // here.
            gameObject.SetActive(false);
        }
    }

    public TextAsset Talk;
    
}
