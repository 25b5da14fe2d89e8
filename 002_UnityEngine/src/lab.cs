/*
 * Times 50,000 calls each through call and through SendMessage, once for a method that takes an
 * object array and once for a parameterless one, and prints each elapsed time. A is a property
 * that clamps writes to the range min to max.
 */
using System;
using UnityEngine;

public class lab : CallableMonoBehaviour
{
    public int max = 10;
    public int min;

    [SerializeField]
    [SetProperty("A")]
    private int a;

    public int A
    {
        get
        {
            return a;
        }

        set
        {
            // With max 10 and min 0, writing 15 stores 10 and writing -3 stores 0.
            a = Mathf.Clamp(value, min, max);
        }
    }

    // Use this for initialization
    private void Start()
    {
        // B and C are registered by name in argMethodz and noArgMethodz before any call uses them.
        argMethodz.Add("B", B);
        noArgMethodz.Add("C", C);

        call("B", "", 5, 2d, "ASD", transform);

        var args = new object[] { 1, 2, 3 };
        var now = DateTime.Now;
        for (int i = 0; i < 50000; i++)
        {
            call("B", args);
        }
        print(DateTime.Now - now);

        now = DateTime.Now;
        for (int i = 0; i < 50000; i++)
        {
            // The args array arrives as the single object[] parameter of B.
            SendMessage("B", args);
        }
        print(DateTime.Now - now);

        now = DateTime.Now;
        for (int i = 0; i < 50000; i++)
        {
            call("C");
        }
        print(DateTime.Now - now);

        now = DateTime.Now;
        for (int i = 0; i < 50000; i++)
        {
            SendMessage("C",SendMessageOptions.DontRequireReceiver);
        }
        print(DateTime.Now - now);

    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void B(object[] objz)
    {
    }

    private void C()
    {
    }
}
