/*
 * Writes a fixed author and license notice to the Unity log when the component wakes.
 */
using UnityEngine;

public class License : MonoBehaviour
{
    public License()
        : base()
    {
    }

    public void Awake()
    {
        // Log License
        Debug.Log("Sample Author - http://blog.author.example\nSee attached License.cs file for license details");
    }
}
