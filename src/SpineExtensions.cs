using Spine.Unity;

/// <summary>
/// Spine helpers.
/// </summary>
public static class SpineExtensions
{
    /// <summary>Plays the named animation on track 0 with the given speed and looping.</summary>
    public static void SetAnimation(this SkeletonAnimation anim, string name, float timeScale, bool loop)
    {
        anim.loop = loop;
        anim.timeScale = timeScale;
        anim.AnimationName = name;
    }
}
