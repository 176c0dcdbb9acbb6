/*
 * Empty behaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class Temporary : MonoBehaviour 
{
    void Start()
    {
    }

    void Update()
    {
    }
}
