using Photon.Pun;
using UnityEngine;

/// <summary>
/// On trees and destroyable pieces: untags the target on every client so no ray takes it again,
/// leaves a networked log at a tree, and removes the object for all players.
/// </summary>
public class TreeManager : MonoBehaviourPun
{
    public string logName = "Log";

    public void ChangeMyTag()
    {
        photonView.RPC("ChangeMyTagRPC", RpcTarget.AllBuffered);
    }

    [PunRPC]
    void ChangeMyTagRPC()
    {
        gameObject.tag = "Untagged";
    }

    public void CreateObj()
    {
        PhotonNetwork.Instantiate(logName, transform.position, transform.rotation);
    }

    public void CutTree()
    {
        PhotonNetwork.Destroy(gameObject);
    }
}
