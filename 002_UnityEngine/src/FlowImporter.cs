using System.Collections.Generic;
using UnityEngine;

public class FlowImporter : BGWBase
{
    [MultilineAttribute]
    public string data;
    public bool Refresh;
    public void SetDataToFlow()
    {
        // Splits on '\n' only. A trailing newline or a blank line gives empty entries, and '\r'
        // stays in each line.
        string[] datas = data.Split('\n');
        var aflow = GetComponent<flow>();
        // Replaces the whole queue rather than appending to it.
        aflow.WaitToDo.Clear();
        aflow.WaitToDo.AddRange(datas);
    }
    // Start is called before the first frame update
    private void Start()
    {
        SetDataToFlow();
    }

    // Update is called once per frame
    private void Update()
    {
        // Inspector toggle that acts as a one-shot reload.
        if (Refresh)
        {
            Refresh = false;
            SetDataToFlow();
        }
    }
}
