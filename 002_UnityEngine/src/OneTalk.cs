using UnityEngine;

public class OneTalk : MonoBehaviour
{
    public AVGSystem aAVGSystem;
    public TextAsset Story;
    public ForeverGameObject aForeverGameObject;

    // Start is called before the first frame update
    void Start()
    {
        aAVGSystem.gameObject.SetActive(true);
        // Calls the persistent object's disable hook on start as the AVG system turns on.
        aForeverGameObject.OnBGWDisable();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
