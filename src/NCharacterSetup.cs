/*
 * Only the owning client enables first-person control, the manager object, the follower and
 * canBuild, so remote copies stay passive. OpenMarket disables control and reparents the player
 * camera to t. It tweens the camera to a fixed local pose over 0.4 s with DOTween, then frees the
 * cursor.
 */
using Photon.Pun;
using UnityEngine;
using DG.Tweening;
public class NCharacterSetup : MonoBehaviourPun
{
    public FirstPersonController fpc;
    public GameObject _AllManager;   
    public Transform playerCam;
    public Transform camParent;
    public GameObject camRoot;
    public followwer followwer;
    public canBuild canBuild;

    private void Start()
    {
        // This overwrites any inspector value with the component on the same object.
        fpc = GetComponent<FirstPersonController>();

        if (photonView.IsMine)
        {
            fpc.enabled = true;
            _AllManager.SetActive(true);
            followwer.enabled = true;
            canBuild.enabled = true;
        }
    }

	private void Update()
	{

    }
	public void OpenMarket(Transform t)
    {
        camRoot.SetActive(false);
        fpc.enabled=false;
        playerCam.SetParent(t);
        playerCam.DOLocalMove(new Vector3(1.783f, 0, 0), 0.4f);
        playerCam.DOLocalRotateQuaternion(new Quaternion(-1.04308114e-07f, -0.7071069f, -1.11758695e-07f, 0.70710677f),.4f);
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }




}
