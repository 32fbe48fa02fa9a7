/*
 * Copies Foll's position and rotation every frame; with isCar it first detaches from its parent so
 * only Foll moves it.
 */
using Photon.Pun;
using UnityEngine;

public class followwer : MonoBehaviour
{
    public Transform Foll;
    public bool isCar;
    private void Start()
    {
        if (isCar)
        {
            transform.parent = null;
        }
    }
    private void Update()
    {
       
            transform.position = Foll.position;
            transform.rotation = Foll.rotation;

        
    }


}
