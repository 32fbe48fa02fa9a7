using UnityEngine;

public class plateParentOffline : MonoBehaviour
{
    public GameObject[] plates;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Switches on the first value plates and never switches any off. value must not exceed
    /// plates.Length. Zero or less shows nothing new.
    /// </summary>
    public void CalculatePalette(int value)
    {
        for (int i = 0; i < value; i++)
        {
            plates[i].SetActive(true);
        }
    }
}
