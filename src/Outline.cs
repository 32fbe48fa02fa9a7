using UnityEngine;

/// <summary>
/// The highlight on whatever the player can act on. The scripts light it and set closeTime every
/// frame the ray stays on the target; it turns itself off once closeTime has run out. Drawing it is
/// the renderer's work.
/// </summary>
public class Outline : MonoBehaviour
{
    public float closeTime;

    void Update()
    {
        closeTime -= Time.deltaTime;
        if (closeTime <= 0)
        {
            enabled = false;
        }
    }
}
