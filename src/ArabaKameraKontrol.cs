using UnityEngine;

/// <summary>
/// The car camera: while on, it stays behind and above car, looking the car's way.
/// </summary>
public class ArabaKameraKontrol : MonoBehaviour
{
    public Transform car;
    public Vector3 offset = new Vector3(0, 3f, -6f);

    private void LateUpdate()
    {
        transform.position = car.position + car.rotation * offset;
        transform.rotation = car.rotation;
    }
}
