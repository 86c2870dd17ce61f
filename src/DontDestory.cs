/*
 * Keeps the attached GameObject alive across scene loads from Awake.
 */
using UnityEngine;

public class DontDestory : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);

		
    }
}
