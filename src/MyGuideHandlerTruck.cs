using UnityEngine;

/// <summary>
/// Empty MonoBehaviour; it has no guide logic of its own.
/// </summary>
public class MyGuideHandlerTruck : MonoBehaviour {

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
