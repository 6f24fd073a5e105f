/*
 * Empty MonoBehaviour: its Start and Update hooks are defined but do nothing.
 */
using UnityEngine;

public class CodeInterpreter : MonoBehaviour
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
