/*
 * Fades a sprite renderer's color linearly from a start color to an end color over the base
 * animation's duration.
 */
using UnityEngine;

public class LTA_SpriteColor : LTAnimation
{
    public Color FromColor;
    public Color ToColor;
    public bool NoColorReset = false;

    SpriteRenderer sr;
    private Color delta;

    void Awake()
    {
        sr = GetComponent<SpriteRenderer>();
    }

    public void Activate(Color? fromColor, Color toColor, float duration, float startDelay, bool busyWhenRunning, bool destroyWhenCompleted, bool removeWhenCompleted)
    {
        // A null start color means the sprite's current color, so Awake must already have set sr.
        FromColor = fromColor.HasValue ? fromColor.Value : sr.color;
        ToColor = toColor;
        // Rate per unit of elapsed time, e.g. black to white over 2 gives 0.5.
        delta = (ToColor - FromColor) / duration;

        BaseActivate(duration, startDelay, busyWhenRunning, destroyWhenCompleted, removeWhenCompleted);
    }

    protected override void OnUpdate(float ellapsed)
    {
        // Once finished, this snaps to ToColor unless NoColorReset keeps the last interpolated
        // color.
        if (finished && !NoColorReset)
        {
            sr.color = ToColor;
        }
        else if (!finished)
        {
            sr.color = FromColor + (delta * ellapsed);
        }
    }

}
