using DG.Tweening;
using UnityEngine;

/// <summary>
/// Holds a vehicle's entry points, exit points and the controller they belong to.
/// </summary>
public class InOutCar : MonoBehaviour
{
    public Transform inPos;
    public Transform inPos2;
    public Transform[] outPosses;
    public AVC.ArcadeVehicleController controller;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
