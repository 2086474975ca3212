using UnityEngine;

/// <summary>
/// Tells the tall (19.5:9-like) screens from the others; the game runs in portrait.
/// </summary>
public class GetAspect
{
    /// <summary>
    /// True when the screen is taller than 2:1 (19:9, 19.5:9); 16:9 and 18:9 are false.
    /// </summary>
    public bool CheckAspect919()
    {
        return (float)Screen.height / Screen.width > 2.0f;
    }
}
