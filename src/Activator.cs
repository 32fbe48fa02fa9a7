/*
 * Each frame the owning client casts a 6-unit ray from HitCam against layerMask and dispatches on
 * the hit collider's tag to door, tree, destroyable, log cutter or car-door handlers. Each handler
 * first checks the shared Character state, then highlights the target's Outline and acts on E or
 * the left mouse button. Chopping and destroying run a half-second coroutine that holds
 * playerAnim.hit and inAction for the swing. Entering a car sets state inCar, seats PlayerParent
 * through NetworkCare and swaps first-person control for the car camera. carOut reverses that, and
 * PickUpMechanic reads hitSomeOne.
 */
using Cinemachine;
using System.Collections;
using System.Collections.Generic;
using Photon.Pun;
using Unity.VisualScripting;
using UnityEngine;

public class Activator : MonoBehaviourPun
{
    #region single
    /// <summary>
    /// Origin and direction of the interaction ray, which uses its forward axis.
    /// </summary>
    public Transform HitCam;
    Character cr;
    NetworkCare care;
    public LayerMask layerMask;
    /// <summary>
    /// True from the start of a chop or destroy swing until its coroutine ends; CutTree refuses a
    /// new swing while it is set.
    /// </summary>
    public bool inAction;
    /// <summary>
    /// Set true when the ray hits any of the five handled tags and false only when the ray misses,
    /// so a hit on another tag keeps the previous value; PickUpMechanic.DropObject holds back a log
    /// while it is true.
    /// </summary>
    public bool hitSomeOne;
    PickUpMechanic pM;
    public RaycastHit hit;
    public NewAnimSystem playerAnim;
    public GameObject PlayerParent;
    public GameObject playerMesh;

    #endregion

    #region  Car
    public ArabaKameraKontrol carCam;
    public Transform playerRootCam;
    /// <summary>
    /// The car last entered; carOut reads its seats, controller and exit points.
    /// </summary>
    public InOutCar inOutCar;
    public FirstPersonController firstPersonController;
    
    private void Awake()
    {
        cr = GetComponent<Character>();
        pM = GetComponent<PickUpMechanic>();
        care = FindAnyObjectByType<NetworkCare>();
    }

    private void Update()
    {
        if (photonView.IsMine)
        {
            HandleInput();
        }

    }
    private void HandleInput()
    {

      
        // A frame in the car ends after carOut, so the E press that leaves the car cannot reach
        // CarIn through the raycast below and re-enter it in the same frame.
        if (cr.state == State.inCar) { carOut(); return; }

        // A collider has one tag, so at most one of the branches below runs per frame.
        if (Physics.Raycast(HitCam.position, HitCam.forward, out hit, 6, layerMask) && photonView.IsMine)
        {
            if (hit.collider.CompareTag("Door"))
            {
                OpenDoor(hit);
                hitSomeOne = true;
            }
            
            if ( hit.collider.CompareTag("Tree"))
            {
                CutTree(hit);
            hitSomeOne=true;
            }
            if (hit.collider.CompareTag("CanDestroy"))
            {
                DestroyObj(hit);
                hitSomeOne = true;
            }
            if ( hit.collider.CompareTag("Cutter"))
            {
                PutLogCutter(hit);
                hitSomeOne = true;
            }
            if ( hit.collider.CompareTag("CarDoor"))
            {

                CarIn(hit);
                hitSomeOne = true;
            }
            
        }
        else
        {
            hitSomeOne = false;
        }
    }

    void OpenDoor(RaycastHit hit)
    {
        // Doors respond only while idle, so a held object or tool blocks them.
        if(cr.state==State.idle){

        Outline o=hit.collider.GetComponent<Outline>();
       o.enabled = true;
        o.closeTime = .1f;
        if ( Input.GetKeyDown(KeyCode.E))
        {
            hit.collider.GetComponent<DoorManager>().OpenCloseDoor();
        }
        }
    }
   
    void CutTree(RaycastHit hit)
    {
        // GetMouseButton is true while the button is held, so holding it starts a new chop each
        // time the previous swing clears inAction.
        if (cr.state == State.axe && !inAction)
        {
            cr.axe.SetActive(true);
            Outline o=hit.collider.GetComponent<Outline>();
            o.enabled = true;
            o.closeTime = .1f;
            
            if (Input.GetMouseButton(0))
            {
                // The tag change happens at swing start, half a second before the tree is cut.
                hit.collider.GetComponent<TreeManager>().ChangeMyTag();
                playerAnim.hit = true;
                inAction = true;
                StartCoroutine(ChopTree(hit));
            }
        }
    }
    /// <summary>
    /// After the 0.5 s swing it calls CreateObj and then CutTree on the same TreeManager, then
    /// clears inAction and the hit animation so the next swing can start.
    /// </summary>
    IEnumerator ChopTree(RaycastHit hit)
    {
        yield return new WaitForSeconds(.5f);
        hit.collider.GetComponent<TreeManager>().CreateObj();
            hit.collider.GetComponent<TreeManager>().CutTree();
            inAction = false;
        playerAnim.hit = false;
    }

    void DestroyObj(RaycastHit hit)
    {
        // Unlike CutTree there is no inAction check here, so holding the button can start several
        // DestroyObjAfterSwing coroutines.
        if (cr.state == State.destroy)
        {
            Outline o=hit.collider.GetComponent<Outline>();
            o.enabled = true;
            o.closeTime = .1f;
            if (Input.GetMouseButton(0))
            {
                hit.collider.GetComponent<TreeManager>().ChangeMyTag();
                playerAnim.hit = true;
                inAction = true;
                StartCoroutine(DestroyObjAfterSwing(hit));
            }
        }
    }

