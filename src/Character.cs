/*
 * State gates what every interaction script may do. Character holds the current state and tool
 * objects, and locks and hides the cursor on Awake. It forwards trigger contacts to NetworkCare:
 * pickuble objects are pushed up, and Platform enter and exit pass the parent object on.
 */
using Photon.Pun;

using UnityEngine;
public enum State { idle, pick, build, cut, pickPlate ,axe,destroy,inCar}
public class Character : MonoBehaviourPunCallbacks
{

	public Transform cam;
	public Transform parent;
	public NetworkCare care;
	public NCharacterSetup characterSetup;
	/// <summary>
	/// Read and written by Activator, BuildMod and PickUpMechanic.
	/// </summary>
	public State state;
	public GameObject axe;
	public GameObject hammer;
	public GameObject destroyHammer;

	private void Awake()
	{
		care = FindAnyObjectByType<NetworkCare>();
		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;
	}
	private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("pickuble")){ care.PushObject(Vector3.up, other.gameObject); 
		}
        if (other.CompareTag("Platform")){ care.PlatformUp(parent.gameObject, other.gameObject);
		}

	
    }

   
    private void OnTriggerExit(Collider other)
    {
	    if (other.CompareTag("Platform")){ care.PlatformDown(parent.gameObject);
		}
	}

	
}
