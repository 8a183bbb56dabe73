/*
 * Fades a screen CanvasGroup through a queue of timed steps. FadeIn, Pause and FadeOut each
 * enqueue a target alpha and return the fader for chaining, and Pause holds the last queued
 * target. Update eases alpha toward the head step by the frame's share of that step's remaining
 * unscaled time, so fades still run at time scale 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class Fader : MonoBehaviour
{
    public static Fader Instance;
    [SerializeField]
    CanvasGroup screen;
    readonly Queue<(float alpha, float seconds)> steps = new();
    float lastAlpha, stepTime;

    void Awake()
    {
        Instance = this;
    }

    public Fader FadeIn(float seconds) => Add(1, seconds);

    public Fader Pause(float seconds) => Add(lastAlpha, seconds);

    public Fader FadeOut(float seconds) => Add(0, seconds);

    Fader Add(float alpha, float seconds)
    {
        steps.Enqueue((lastAlpha = alpha, seconds));
        return this;
    }

    void Update()
    {
        if (steps.TryPeek(out var step))
        {
            float left = step.seconds - stepTime;
            stepTime += Time.unscaledDeltaTime;
            // The share is capped at 1, so the frame that ends a step lands exactly on its alpha:
            // with 0.1 s left and a 0.1 s frame the factor is 1.
            screen.alpha += (step.alpha - screen.alpha) * System.Math.Min(Time.unscaledDeltaTime / left, 1);
            if (stepTime >= step.seconds)
            {
                steps.Dequeue();
                stepTime = 0;
            }
        }
    }
}
