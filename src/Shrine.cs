using UnityEngine;

/// <summary>
/// Only its "shrine" tag is used, by the traveller's collision check.
/// </summary>
public class Shrine : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