    /// <summary>
    /// Same timing as ChopTree, but it skips CreateObj and only calls CutTree.
    /// </summary>
    IEnumerator DestroyObjAfterSwing(RaycastHit hit)
    {
        yield return new WaitForSeconds(.5f);
        hit.collider.GetComponent<TreeManager>().CutTree();
            inAction = false;
        playerAnim.hit = false;

    }
    void PutLogCutter(RaycastHit hit)
    {
        CutterManager cM=hit.collider.GetComponent<CutterManager>();
        // Acts only while carrying exactly one log under logPos and while the cutter is not busy.
        if (cr.state == State.pick && pM.logPos.childCount == 1){
        if (!cM.inAction)
        {
            Outline o=hit.collider.GetComponent<Outline>();
        o.enabled=true;
        o.closeTime=.1f;
            // The cutter's own tempBlue highlight is re-armed with the same 0.1 s closeTime as the
            // outline.
            cM.tempBlue.enabled=true;
            cM.closeTime=.1f;
        if(Input.GetKeyDown(KeyCode.E)){
        cr.state=State.idle;
        // The carried log goes to the cutter's slot, and state was reset to idle just before.
        care.PickObj(cM.slot,pM.logPos.GetChild(0).gameObject,false);
        }

        }
        }
    }

    #endregion
    /// <summary>
    /// The driver seat inPos is offered first; inPos2 is offered only when EmptyAreaCheck reports
    /// the driver seat occupied.
    /// </summary>
    void CarIn(RaycastHit hit)
    {
        if(cr.state==State.idle ){
            
            if (!hit.collider.GetComponent<InOutCar>().inPos.GetComponent<EmptyAreaCheck>().inSide)
            {

            Outline o=hit.collider.GetComponent<Outline>();
             o.enabled = true;
             o.closeTime = .1f;
        if (Input.GetKeyDown(KeyCode.E))
        {
                // Pointing carCam at this car's controller makes the camera follow that car.
                carCam.car=hit.collider.GetComponent<InOutCar>().controller.transform;
            cr.state = State.inCar;
            
                care.PickObj( hit.collider.GetComponent<InOutCar>().inPos.gameObject,PlayerParent,false);
                carCam.enabled=true;
                inOutCar=hit.collider.GetComponent<InOutCar>();
                inOutCar.controller.enabled=true;
                firstPersonController.enabled=false;
                // Taking ownership lets this client's input drive the car for everyone.
                inOutCar.controller.GetComponent<OwnershipTransfer>().TakeOwner();
                care.ClosePhotonRig(inOutCar.controller.gameObject,false,false);
            playerAnim.anim.SetBool("sit", true);
             playerAnim.anim.Play("sit");
        }

             
            }
            else if (!hit.collider.GetComponent<InOutCar>().inPos2.GetComponent<EmptyAreaCheck>().inSide)
            {
            

            Outline o=hit.collider.GetComponent<Outline>();
            o.enabled = true;
            o.closeTime = .1f;
                if (Input.GetKeyDown(KeyCode.E))
                {
                inOutCar = hit.collider.GetComponent<InOutCar>();
                    carCam.car = hit.collider.GetComponent<InOutCar>().controller.transform;
                    cr.state = State.inCar;
                    care.PickObj(hit.collider.GetComponent<InOutCar>().inPos2.gameObject, PlayerParent,false);
                    // In the second seat the player mesh is hidden, walking is off and the car
                    // controller stays disabled, so a passenger cannot steer or walk off.
                    care.OpenCloseGameObject(playerMesh,false);
                    firstPersonController.enabled = false;
                    carCam.enabled = true;
            }

        }
        }
    }
    /// <summary>
    /// On E, a driver also stops the car and calls ClosePhotonRig with true. Every occupant gets
    /// walking back and is placed at the first exit whose EmptyAreaCheck is clear. If every exit is
    /// occupied, the loop moves no one.
    /// </summary>
    public void carOut()
    {
        if (cr.state == State.inCar )
        {
            
            if (Input.GetKeyDown(KeyCode.E))
            {
                // Driving is stopped only when this player is the one in the driver seat.
                if(PlayerParent.transform.parent == inOutCar.inPos)
                {
                    inOutCar.controller.enabled = false;
                    care.ClosePhotonRig(inOutCar.controller.gameObject, true, false);
                }
                firstPersonController.enabled = true;
                carCam.enabled = false;

                for (int i = 0; i < inOutCar.outPosses.Length; i++)
                {
                    if (!inOutCar.outPosses[i].GetComponent<EmptyAreaCheck>().inSide)
                    {
                        care.ChangePosAndParent(PlayerParent, inOutCar.outPosses[i].gameObject, Quaternion.identity);
                        break;
                    }
                }

                care.OpenCloseGameObject(playerMesh, true);
               // Puts the camera root back at standing eye height, 1.3 units above the player
               // root.
               playerRootCam.localPosition = new Vector3(0, 1.3f, 0);
                cr.state = State.idle;
                playerAnim.anim.SetBool("sit", false);
                care.ClosePhotonRig(PlayerParent, false, false);
            }
        }
    }

   
}
