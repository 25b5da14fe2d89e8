using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Overlay that shows CPU, managed memory and frame rate, survives scene loads, and samples CPU on
/// a background thread.
/// </summary>
public class CrossGame : MonoBehaviour
{
    // sample interval in seconds
    [Tooltip("In which interval should the CPU usage be updated?")]
    [SerializeField]
    private float                                      updateInterval                             = 1f;
    // cpu usage in 'percent'
    [HeaderAttribute("Output")]
    public float CpuUsage;

    public float FPS = -1f;
    public Trigger.Time FPSTimer;

    public CustumTimer setTimer;

    public KeyCode switchUiShow = KeyCode.F1;

    public Text systemInfo;
    public GameObject ui;

    private Thread       _cpuThread;
    private float        _lastCpuUsage;

    private Vector2Int oldScreenSize;
    private float aspect = 16f / 9f;

    /// <summary>
    /// Gets called when the game object is getting destroyed.
    /// </summary>
    private void OnDestroy()
    {
        if(_cpuThread != null)
        {
            // Thread.Abort is not supported on .NET; the sampling loop ends when it next wakes.
            _cpuThread = null;
        }
    }

    /// <summary>
    /// Gets called when a property was changed in the editor.
    /// </summary>
    private void OnValidate()
    {
    }

    bool previousFullScreen;
    [TooltipAttribute("The amount of physical CPU cores")]
    [SerializeField]
    private int                                        processorCount;

    /// <summary>
    /// Gets called on start.
    /// </summary>
    private void Start()
    {

        previousFullScreen = Screen.fullScreen;
        // Must be set before the thread starts, because every sample divides by it.
        processorCount                        =  SystemInfo.processorCount;
        oldScreenSize = new Vector2Int(Screen.width, Screen.height);
        DontDestroyOnLoad(gameObject);
        // A below-normal background thread keeps sampling out of the game's way and does not keep
        // the process alive.
        _cpuThread = new Thread(UpdateCPUUsage)
        {
            IsBackground = true, Priority = System.Threading.ThreadPriority.BelowNormal
        };

        _cpuThread.Start();
    }

    System.Action setResolution;

    private void Update()
    {
        
        if (Input.GetKeyDown(switchUiShow))
        {
            ui.SetActive(!ui.activeSelf);
        }

        // FPS is the rate of the single frame on which FPSTimer fires, not an average.
        if(FPSTimer.Trigger())
            FPS = 1 / Time.deltaTime;

        CpuUsage = CpuUsage.Lock(0, 100);
        // Memory is the managed heap only, and the integer division gives whole megabytes, so
        // 52,428,800 bytes shows as 50.00.
        systemInfo.text = "ＣＰＵ：" + CpuUsage.ToString("F1") + "%"
        + "\n" + "ＲＡＭ：" + (System.GC.GetTotalMemory(false) / 1024 / 1024).ToString("0.00") + "MB" + "\n" +
        "ＦＰＳ：" + FPS.ToString("0.0");
        _lastCpuUsage = CpuUsage;

        if (previousFullScreen != Screen.fullScreen)
        {
            if (Screen.fullScreen)
            {
                var resos = Screen.resolutions;
                Resolution last = resos[resos.Length - 1];
                print("內用16:9");
            }

            
        }

        // Stored after the check so a fullscreen change is seen on one frame only.
        previousFullScreen = Screen.fullScreen;

    }

    /// <summary>
    /// Updates the CPU usage.
    /// </summary>
    private void UpdateCPUUsage()
    {
        TimeSpan oldTime                = new TimeSpan(0);
        while(_cpuThread != null)
        {
            TimeSpan totalTime = new TimeSpan(0);
            // Sums processor time over every process on the machine, not only this game.
            // A process that exits or denies access while it is read adds nothing.
            totalTime = Process.GetProcesses().Aggregate(totalTime, (current, process) =>
            {
                using (process)
                {
                    try { return current + process.TotalProcessorTime; }
                    catch (InvalidOperationException) { return current; }
                    catch (System.ComponentModel.Win32Exception) { return current; }
                }
            });

            // The first pass subtracts from zero, so it counts all the time used before sampling
            // began.
            TimeSpan newCPUTime = totalTime - oldTime;
            oldTime = totalTime;

            // Example: 2 s of CPU time in a 1 s interval on 4 cores gives 100 * 2 / 1 / 4 = 50.
            CpuUsage        = 100f * (float)newCPUTime.TotalSeconds / updateInterval / processorCount;

            Thread.Sleep(Mathf.RoundToInt(updateInterval * 1000));
        }
    }
}
