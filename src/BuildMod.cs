/*
 * The owning client projects a 15-unit ray onto groundMask and moves groundHitObj, the placement
 * preview, to a grid-snapped point, rotated by putVector. InstantiateObject places a local preview
 * child loaded from Resources by the name in constObjPublic. A left click in build state asks
 * NetworkCare to create the entry with the same index from constObjNetwork. The scroll wheel turns
 * putVector in 10-degree steps. Escape destroys the preview and returns to idle.
 */
using System.Collections;
using System.Collections.Generic;
using Photon.Pun;

using UnityEngine;
using UnityEngine.Rendering;

public class BuildMod : MonoBehaviourPunCallbacks
{
    

    public Transform HitCam;
    public GameObject groundHitObj;  
    Character cr;
    public Quaternion putVector;
    NetworkCare care;
    public int constValue;
    public LayerMask groundMask;
    bool inAction=false;
    public List<GameObject> constObjPublic=new List<GameObject>();
    public List<GameObject> constObjNetwork=new List<GameObject>();
    public NewAnimSystem playerAnim;

    private void Awake()
    {
         cr=GetComponent<Character>();
         care=FindAnyObjectByType<NetworkCare>();
    }

    private void Update()
    {

        if (photonView.IsMine) HandleInput();
		
	}

	void HandleInput()
	{

        // While snapObj is set, the preview neither moves nor reacts to rotation, clicks or
        // Escape.
        if (Physics.Raycast(HitCam.position, HitCam.forward, out hit, 15, groundMask))
        {

            if (snapObj==null)
            {

             HandleGroundRaycast(hit);
            }
		
		}
		else
			groundHitObj.transform.rotation = putVector.normalized;


	}

    public RaycastHit hit;
    public GameObject snapObj;
    public void HandleGroundRaycast(RaycastHit hit)
    {

       

        // A coarse 0.5 grid is used in build state and a fine 0.1 grid otherwise.
        float gridSize;
        if(cr.state==State.build )
        {
            gridSize = 0.5f;  }
        else
        {
            gridSize = 0.1f;
           
        }
        float gridSizeY = 0.36f;

        Vector3 snappedPosition = hit.point;
        // Each axis is floored to its cell and then moved to the cell centre. With a 0.5 grid, x =
        // 1.23 gives floor(2.46) = 2, so 1.0 + 0.25 = 1.25. With the 0.36 vertical step, y = 0.5
        // gives floor(1.39) = 1, so 0.36 + 0.18 = 0.54.
        snappedPosition = new Vector3(
            Mathf.Floor(snappedPosition.x / gridSize) * gridSize + (gridSize / 2),
            Mathf.Floor(snappedPosition.y / gridSizeY) * gridSizeY+(gridSizeY/2f), 
            Mathf.Floor(snappedPosition.z / gridSize) * gridSize + (gridSize / 2));

        

            if (snapObj==null)
            {
            groundHitObj.transform.position = snappedPosition;
            }
            groundHitObj.transform.rotation = putVector.normalized;
        float rotationInput = Input.GetAxis("Mouse ScrollWheel");

        if (rotationInput != 0)
            RotateObject(rotationInput);

        // This needs exactly one preview child, build state and no swing in progress. build()
        // clears inAction after 0.4 s, which limits placements to one per swing.
        if (Input.GetMouseButtonDown(0) && groundHitObj.transform.childCount == 1 && cr.state == State.build && !inAction)
        {

            StartCoroutine(build());
            inAction = true;
            playerAnim.hit = true;
            // constValue was stored by InstantiateObject, so the networked object matches the
            // previewed one by index.
            ReplaceObject(constObjNetwork[constValue].name);

        }
        if (Input.GetKeyDown(KeyCode.Escape) && cr.state == State.build)
        {

            Destroy(groundHitObj.transform.GetChild(0).gameObject);
            cr.state = State.idle;
        }



        
    }

    /// <summary>
    /// For example, scrolling up from a yaw of 30 gives 20, and scrolling down gives 40.
    /// </summary>
    void RotateObject(float scrollInput)
    {
        // Mevcut rotasyonun Quaternion.Euler'ını al
        Vector3 currentEuler = putVector.eulerAngles;

        // Scroll yönüne göre miktarı belirle
        float rotationStep = scrollInput > 0 ? -10f : 10f;

        // Y eksenindeki rotasyonu değiştir
        currentEuler.y += rotationStep;

        // Yeni rotasyonu uygula
        putVector = Quaternion.Euler(currentEuler);

    }

	void ReplaceObject(string s)
	{
        care.CreateObj(groundHitObj, s,putVector);
	}
    /// <summary>
    /// Any existing preview child is destroyed before the new one is parented, so only the chosen
    /// object is shown.
    /// </summary>
    public void InstantiateObject(int i)
    {
        constValue = i;

        if (groundHitObj.transform.childCount==0)
        {

        
        GameObject p=Instantiate(Resources.Load<GameObject>(constObjPublic[i].name),groundHitObj.transform.position, putVector);
            p.transform.SetParent(groundHitObj.transform);

        }
        else
        {
            Destroy(groundHitObj.transform.GetChild(0).gameObject);
            GameObject p = Instantiate(Resources.Load<GameObject>(constObjPublic[i].name), groundHitObj.transform.position, putVector);
            p.transform.SetParent(groundHitObj.transform);
        }
    }
    /// <summary>
    /// The 0.4 s wait is the build swing; ending it clears inAction and the hit animation.
    /// </summary>
    IEnumerator build()
    {
        yield return new WaitForSeconds(.4f);
        inAction = false;
        playerAnim.hit = false;
    }



}
