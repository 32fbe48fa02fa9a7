using Photon.Pun;
using UnityEngine;

/// <summary>
/// On the car's controller: the driver takes the car's view, so the driver's client moves the car
/// and its movement reaches the others.
/// </summary>
public class OwnershipTransfer : MonoBehaviourPun
{
    public void TakeOwner()
    {
        photonView.RequestOwnership();
    }
}
