using UnityEngine;

/// <summary>
/// A room of the episode. Its units (player, Lucy) sit under unitz. ClampInSmallScene keeps them
/// inside the bounds of the room's own Collider2D (a trigger box over the room). bgm is the room's
/// music, played while the player is in the room.
/// </summary>
public class SmallScene : MonoBehaviour
{
    /// <summary>
    /// The room object itself when not set.
    /// </summary>
    public GameObject unitz;
    public ASound bgm;

    // The room music playing now, stopped when another room's music starts.
    static ASound playingBgm;

    void Awake()
    {
        if (!unitz) unitz = gameObject;
    }

    void Start()
    {
        // The room the player starts in plays its music.
        if (Player.active && Player.active.inSmallScene == this)
        {
            tryPlayBgm(this);
        }
    }

    /// <summary>
    /// Stops the room music playing now and plays smallScene's from the start, looping. A null
    /// room, or one without bgm, leaves it silent.
    /// </summary>
    public static void tryPlayBgm(SmallScene smallScene)
    {
        ASound next = smallScene ? smallScene.bgm : null;
        if (playingBgm)
        {
            playingBgm.stop();
        }
        playingBgm = next;
        if (next)
        {
            next.audioSource.loop = true;
            next.play();
        }
    }
}
