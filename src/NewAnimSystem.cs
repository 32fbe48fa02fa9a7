/*
 * Turns the owning player's keyboard input into Animator parameters, walk speed and camera moves,
 * once per frame through AnimControll. WASD presses and releases drive direction bools,
 * LeftControl toggles crouch, Shift sprints, V switches the camera offset, and the public hit, log
 * and hold flags are copied into matching parameters. Crouch, sprint and the sprint reset all
 * write FirstPersonController.walkSpeed, so the last of them to run in a frame decides the speed.
 */
using AVC;
using DG.Tweening;
using Photon.Pun;
using UnityEngine;

public class NewAnimSystem : MonoBehaviourPunCallbacks
{
    [HideInInspector] public Animator anim;
    
    public FirstPersonController FirstPersonController;
    public Transform camParent;
    public Transform fpsCam;
    public bool inFps;
    public bool hit;
    public bool log;
    public bool hold;

    
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Only the instance this client owns reads input, so other players' copies are not driven
        // by this machine's keyboard.
        if (photonView.IsMine)
        {
            AnimControll();
        }
    }

    public void AnimControll()
    {
        
        //forward BEGIN
        if (Input.GetKeyDown(KeyCode.W))
        {
            // Each direction bool is set on key down and cleared on the matching key up below, so
            // it tracks whether the key is held.
            anim.SetBool("forward", true);
        }

        if (Input.GetKeyDown(KeyCode.S))
        {
            anim.SetBool("back", true);
        }

        if (Input.GetKeyDown(KeyCode.D))
        {
            anim.SetBool("right", true);
        }

        if (Input.GetKeyDown(KeyCode.A))
        {
            anim.SetBool("left", true);
        }
        
        //forward END

        
        //forward BEGIN
        if (Input.GetKeyUp(KeyCode.W))
        {
            anim.SetBool("forward", false);
        }

        if (Input.GetKeyUp(KeyCode.S))
        {
            anim.SetBool("back", false);
        }

        if (Input.GetKeyUp(KeyCode.D))
        {
            anim.SetBool("right", false);
        }

        if (Input.GetKeyUp(KeyCode.A))
        {
            anim.SetBool("left", false);
        }
        //forward END


        if (Input.GetKeyDown(KeyCode.LeftControl))
        {
            // LeftControl toggles: from standing, crouch drops walkSpeed to 3 and tweens the
            // camera parent to local Y 0.57 over 0.2 s; pressing again restores 4 and Y 1.3.
            if (anim.GetBool("crouch") == false)
            {
                anim.SetBool("stand", false);
                anim.SetBool("crouch", true);
                FirstPersonController.walkSpeed=3f;
                camParent.DOLocalMoveY(0.57f, 0.2f);
            }
            else
            {
                anim.SetBool("crouch", false);
                anim.SetBool("stand", true);
                FirstPersonController.walkSpeed=4f;
                camParent.DOLocalMoveY(1.3f, 0.2f);
            }
        }
        
        
        if (Input.GetKey(KeyCode.LeftShift))
        {
            // Sprint needs Shift together with a movement key. It sets speed 7 and stands a
            // crouching player up.
            if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.A) ||
                Input.GetKey(KeyCode.D))
            {
                anim.SetBool("sprint", true);
                // Only when already crouching are stand set and the camera raised; crouch is then
                // cleared either way.
                if (anim.GetBool("crouch"))
                {
                    anim.SetBool("stand", true);
                    camParent.DOLocalMoveY(1.3f, 0.2f);
                }
                anim.SetBool("crouch", false);
                FirstPersonController.walkSpeed=7f;
            }
        }
        
        // Releasing Shift, or having all four direction flags false, ends sprint and sets speed
        // back to 4, or to 3 while crouching.
        if (Input.GetKeyUp(KeyCode.LeftShift) || (anim.GetBool("forward")==false && anim.GetBool("back")==false && anim.GetBool("left")==false && anim.GetBool("right")==false))
        {
            anim.SetBool("sprint", false);
            FirstPersonController.walkSpeed=anim.GetBool("crouch") ? 3f : 4f;
        }
        
        // jump stays true for every frame spent off the ground, not only at take-off.
        if(FirstPersonController.isGrounded)
        {
            anim.SetBool("jump", false);
        }
        else
        {
            anim.SetBool("jump", true);
        }

        if (Input.GetKeyDown(KeyCode.V))
        {
            // V flips between two local offsets for fpsCam: leaving first person tweens it to
            // (-0.68, 0.6, -1.48) over 0.3 s, entering tweens it to (0, 0, 0.55) over 0.2 s.
            if (inFps)
            {
                fpsCam.DOLocalMove(new Vector3(-0.68f, 0.6f, -1.48f), 0.3f);
                inFps = false;
            }
            else
            {
                fpsCam.DOLocalMove(new Vector3(0, 0, 0.55f), 0.2f);
                inFps = true;
            }
        }


        // These public flags are not changed here; whatever sets them reaches the Animator on the
        // owner's next frame.
        if (hit)
        {
            anim.SetBool("hit", true);
        }
        else
        {
            anim.SetBool("hit", false);
        }

        if (log)
        {
            anim.SetBool("log", true);
        }
        else
        {
            anim.SetBool("log", false);
        }

        if (hold)
        {
            anim.SetBool("hold", true);
        }
        else
        {
            anim.SetBool("hold", false);
        }
        
        
        
        
    }
}
