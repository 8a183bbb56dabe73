using UnityEngine;
using System.Collections.Generic;

public class Fader : MonoBehaviour
{
    public static Fader Instance;
    [SerializeField]
    CanvasGroup screen;
    // Each step takes the alpha to its target over its seconds (a pause has none and holds it), on unscaled
    // time, so a fade still ends while the game is paused.
    readonly Queue<(float? target, float seconds)> steps = new Queue<(float?, float)>();
    float stepTime, startAlpha;

    void Awake()
    {
        Instance = this;
    }

    public Fader FadeIn(float seconds) => Add(1, seconds);

    public Fader Pause(float seconds) => Add(null, seconds);

    public Fader FadeOut(float seconds) => Add(0, seconds);

    Fader Add(float? target, float seconds)
    {
        steps.Enqueue((target, seconds));
        return this;
    }

    void Update()
    {
        if (steps.Count == 0)
        {
            return;
        }
        if (stepTime == 0)
        {
            startAlpha = screen.alpha;
        }
        var (target, seconds) = steps.Peek();
        stepTime += Time.unscaledDeltaTime;
        float done = System.Math.Min(stepTime / seconds, 1);
        screen.alpha = startAlpha + ((target ?? startAlpha) - startAlpha) * done;
        if (done == 1)
        {
            steps.Dequeue();
            stepTime = 0;
        }
    }
}
