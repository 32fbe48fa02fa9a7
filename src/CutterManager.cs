using System.Collections;
using Photon.Pun;
using UnityEngine;

/// <summary>
/// The log cutter: a log put under slot is cut while the cutter is busy, then it is gone and the cut
/// product lies beside the cutter. tempBlue marks that a player can feed it until closeTime runs out.
/// </summary>
public class CutterManager : MonoBehaviourPun
{
    public bool inAction;
    public Renderer tempBlue;
    public float closeTime;
    public GameObject slot;
    public string productName = "Plank";
    public float cutTime = 2f;

    private void Update()
    {
        closeTime -= Time.deltaTime;
        if (closeTime <= 0)
        {
            tempBlue.enabled = false;
        }
        if (!inAction && slot.transform.childCount == 1)
        {
            StartCoroutine(Cut());
        }
    }

    IEnumerator Cut()
    {
        inAction = true;
        yield return new WaitForSeconds(cutTime);
        // Only the owner of the cutter's view spawns and destroys, so the product is made once.
        if (photonView.IsMine)
        {
            PhotonNetwork.Destroy(slot.transform.GetChild(0).gameObject);
            PhotonNetwork.Instantiate(productName, transform.position + transform.rotation * new Vector3(1.5f, 0, 0), transform.rotation);
        }
        inAction = false;
    }
}
