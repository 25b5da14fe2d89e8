using UnityEngine;

/// <summary>
/// Mini-game 1, connect the circuit: the wire pieces start turned away from their right angle
/// (z = 0), and the player picks one with left/right and turns it a quarter with Survey. The
/// object is active only while a game runs. The result goes into the float table, where the
/// story's "［如果［接電路小遊戲［成功｜失敗｜受傷中斷｜玩家中斷" reads it.
/// </summary>
public class SmallGame1_ConnectedCircuit : MonoBehaviour
{
    public enum Result
    {
        None,
        Solved,
        TimeOut,
        Hurt,
        PlayerQuit,
    }

    public const string ResultKey = "SmallGame1_ConnectedCircuit.result";

    public Transform[] pieces;
    /// <summary>
    /// Optional marker moved onto the chosen piece.
    /// </summary>
    public GameObject cursor;
    /// <summary>
    /// Seconds of game time (GameTimer) before the game is lost.
    /// </summary>
    public float timeLimit = 30f;
    public float time;
    public int index;
    /// <summary>
    /// Quarter turns of each piece away from its right angle.
    /// </summary>
    public int[] turns;

    PlayerControl player;
    float lastHP;

    /// <summary>
    /// Shows the game (the object may be inactive) and scrambles every piece by 1 to 3 quarter
    /// turns. The story keeps the player uncontrollable; the end gives control back.
    /// </summary>
    public void Play(PlayerControl playerControl)
    {
        player = playerControl;
        lastHP = player.HP.V;
        time = 0;
        index = 0;
        turns = new int[pieces.Length];
        for (int i = 0; i < pieces.Length; i++)
        {
            turns[i] = Random.Range(1, 4);
            showTurn(i);
        }

        DataCenter.setOrAddValueForFloatTable(ResultKey, (int) Result.None);
        gameObject.SetActive(true);
    }

    void Update()
    {
        if (!player)
        {
            return;
        }

        // Any loss of HP, however small, breaks the game off; healing does not.
        if (player.HP.V < lastHP)
        {
            end(Result.Hurt);
            return;
        }

        lastHP = player.HP.V;

        var input = player.aPlayerControlInput;
        if (input.DownOnceDown)
        {
            end(Result.PlayerQuit);
            return;
        }

        if (input.LeftOnceDown)
        {
            index = (index + pieces.Length - 1) % pieces.Length;
        }

        if (input.RightOnceDown)
        {
            index = (index + 1) % pieces.Length;
        }

        if (Input.GetKeyDown(input.Survey))
        {
            turns[index] = (turns[index] + 1) % 4;
            showTurn(index);
        }

        if (cursor)
        {
            cursor.transform.position = pieces[index].position;
        }

        if (solved())
        {
            end(Result.Solved);
            return;
        }

        time += GameTimer.DeltaTime;
        if (time >= timeLimit)
        {
            end(Result.TimeOut);
        }
    }

    bool solved()
    {
        for (int i = 0; i < turns.Length; i++)
        {
            if (turns[i] != 0)
            {
                return false;
            }
        }

        return true;
    }

    void showTurn(int i)
    {
        pieces[i].localEulerAngles = new Vector3(0, 0, turns[i] * 90);
    }

    void end(Result result)
    {
        DataCenter.setOrAddValueForFloatTable(ResultKey, (int) result);
        player.Controllable = true;
        player = null;
        gameObject.SetActive(false);
    }
}
