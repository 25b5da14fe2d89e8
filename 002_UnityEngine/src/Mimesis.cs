/*
 * A Monster that disguises itself as a scene item and reverts when the player count in an
 * induction area changes. PlayChange plays the "change" animation and sound and shows targetShow
 * at this object's position. It also points the induction area's callback at PlayChangeBack.
 * PlayChangeBack moves this object and the wrapped monster to the disguise, plays "change-back",
 * hides targetShow and reactivates the monster. Awake creates the induction area and Start
 * attaches it under targetShow, so the sensing area travels with the disguise.
 */
using UnityEngine;

public class Mimesis : Monster
{
    public ASound deformSound;
    public Animator animator;
    public enum AnimateType
    {
        change, changeBack
    }
    public AnimateType type;

    public InductionArea inductionAreaPrefab;
    public InductionArea inductionArea;
    public Monster monster;

    public SceneItem targetShow;
    public SceneItem[] TatgetSceneItemzPrefab;
    public enum MimesisType
    {
        noneChange,
        cup,
        ammo,
        bowl,
        box01,
        box02,
        water
    }


    public void PlayChange()
    {
        type = AnimateType.change;
        gameObject.SetActive(true);

        animator.Play("change");

        deformSound.mainTransform = transform;
        deformSound.play();

        targetShow.gameObject.SetActive(true);
        targetShow.transform.position = transform.position;

        // The callback is replaced, not added to, so any earlier handler on this area stops
        // firing.
        inductionArea.OnInsidePlayerCountChange = () => { PlayChangeBack(); };
    }

    public void PlayChangeBack()
    {
        deformSound.mainTransform = monster.transform;
        deformSound.play();

        type = AnimateType.changeBack;
        gameObject.SetActive(true);

        // The chained assignment puts both objects on the disguise's spot before the revert
        // animation plays.
        monster.transform.position = transform.position = targetShow.transform.position;

        animator.Play("change-back");

        targetShow.gameObject.SetActive(false);
        monster.gameObject.SetActive(true);
        monster.transform.position = transform.position;
    }

    void Awake()
    {
        // The area is a separate instance from the prefab, so OnDestroy must destroy it
        // explicitly.
        inductionArea = Instantiate(inductionAreaPrefab);
    }

    void ChangeOver()
    {
        gameObject.SetActive(false);
    }

    void ChangeStart()
    {

    }

    // Start is called before the first frame update
    void Start()
    {
        // Zero local position centres the sensing area on the disguise.
        inductionArea.transform.SetParent(targetShow.transform);

        inductionArea.transform.localPosition = Vector3.zero;

        base.Start();
    }

    void OnDestroy()
    {
        // Unity's bool test is false for already-destroyed objects, so each Destroy runs only on a
        // live object; base.OnDestroy then removes this monster from GameManager.AliveMonsterz.
        if (inductionArea)
            Destroy(inductionArea.gameObject);
        if (targetShow)
            Destroy(targetShow.gameObject);

        base.OnDestroy();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
