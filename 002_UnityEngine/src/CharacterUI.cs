/*
 * Shows one player's ammo, healing items, adrenaline needles, HP bar and held items. Start picks
 * the player from PlayerControl.PLAYERS by playerIndex, links that player back to this UI and
 * seeds the HP bar. Update then rewrites the counters every frame, and refreshKeys rebuilds the
 * item icons from the player's HasItems list.
 */
using UnityEngine;
using UnityEngine.UI;
//CharacterUI用於顯示人物狀態
//使用方式: 附加於[panel]
public class CharacterUI : MonoBehaviour {

	public UIHandle aUIHandle;    
    public Text BulletText,//彈藥用文字介面取得
                HealBoxText,//大回復餅乾數量用文字介面取得
                HealCupText,//小回復餅乾數量用文字介面取得
                AdrenalineNeedleText;//腎上腺素注射針筒數量用文字介面取得
	public Bar HPBar;//生命值UI
    public Animator HPBarShine;//生命值UI閃爍動畫控制器
    public GameObject Keys;//鑰匙的父物件，即用於顯示所持物品
    public int playerIndex=0;//玩家索引，用於找到玩家控制器
    [HideInInspector]
    public PlayerControl playerControl;//玩家控制器
    public void refreshKeys()
    {
        // Destroy is deferred to the end of the frame, so childCount stays fixed and GetChild(i)
        // reaches every old icon during this loop.
        for(int i=0;i< Keys.transform.childCount; i++)
        {
            Destroy(Keys.transform.GetChild(i).gameObject);
        }
        for(int a=0;a< playerControl.HasItems.Count; a++)
        {
            string ItemName = playerControl.HasItems[a];
            // Each item name must be a key in ItemSystem.Dataz; its Image becomes the sprite of a
            // new icon under Keys.
            Sprite ItemImage = ItemSystem.Dataz[ItemName].Image;
            GameObject icon = new GameObject();
            icon.transform.SetParent(Keys.transform,false);
            Image image = icon.AddComponent<Image>();
            image.sprite = ItemImage;
        }
        
    }
	void Start () {
        
        // With fewer players than playerIndex + 1, for example index 1 and one player, the UI
        // disables itself so Update never reads an unset playerControl.
        if (playerIndex >= PlayerControl.PLAYERS.Count)
        {
            print("玩家" + (playerIndex + 1) +"不設定UI");
            enabled =false;
            return;
        }
        playerControl = PlayerControl.PLAYERS[playerIndex];//取得對應索引的玩家
        playerControl.characterUI = this;//指向本UI
        //初始血量
		HPBar.value = playerControl.HP;//值指向玩家生命值
        
		HPBar.DirectSet(playerControl.HP.V);

        refreshKeys();
	}
	// Update is called once per frame
	void Update () {

		//刷新彈藥顯示
		BulletText.text = playerControl.clipManager.EquipClip.V + "/" + playerControl.clipManager.ReserveClip.V;
		HealBoxText.text = playerControl.HealBox.V.ToString();
		HealCupText.text = playerControl.HealCup.V.ToString();
		AdrenalineNeedleText.text = playerControl.AdrenalineNeedle.V.ToString();

	}
}
