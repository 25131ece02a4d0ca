/*
 * Empty marker component; Leaf and Plant find the sun's GameObject through it.
 */
using UnityEngine;

public class Sun : MonoBehaviour
{
    
}
