/*
 * Starts the Talk dialogue with all players once enough PlayerChecker areas each hold at least one
 * player, then disables itself.
 */
using UnityEngine;

public class TalkTriggerMultiPlayer : MonoBehaviour
{
    public PlayerChecker[] playerCheckers;

    /// <summary>
    /// 需要幾個箱子有Player
    /// </summary>
    [HeaderAttribute("需要幾個箱子有Player")]
    public int needAreaSetPlayerCount = 2;

    public System.Action OnTalkOver;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // With three checkers and players in two of them, the count is 2, which meets the default
        // need of 2.
        int areasWithPlayerCount = 0;

        for (int i = 0; i < playerCheckers.Length; i++) {
            if (playerCheckers[i].Players.Count > 0) {
                areasWithPlayerCount ++;
            }
        }

        if (areasWithPlayerCount >= needAreaSetPlayerCount) {
            var aAVGSystem = ManyAvgManager.active.GetBigAvg;
            aAVGSystem.callObject = gameObject;
            aAVGSystem.OnEnd = OnTalkOver;
            aAVGSystem.StartStoryWithPlayers(Talk);
            // Deactivating stops Update, so the dialogue starts once per activation.
            gameObject.SetActive(false);
        }

    }

    public TextAsset Talk;
    
}
