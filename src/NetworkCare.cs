using Photon.Pun;
using UnityEngine;

/// <summary>
/// One per scene: every change a player makes to the shared world goes through here. Each public
/// method sends the ViewIDs of the objects it is handed to all players, and its [PunRPC] method makes
/// the change on every client.
/// </summary>
public class NetworkCare : MonoBehaviourPun
{
    public float flingForce = 10f;

    int ID(GameObject obj)
    {
        return obj.GetComponent<PhotonView>().ViewID;
    }
    GameObject Obj(int id)
    {
        return PhotonView.Find(id).gameObject;
    }
    void SendAll(string method, params object[] args)
    {
        photonView.RPC(method, RpcTarget.AllBuffered, args);
    }

    /// <summary>obj turns kinematic and goes under parent: onto it, or where it stands with keepWorld.</summary>
    public void PickObj(GameObject parent, GameObject obj, bool keepWorld)
    {
        SendAll("PickObjRPC", ID(parent), ID(obj), keepWorld);
    }
    [PunRPC]
    void PickObjRPC(int parent, int obj, bool keepWorld)
    {
        Transform t = Obj(obj).transform;
        t.GetComponent<Rigidbody>().isKinematic = true;
        t.SetParent(Obj(parent).transform, keepWorld);
        if (!keepWorld)
        {
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
        }
    }

    public void DropObj(GameObject obj, string tag)
    {
        SendAll("DropObjRPC", ID(obj), tag);
    }
    [PunRPC]
    void DropObjRPC(int obj, string tag)
    {
        Transform t = Obj(obj).transform;
        t.SetParent(null);
        t.GetComponent<Rigidbody>().isKinematic = false;
        t.tag = tag;
    }

    public void Fling(GameObject obj, GameObject flingCam)
    {
        SendAll("FlingRPC", ID(obj), ID(flingCam));
    }
    [PunRPC]
    void FlingRPC(int obj, int flingCam)
    {
        Obj(obj).GetComponent<Rigidbody>().AddForce(Obj(flingCam).transform.forward * flingForce, ForceMode.Impulse);
    }

    public void PushObject(Vector3 direction, GameObject obj)
    {
        SendAll("PushObjectRPC", direction, ID(obj));
    }
    [PunRPC]
    void PushObjectRPC(Vector3 direction, int obj)
    {
        Obj(obj).GetComponent<Rigidbody>().AddForce(direction, ForceMode.Impulse);
    }

    public void ChangeTag(GameObject obj, string tag)
    {
        SendAll("ChangeTagRPC", ID(obj), tag);
    }
    [PunRPC]
    void ChangeTagRPC(int obj, string tag)
    {
        Obj(obj).tag = tag;
    }

    /// <summary>
    /// The plate stack waits at the slots with its box off; before it is thrown its box is turned on,
    /// so it lands as one body, and it takes the given name.
    /// </summary>
    public void ObjEnabler(GameObject obj, string name)
    {
        SendAll("ObjEnablerRPC", ID(obj), name);
    }
    [PunRPC]
    void ObjEnablerRPC(int obj, string name)
    {
        GameObject o = Obj(obj);
        o.GetComponent<Collider>().enabled = true;
        o.name = name;
    }

    public void CreateObj(GameObject at, string prefabName, Quaternion rotation)
    {
        PhotonNetwork.Instantiate(prefabName, at.transform.position, rotation);
    }

    public void CreateObjWithParent(GameObject at, GameObject parent, string prefabName, Quaternion rotation)
    {
        GameObject obj = PhotonNetwork.Instantiate(prefabName, at.transform.position, rotation);
        SendAll("SetParentRPC", ID(obj), ID(parent));
    }
    [PunRPC]
    void SetParentRPC(int obj, int parent)
    {
        Obj(obj).transform.SetParent(Obj(parent).transform);
    }

    public void OpenCloseGameObject(GameObject obj, bool active)
    {
        SendAll("OpenCloseGameObjectRPC", ID(obj), active);
    }
    [PunRPC]
    void OpenCloseGameObjectRPC(int obj, bool active)
    {
        Obj(obj).SetActive(active);
    }

    public void ChangePosAndParent(GameObject obj, GameObject target, Quaternion rotation)
    {
        SendAll("ChangePosAndParentRPC", ID(obj), ID(target), rotation);
    }
    [PunRPC]
    void ChangePosAndParentRPC(int obj, int target, Quaternion rotation)
    {
        Transform t = Obj(obj).transform;
        t.SetParent(null);
        t.position = Obj(target).transform.position;
        t.rotation = rotation;
    }

    /// <summary>Sets obj's Rigidbody kinematic or not, and whether gravity pulls it.</summary>
    public void ClosePhotonRig(GameObject obj, bool isKinematic, bool useGravity)
    {
        SendAll("ClosePhotonRigRPC", ID(obj), isKinematic, useGravity);
    }
    [PunRPC]
    void ClosePhotonRigRPC(int obj, bool isKinematic, bool useGravity)
    {
        Rigidbody rb = Obj(obj).GetComponent<Rigidbody>();
        rb.isKinematic = isKinematic;
        rb.useGravity = useGravity;
    }

    /// <summary>The player rides the platform as its child, keeping its place.</summary>
    public void PlatformUp(GameObject player, GameObject platform)
    {
        SendAll("PlatformUpRPC", ID(player), ID(platform));
    }
    [PunRPC]
    void PlatformUpRPC(int player, int platform)
    {
        Obj(player).transform.SetParent(Obj(platform).transform);
    }

    public void PlatformDown(GameObject player)
    {
        SendAll("PlatformDownRPC", ID(player));
    }
    [PunRPC]
    void PlatformDownRPC(int player)
    {
        Obj(player).transform.SetParent(null);
    }
}
