/*
 * The owning client carries objects: E in pick or pickPlate state drops them. A 10-unit ray, while
 * idle or already holding plates, takes pickuble objects to hand, logs to logPos, and plates into
 * the first empty plateSlot. Held plates are released together by PlateStackOpen. It gathers them
 * under the StackParent object, which NetworkCare creates at Start under the slots' parent, then
 * drops and flings that object. A new StackParent is created afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;

public class PickUpMechanic : MonoBehaviourPunCallbacks
{
    public Transform HitCam;
    NetworkCare care;
    public LayerMask layerMask;
    Character cr;
    public Transform hand;
    public Transform logPos;
    GameObject tempRb;
    public GameObject flingCam;
    Activator act;    
    public GameObject[] plateSlots;
    /// <summary>
    /// True while the ray is on a plate with room left. It skips the early return after a drop and
    /// keeps DropObject from releasing the stack.
    /// </summary>
    public bool stackObj;
    public bool stackFull;
    bool stackOpening;
    public NewAnimSystem playerAnim;
    private void Awake()
    {
        cr = GetComponent<Character>();
        care = FindAnyObjectByType<NetworkCare>();
        act = GetComponent<Activator>();
    }
    private void Start()
    {
        care.CreateObjWithParent(plateSlots[0].transform.parent.gameObject, plateSlots[0].transform.parent.gameObject, "StackParent",hand.rotation);
    }
    private void Update()
    {
        // When no plate is targeted, the drop clears the carry animations and returns, so the same
        // E press cannot also pick something up.
        if (Input.GetKeyDown(KeyCode.E) && (cr.state==State.pick || cr.state==State.pickPlate) && photonView.IsMine) { DropObject();
            if (!stackObj)
            {
                playerAnim.log = false;
                playerAnim.hold = false;
                return;
            }
        }
        // Pickuble objects and logs can be taken only when idle; plates can also be taken while
        // already holding plates.
        if (Physics.Raycast(HitCam.position, HitCam.forward, out RaycastHit hit, 10, layerMask)&&(cr.state==State.idle||cr.state==State.pickPlate) && photonView.IsMine)
        {
            if (hit.collider.CompareTag("pickuble")&&!(cr.state==State.pickPlate)) HandlePickup(hit);
            if (hit.collider.CompareTag("Log")&&!(cr.state==State.pickPlate)) LogPickUp(hit);
            if (hit.collider.CompareTag("Plate")&&!stackFull)
            {
                stackObj = true;
                PlatePick(hit);
                
            }
        }
        else
        {
            stackObj=false;
        }
    }

    void HandlePickup(RaycastHit hit)
    {
        Outline o = hit.collider.GetComponent<Outline>();
        o.enabled = true;
        o.closeTime = .1f;
        if (Input.GetKeyDown(KeyCode.E))
        {
            care.PickObj(hand.gameObject,hit.collider.gameObject,false);
            o.enabled = false;
            cr.state = State.pick;
            playerAnim.hold = true;
        }
    }
    void LogPickUp(RaycastHit hit)
    {
        Outline o = hit.collider.GetComponent<Outline>();
        o.enabled = true;
        o.closeTime = .1f;
        if (Input.GetKeyDown(KeyCode.E))
        {
            // The log loses its tag while carried; DropObject passes "Log" back to DropObj.
            care.ChangeTag(hit.collider.gameObject,"Untagged");
                care.PickObj(logPos.gameObject,hit.collider.gameObject,false);
                o.enabled = false;
                cr.state = State.pick;
            playerAnim.log = true;
        }
    }
    void PlatePick(RaycastHit hit)
    {
        Outline o = hit.collider.GetComponent<Outline>();
        o.enabled = true;
        o.closeTime = .1f;
        if (Input.GetKeyDown(KeyCode.E))
        {
            // The plate goes into the first empty slot, and the break limits each press to one
            // plate.
            for (int i = 0; i < plateSlots.Length; i++)
            {
                  if(plateSlots[i].transform.childCount==0) {
                 
                    care.PickObj(plateSlots[i], hit.collider.gameObject, false);
                    o.enabled = false;
                    cr.state = State.pickPlate;
                playerAnim.hold = true;
                    break;
                    }
            }
        }
        // Each pass overwrites stackFull, so the last slot decides it; because slots fill in index
        // order, a filled last slot means every slot is filled.
        for (int i = 0;i < plateSlots.Length; i++)
        {
            if (plateSlots[i].transform.childCount==1)
            {
                stackFull = true;
            }
            else
            {
                stackFull = false;
            }
        }
    }

    void DropObject()
    {
        if (hand.childCount > 0)
        {
            cr.state = State.idle;
            care.DropObj(hand.GetChild(0).gameObject,"pickuble");
        }
        // A log is kept while Activator's ray is on an interactable, so E at a cutter lets
        // PutLogCutter take it instead.
        if (logPos.childCount > 0&& !act.hitSomeOne )
        {
            tempRb = logPos.GetChild(0).gameObject;
            cr.state = State.idle;
            care.DropObj(logPos.GetChild(0).gameObject,"Log");
            care.Fling(tempRb, flingCam);
        }
        // stackOpening keeps a second E press from starting another release while one is running.
        if (cr.state==State.pickPlate && !stackObj && !stackOpening)
        {
            StartCoroutine(PlateStackOpen());
        }
    }

    IEnumerator PlateStackOpen()
    {
        stackOpening = true;
        for (int i = 0; i < plateSlots.Length; i++)
        {
            if (plateSlots[i].transform.childCount == 1)
            {
                // Each held plate is moved onto the object at child index 6 of the slots' parent,
                // one per physics step.
                care.PickObj(plateSlots[0].transform.parent.GetChild(6).gameObject,plateSlots[i].transform.GetChild(0).gameObject,  true);
                yield return new WaitForFixedUpdate();
            }
        }
        tempRb = plateSlots[0].transform.parent.GetChild(6).gameObject;
        care.ObjEnabler(plateSlots[0].transform.parent.GetChild(6).gameObject,"StackParent");
        care.DropObj(plateSlots[0].transform.parent.GetChild(6).gameObject,"Untagged");
        care.Fling(tempRb, flingCam);
        tempRb = null;
        // State returns to pickPlate if any slot still holds a plate; otherwise it ends as idle.
        for (int i = 0; i < plateSlots.Length; i++)
        {
            if(plateSlots[i].transform.childCount ==1)
            {
                yield return new WaitForFixedUpdate();
                cr.state = State.pickPlate;
                break;
            }
            else
            {
                yield return new WaitForFixedUpdate();
            }
            cr.state = State.idle;
        }
        yield return new WaitForFixedUpdate();
        // A fresh StackParent is created so the next stack has a container; stackFull is reset so
        // plates can be picked again.
        care.CreateObjWithParent(plateSlots[0].transform.parent.gameObject, plateSlots[0].transform.parent.gameObject, "StackParent",hand.rotation);
        stackFull = false;
        stackOpening = false;
    }
}
