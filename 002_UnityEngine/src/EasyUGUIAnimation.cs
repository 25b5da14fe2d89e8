/*
 * Animates the alpha of whichever of a CanvasGroup, a UI Graphic and a SpriteRenderer are
 * assigned, applying the mode in aEffect each frame with GameTime.delta. UpdateAlpha takes the
 * current alpha and returns the new one. The Sine, OpenClose and GraphSet modes keep their phase
 * in Duration, and AlphaShine keeps its direction in Direction. These fields are stepped once per
 * assigned target, so with two targets they advance twice per frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class EasyUGUIAnimation : BGWBase {

    public Effect aEffect;
    public CanvasGroup aCanvasGroup;

    public Graphic aGraphic;

    public SpriteRenderer aSpriteRenderer;

    public AnimationCurve aAnimationCurve;

    /// <summary>
    /// In AlphaShine, 1 raises alpha and -1 lowers it; any other value leaves alpha unchanged.
    /// </summary>
    public int Direction=1;

    public float Speed=1;

    /// <summary>
    /// Phase of the timed modes, advancing by Speed per second.
    /// </summary>
    public float Duration;

    public enum Effect
    {
        AlphaDown,AlphaUp,AlphaShine,OpenClose,Sine,GraphSet

    }

    // Use this for initialization
    void OnEnable () {
		
	}

    // Use this for initialization
    void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        if(aCanvasGroup)
        {
            aCanvasGroup.alpha=UpdateAlpha(aCanvasGroup.alpha);
        }

        if(aGraphic)
        {
            Color aColor=aGraphic.color;
            aColor.a=UpdateAlpha(aColor.a);
            aGraphic.color=aColor;
        }

        if(aSpriteRenderer)
        {
            Color aColor=aSpriteRenderer.color;
            aColor.a=UpdateAlpha(aColor.a);
            aSpriteRenderer.color=aColor;
        }

		
	}

    float UpdateAlpha(float alpha)
    {
                switch (aEffect)
            {
                case Effect.AlphaDown:

                    alpha += -GameTime.delta * Speed;

                    if (alpha <= 0)
                    {
                        alpha = 0;
                    }

                    break;

                case Effect.AlphaUp:

                    alpha += GameTime.delta * Speed;

                    if (alpha >= 1)
                    {
                        alpha = 1;
                    }
                    break;

                case Effect.AlphaShine:

                    if (Direction == 1)
                    {
                        alpha += GameTime.delta * Speed;

                        if (alpha >= 1)
                        {
                            alpha = 1;
                            Direction = -1;
                        }

                    }else if(Direction==-1)
                    {
                        alpha += -GameTime.delta * Speed;

                        if (alpha <= 0)
                        {
                            alpha = 0;
                            Direction = 1;
                        }
                    }

                    break;
                case Effect.OpenClose:
                    Duration += GameTime.delta * Speed;
                     

                    if(Duration>=1)
                    {
                        Duration=0;

                        // Any alpha that is not exactly 1 is switched to 1, so the value toggles
                        // every 1/Speed seconds.
                        if(alpha==1)
                        {
                            alpha=0;
                        }else{
                            alpha=1;
                        }
                    }
                    break;

                case Effect.Sine:

                    Duration+=GameTime.delta*Speed;

                    // One full rise and fall from 0 to 1 takes π/Speed seconds; with Speed 1, a
                    // Duration of π/2 gives alpha 1.
                    alpha=MathUtil.Abs(Mathf.Sin(Duration%(float)(Math.PI)));

                    if(Duration>=(float)Math.PI)
                    {
                        Duration=0;
                    }

                    break;
                case Effect.GraphSet:
                    Duration += GameTime.delta * Speed;

                    if (Duration >= 1)
                    {
                        Duration = 0;
                    }

                    // The curve is sampled over [0, 1) and repeats every 1/Speed seconds.
                    alpha=aAnimationCurve.Evaluate(Duration);

                    break;

            }

            return alpha;
    }
}
