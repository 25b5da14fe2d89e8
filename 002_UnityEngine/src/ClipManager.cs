/*
 * Tracks ammo for one weapon as two LockFloat pools, a loaded clip and a reserve, each with a
 * current value V and a cap max. Pickups go to the reserve, shots take one round from the clip,
 * and PutReserveToEquip moves rounds from the reserve into the clip. Shot1Clip does not check the
 * count itself, so callers check HasEnoughClipToShot first, as Test_ClipManager does.
 */
using UnityEngine;

[System.Serializable]
public class ClipManager {
    [SerializeField]
    public string WeapenName = "無名武器";
    /// <summary>
    /// 你可以獲得的子彈數量
    /// </summary>
    [SerializeField]
    public LockFloat EquipClip;//彈夾

    [SerializeField]
    public LockFloat ReserveClip;//存備彈倉

    /// <summary>
    /// 獲取一批子彈，並獲得超出的數量
    /// </summary>
    /// <param name="count"></param>
    /// <param name="OverMaxCount"></param>
    public void GetClip(float count, out float OverMaxCount) {
        if ((ReserveClip.V + count) > ReserveClip.max) {
            // The excess is measured before adding: with V 8, max 10 and count 5, OverMaxCount is
            // 3.
            OverMaxCount = (ReserveClip.V + count) - ReserveClip.max;
        } else {
            OverMaxCount = 0;
        }
        ReserveClip.V += count;
    }

    /// <summary>
    /// 有足夠的子彈可以射擊
    /// </summary>
    /// <returns></returns>
    public bool HasEnoughClipToShot() {
        return EquipClip.V >= 1;
    }

    /// <summary>
    /// 存備彈替換彈夾中心
    /// </summary>
    public void PutReserveToEquip() {
        float needCount = EquipClip.max - EquipClip.V;//需要的量
        // Only what the clip lacks and the reserve holds is moved: a clip at 2 of 6 with a reserve
        // of 3 needs 4, so 3 move.
        float pickCount = Mathf.Min(ReserveClip.V, needCount);

        EquipClip.V += pickCount;
        ReserveClip.V -= pickCount;
    }

    /// <summary>
    /// 把存備彈填成最大
    /// </summary>
    public void SetReserveClipMax() {
        ReserveClip.V = ReserveClip.max;
    }

    /// <summary>
    /// 射擊子彈
    /// </summary>
    public void Shot1Clip() {
        EquipClip.V -= 1;
    }

    public override string ToString() {
        string str = WeapenName + ":";

        str += EquipClip.V + "/" + EquipClip.max + "/" +
            ReserveClip.V + "/" + ReserveClip.max;

        return str;
    }
}
