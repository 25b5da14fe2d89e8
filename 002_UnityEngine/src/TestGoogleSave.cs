using UnityEngine;
using UnityEngine.UI;

public class TestGoogleSave : MonoBehaviour
{
    public InputField inputField;

    public float ep = 0;
    public void setEp() {
        // float.Parse throws on empty or non-numeric input.
        ep = float.Parse(inputField.text);
        DataCenter.setOrAddValueForFloatTable("ep", ep);
    }

    public void getEp() {

    }

    public void tableEpToThisEp() {
        
    }

    public void clearAllSave() {
        // Deletes every save kept by f.
        f.DeleteAll();
    }
}
