/*
 * Test panel for saved values. setEp stores the input field's number as ep and also under "ep" in
 * DataCenter's float table, and clearAllSave calls f.DeleteAll.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestGoogleSave : MonoBehaviour
{
    public InputField inputField;

    public float ep = 0;
    public void setEp() {
        // Empty or non-numeric input stores nothing.
        if (!float.TryParse(inputField.text, out var value)) return;
        ep = value;
        DataCenter.setOrAddValueForFloatTable("ep", ep);
    }

    public void getEp() {

    }

    public void tableEpToThisEp() {
        
    }

    public void clearAllSave() {
        f.DeleteAll();
    }
}
