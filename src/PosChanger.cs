using UnityEngine;

public class PosChanger : MonoBehaviour
{
    public Transform meshPos;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Sets the position relative to meshPos's parent, not in world space.
    /// </summary>
    public void ChangePos(Vector3 pos)
    {
        meshPos.localPosition = pos;
    }
}
