/*
 * Drives the ammo icon each frame from the player's equipped clip and shot timer. A full clip
 * shows the icon only while k is held. An empty clip plays a tilt-and-reset animation timed by the
 * timer's Cycle. A partly filled clip tilts according to GetPercentLessTime. DEBUG records which
 * of the five display cases ran last.
 */
using UnityEngine;
using UnityEngine.UI;

public class BulletUIShower : MonoBehaviour
{

    public Image BulletShower;
    public Sprite[] BulletSpritez;
    public Sprite[] RotatingBulletSpritez;
    public int DEBUG;
    private float ReadyRotate;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The ammo icon shows only in the GameWorld state.
        if (GameManager.The.aState != GameManager.State.GameWorld)
        {
            BulletShower.enabled = false;
            return;
        }
        BulletShower.enabled = true;
        // && binds tighter than ||, so tilt progress resets either on a j press while the icon is
        // upright, or whenever the icon leans more than 45 degrees clockwise (z = 300 gives
        // DeltaAngle -60).
        if (keyboard.DownMoment["j"] && BulletShower.transform.eulerAngles.z == 0 || Mathf.DeltaAngle(0, BulletShower.transform.eulerAngles.z)<-45) {
            ReadyRotate = 0;
        }


        LockFloat aLockFloat = PlayerControl.The.clipManager.EquipClip;
        if(aLockFloat.max == aLockFloat.V){
            if (keyboard.Pressing["k"] && PlayerControl.The.gameObject.activeInHierarchy)
            {
                BulletShower.enabled = true;
                // The sprite arrays are indexed by the clip count, so they need more entries than
                // max.
                BulletShower.sprite = BulletSpritez[(int)aLockFloat.V];
                DEBUG = 1;
            }
            else
            {
                BulletShower.enabled = false;
            }
        }else if (aLockFloat.V <= 0){
            Trigger.Time T = PlayerControl.The.ShotAttackTimer;
            BulletShower.enabled = true;
            // Fills over Cycle seconds: with Cycle 0.5 at 60 frames per second, each frame adds
            // 1/30, so the turn to -45 degrees takes 30 frames before the icon snaps upright.
            ReadyRotate = MathUtil.Lock01(ReadyRotate + GameTimer.DeltaTime / T.Cycle);
            if (ReadyRotate >= 1)
            {
                BulletShower.transform.eulerAngles = new Vector3(0, 0, 0);
                BulletShower.sprite = BulletSpritez[0];
                DEBUG = 2;
            }
            else
            {
                BulletShower.transform.eulerAngles = new Vector3(0, 0, -45 *ReadyRotate);
                BulletShower.sprite = RotatingBulletSpritez[0];
                DEBUG = 3;
            }
        }
        else{
            Trigger.Time T = PlayerControl.The.ShotAttackTimer;
            BulletShower.enabled = true;
            // A value at or below 0 matches neither branch below, which leaves the previous
            // rotation and sprite.
            float value = MathUtil.Lock01(T.GetPercentLessTime());
            if (value >= 1)
            {
                BulletShower.transform.eulerAngles = new Vector3(0, 0, 0);
                BulletShower.sprite = BulletSpritez[(int)aLockFloat.V];
                DEBUG = 4;
            }
            else if (value > 0)
            {
                BulletShower.transform.eulerAngles = new Vector3(0, 0, -45 * value);
                BulletShower.sprite = RotatingBulletSpritez[(int)aLockFloat.V];
                DEBUG =5;
            }


        }
    }
}
