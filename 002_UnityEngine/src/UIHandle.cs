/*
 * Builds the in-game item panel and opens the escape menu. Refresh points ItemSystem's current
 * list at the man's list and builds the item table if needed. It then replaces all item boxes with
 * one ItemBox per held ID and selects ChooseIndex. SelectNew highlights the chosen box and scrolls
 * the content one step when the box leaves the MinY to MaxY band. Update opens EscapeMenu on
 * Escape unless the game is dying or the menu is already open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class UIHandle : MonoBehaviour
{

    public bool CanChangeMan;
    public Animator CharacterAnimator;
    public Text CharacterName;
    public int ChooseIndex;
    public ESCMenu EscapeMenu;
    public GameObject FullIntroducePanel;
    public Text FullIntroduceText;
    public bool IsManCharacter = true;
    public List<ItemBox> ItemBoxz = new List<ItemBox>();
    public bool IsChanging;
    public GameObject Item;
    public ItemBox ItemBoxPrefab;
    public GameObject ItemContent;
    public GameObject JIcon;
    public GameObject KIcon;
    public GameObject IIcon;
    public GameObject Flamethrower;
    public Image JManKeyShower;
    public Sprite JManKnife;
    public Sprite JManGun;
    public Sprite JWomanAxe;
    public Sprite JWomanCigaretteLighter;
    public Image JWomanKeyShower;
    public Bar ManHPBar;
    public Bar WomanHPBar;
    public GameObject ManJIcon;
    public GameObject ManKIcon;
    public GameObject ManIIcon;
    public float MinY;
    public GameObject Monster3JumpFace;
    public GameManager.State OldState;
    public Animator PlayerHPBarAniamtor;
    public Animator ManHPBarAnimator;
    public Animator WomanHPBarAnimator;
    public int LineBoxCount = 7;
    public float MaxY = 100;
    public float MoveContent = 10;
    public Text ShowIntroduceText;
    public Text MissionText;
    public Bar WomanFlamethrower;
    public GameObject WomanJIcon;
    public GameObject WomanKIcon;
    public GameObject WomanIIcon;



    #region UI板塊。

    public void Refresh()
    {

        // This shares the list object rather than copying it, so ItemSystem's add and remove calls
        // then edit the man's list.
        ItemSystem.PlayerHasItemz = ItemSystem.ManPlayerHasItemz;
        // Must come before the loop below, which looks up each ID in Dataz; an ID missing from it
        // throws KeyNotFoundException.
        ItemSystem.DatabaseSetDataz();

        ItemBoxz.Clear ();

        // Destroy takes effect at the end of the frame, so childCount stays the same during this
        // loop and the old boxes still exist alongside the new ones until then.
        for (int i = 0; i < ItemContent.transform.childCount; i++)
        {
            Destroy(ItemContent.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < ItemSystem.PlayerHasItemz.Count; i++)
        {
            string ID = ItemSystem.PlayerHasItemz[i];
            ItemBox aItemBox = Instantiate(ItemBoxPrefab, ItemContent.transform);

            aItemBox.ID = ID ;
            aItemBox.aImage.sprite = ItemSystem.Dataz[ID].Image;

            ItemBoxz.Add (aItemBox);
        }

        if (ItemBoxz.Count > 0)
        {
            // ChooseIndex must be below the new count.
            ItemBoxz[ChooseIndex].SelectIs = true;
        }

    }

   
    public void RefreshAllPlayerItem()
    {
        PlayerControl.doForAllPlayers((p) =>
        {
            p.characterUI.refreshKeys();
        });
    }

    public void ShowMonster3JumpFace()
    {
        Monster3JumpFace.SetActive(true);
    }

    private void Awake()
    {
    }

    private void OnEnable()
    {
    }

    void SelectNew()
    {

        ItemBoxz [ChooseIndex].SelectIs = true;
        print(ItemBoxz[ChooseIndex].transform.position);
        // Compares world y: below MinY the content moves up by MoveContent, above MaxY it moves
        // down by it, one step per call.
        if (ItemBoxz[ChooseIndex].transform.position.y < MinY)
        {

            ItemContent.transform.Translate(0, MoveContent, 0);
        }
        else if (ItemBoxz[ChooseIndex].transform.position.y > MaxY)
        {
            ItemContent.transform.Translate(0, -(MoveContent), 0);
        }
        print(ItemBoxz[ChooseIndex].transform.localPosition);
    }

    IEnumerator Start()
    {
        Item.SetActive(false);
        Refresh ();

        yield return new WaitForEndOfFrame();
    }

    private void Update()
    {
        if (UIInput.GetEscapeKeyDown ()
            && GameManager.The.aState != GameManager.State.intoDie 
            && GameManager.The.aState != GameManager.State.GameDie 
            && !EscapeMenu.gameObject.activeInHierarchy)
        {
            OldState = GameManager.The.aState;
            print(OldState.ToString ());
            GameManager.The.aState = GameManager.State.EscapeMenu;
            // Pausing StartCanvas's animator freezes its animation while the escape menu is open.
            GameManager.The.StartCanvas.GetComponent<Animator>().speed = 0;
            EscapeMenu.gameObject.SetActive (true);
        }
    }



    #endregion
};
