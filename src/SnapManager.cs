/*
 * While the character is in build mode, finds the nearest collider on layerMask within 3 units
 * each frame and hands it to BuildMod as snapObj, moving BuildMod's ground-hit object onto it and
 * running its ground raycast handling. Outside build mode or with nothing in range, snapObj is
 * cleared.
 */
using UnityEngine;

public class SnapManager : MonoBehaviour
{
  public Collider[]  colliders;

  public  LayerMask layerMask;

  public  BuildMod buildMod;

  public Character character;
    // Start is called before the first frame update
    void Awake()
    {
        
    }



    // Update is called once per frame
    void Update()
    {
      


     

        if(character.state == State.build){



            colliders = Physics.OverlapSphere(transform.position,3f,layerMask);

        
            // Starting at infinity lets the first collider always win; later ones replace it only
            // if strictly closer.
            float mindis = Mathf.Infinity;
            buildMod.snapObj = null;

            foreach(Collider col in colliders){

            Vector3 colpos = col.transform.position;

            //snap obje ile karakter arasındaki uzaklığa bak
          float dist =  Vector3.Distance(transform.position,colpos);


            //yakınsa  
            if(dist < mindis){
                mindis = dist;
                buildMod.snapObj = col.gameObject;
            }

            
            }


            // snapObj was nulled before the loop, so it is null here exactly when the sphere found
            // nothing.
            if(buildMod.snapObj == null){
                Debug.Log("Yakında obje bulunamadı.");
            }
            

        }
            
        if(buildMod.snapObj != null){


            if(character.state == State.build){

            buildMod.groundHitObj.transform.position=buildMod.snapObj.transform.position;

            }


            buildMod.HandleGroundRaycast(buildMod.hit);

            
        }


        if(colliders.Length == 0 || character.state != State.build)
            {
                buildMod.snapObj = null;



            }
    }
}
