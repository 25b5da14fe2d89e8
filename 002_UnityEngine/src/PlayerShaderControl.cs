/*
 * Drives a sprite's material so that it flashes when hurt. FixedUpdate picks the Diffuse or
 * Default shader according to EatLight and pushes AddColor, AddColorMulti and Alpha into the
 * material on each physics step. PlayHurtAnimation animates AddColorMulti and clears EatLight
 * while it runs. Stop, OnDisable and OnEnable reset the fields and apply them at once by calling
 * FixedUpdate directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 傷害時發光
/// </summary>
public class PlayerShaderControl : MonoBehaviour
{
    public Material Default;
    public Material Diffuse;
    public bool EatLight = true;
    public bool onEnableAlphaSet1 = true;
    public SpriteRenderer SR;
    public int ShineCount = 3;
    public float timeScale = 5;
    public Color AddColor;
    public float AddColorMulti;
    public float Alpha = 1;

    public bool Animating;
    /// <summary>
    /// 開始發光感應動畫
    /// </summary>
    public void HurtAnimation()
    {
        if (gameObject.activeInHierarchy) //假如祂的父物件被刪掉 就無法執行
        {
            StopAllCoroutines();
            StartCoroutine(PlayHurtAnimation(timeScale));
        }
    }
    /// <summary>
    /// Runs the coroutine on another component, so it keeps going when this object is inactive.
    /// Unlike HurtAnimation, it does not stop an animation that is already running here.
    /// </summary>
    public void proxyHurtAnimation(MonoBehaviour proxy)
    {
        proxy.StartCoroutine(PlayHurtAnimation(timeScale));
    }

    public void Stop()
    {
        StopAllCoroutines();
        AddColorMulti = 0;
        Animating = false;
        EatLight = true;
        // Copying Diffuse resets every material property before FixedUpdate writes this
        // component's values back.
        MaterialHelp.copy(SR.material, Diffuse);
        FixedUpdate();
    }
    public void FixedUpdate()
    {
        if (EatLight)
        {
            if (SR.material.shader != Diffuse.shader)
            {
                SR.material.shader = Diffuse.shader;
            }
        }
        else
        {
            if (SR.material.shader != Default.shader)
            {
                SR.material.shader = Default.shader;
            }
        }
        SR.material.SetColor("_AddColor", AddColor);
        SR.material.SetFloat("_AddColorMulti", AddColorMulti);
        SR.material.SetFloat("_Alpha", Alpha);
    }

    void OnDisable()
    {
        Animating = false;
        EatLight = true;
        MaterialHelp.copy(SR.material, Diffuse);
        FixedUpdate();
    }
    private void OnEnable()
    {
        EatLight = true;
        AddColorMulti = 0;
        FixedUpdate();
    }
    IEnumerator PlayHurtAnimation(float timeScale)
    {
        EatLight = false;
        Animating = true;
        for (int rep = 0; rep < ShineCount; rep++)
        {
            float t = 0;
            // Mathf.Lerp clamps t to 0..1. With timeScale 5 and a 0.02 time step, t moves by 0.1
            // per frame, so each rise and each fall takes about ten frames and the default three
            // pulses take about sixty. A zero delta holds the value still.
            while (AddColorMulti < 1)
            {

                AddColorMulti = Mathf.Lerp(0, 1, t);
                t += GameTimer.DeltaTime * timeScale;
                yield return null;
            }
            while (AddColorMulti > 0)
            {
                AddColorMulti = Mathf.Lerp(0, 1, t);
                t -= GameTimer.DeltaTime * timeScale;
                yield return null;
            }
        }

        AddColorMulti = 0;
        Animating = false;
        EatLight = true;
    }

    void Start()
    {
    }
}
class MaterialHelp
{
    /// <summary>
    /// Sets the shader first, then copies the property values across from c.
    /// </summary>
    public static void copy(Material material, Material c)
    {

        material.shader = c.shader;
        material.CopyPropertiesFromMaterial(c);
    }
}
