/*
 * Empty MonoBehaviour; its Start and Update hooks run no code.
 */
using SydaTia.Game;
using UnityEngine;

public class EachMap : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
