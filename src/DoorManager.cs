using DG.Tweening;
using Photon.Pun;
using UnityEngine;

/// <summary>
/// Opens a closed door and closes an open one for all players, turning it 90° about Y on its hinge.
/// </summary>
public class DoorManager : MonoBehaviourPun
{
    public bool isOpen;
    Quaternion closedRot;

    private void Awake()
    {
        closedRot = transform.localRotation;
    }

    public void OpenCloseDoor()
    {
        photonView.RPC("OpenCloseDoorRPC", RpcTarget.AllBuffered);
    }

    [PunRPC]
    void OpenCloseDoorRPC()
    {
        isOpen = !isOpen;
        transform.DOLocalRotateQuaternion(isOpen ? closedRot * Quaternion.Euler(0, 90, 0) : closedRot, .5f);
    }
}
