using UnityEngine;

/// <summary>
/// A trigger area on a car seat or exit point: inSide is true while a player stands in it.
/// </summary>
public class EmptyAreaCheck : MonoBehaviour
{
    public bool inSide;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player")) inSide = true;
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player")) inSide = false;
    }
}
